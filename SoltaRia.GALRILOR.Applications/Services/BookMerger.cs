using System;
using System.Collections.Generic;
using System.Linq;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// Books that are one book twice: found, merged into one and deleted.
    /// </summary>
    public static class BookMerger
    {
        /// <summary>
        /// Groups of books whose title and authors are the same, or whose ISBN is; a book whose
        /// title matches one book and ISBN another joins both in one group.
        /// </summary>
        public static List<List<Book>> FindDuplicates(IEnumerable<Book> books)
        {
            var list = books.ToList();
            var group = Enumerable.Range(0, list.Count).ToArray();
            var first = new Dictionary<string, int>();
            for (int i = 0; i < list.Count; i++)
            {
                Book book = list[i];
                string isbn = !string.IsNullOrEmpty(book.ISBN13) ? book.ISBN13 : book.ISBN10;
                foreach (string key in new[] { "T" + book.Title?.Trim().ToUpperInvariant() + "\n" + book.GetAuthorsLine().ToUpperInvariant(), string.IsNullOrEmpty(isbn) ? null : "I" + isbn })
                {
                    if (key == null)
                    {
                        continue;
                    }
                    if (first.TryGetValue(key, out int j))
                    {
                        group[Root(group, i)] = Root(group, j);
                    }
                    else
                    {
                        first[key] = i;
                    }
                }
            }
            return Enumerable.Range(0, list.Count).GroupBy(i => Root(group, i)).Where(g => g.Count() > 1)
                .Select(g => g.Select(i => list[i]).ToList()).ToList();
        }

        /// <summary>
        /// Moves the files of the other books to the book kept and deletes the other books.
        /// </summary>
        public static void Merge(BookLibraryEntities entities, Book kept, IEnumerable<Book> others)
        {
            foreach (Book other in others.Where(o => o != kept).ToList())
            {
                entities.Entry(other).Collection(b => b.BookFiles).Load();
                foreach (BookFile file in other.BookFiles.ToList())
                {
                    file.Book = kept;
                }
                entities.ChangeTracker.DetectChanges();
                Remove(entities, other);
            }
        }

        /// <summary>
        /// Deletes the book with its files' entries (the files themselves stay on disk).
        /// </summary>
        public static void Remove(BookLibraryEntities entities, Book book)
        {
            entities.Entry(book).Reference(b => b.BookFull).Load();
            entities.Entry(book).Collection(b => b.BookFiles).Load();
            entities.Books.Remove(book);
        }

        private static int Root(int[] group, int i)
        {
            while (group[i] != i)
            {
                i = group[i] = group[group[i]];
            }
            return i;
        }
    }
}
