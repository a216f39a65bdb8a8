using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// A field of a book as the exports write it and the imports read it back: its name, the text
    /// of a book's value and how that text is set on a new book.
    /// </summary>
    public sealed class BookColumn
    {
        public BookColumn(string name, Func<Book, string> get, Action<Book, string> set)
        {
            Name = name;
            Get = get;
            Set = set;
        }

        public string Name { get; }

        public Func<Book, string> Get { get; }

        public Action<Book, string> Set { get; }
    }

    /// <summary>
    /// The fields of the exports and imports. Lists of names (authors, genres, tags) are joined
    /// with "; "; an author is written by its Name ("Last, First").
    /// </summary>
    public static class BookColumns
    {
        private const string ListSeparator = "; ";

        public static readonly IList<BookColumn> All = new[]
        {
            new BookColumn("Title", b => b.Title, (b, v) => b.Title = v),
            new BookColumn("SubTitle", b => b.SubTitle, (b, v) => b.SubTitle = v),
            new BookColumn("Authors", b => Join(b.Authors.Select(a => a.Name)), (b, v) => Add(b.Authors, v, NewAuthor)),
            new BookColumn("Genres", b => Join(b.Genres.Select(g => g.Name)), (b, v) => Add(b.Genres, v, n => new Genre { Name = n })),
            new BookColumn("Tags", b => Join(b.Tags.Select(t => t.Name)), (b, v) => Add(b.Tags, v, n => new Tag { Name = n })),
            new BookColumn("Publisher", b => b.Publisher?.Name, (b, v) => b.Publisher = new Publisher { Name = v }),
            new BookColumn("Series", b => b.Series?.Name, (b, v) => b.Series = new Series { Name = v }),
            new BookColumn("ISBN10", b => b.ISBN10, (b, v) => b.ISBN10 = v),
            new BookColumn("ISBN13", b => b.ISBN13, (b, v) => b.ISBN13 = v),
            new BookColumn("Language", b => b.Language, (b, v) => b.Language = v),
            new BookColumn("Pages", b => b.Pages.ToString(CultureInfo.InvariantCulture), (b, v) => b.Pages = int.Parse(v, CultureInfo.InvariantCulture)),
            new BookColumn("Format", b => b.Format, (b, v) => b.Format = v),
            new BookColumn("Edition", b => b.Edition?.ToString(CultureInfo.InvariantCulture), (b, v) => b.Edition = short.Parse(v, CultureInfo.InvariantCulture)),
            new BookColumn("PublishDate", b => b.PublishDate?.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture), (b, v) => b.PublishDate = DateTime.Parse(v, CultureInfo.InvariantCulture)),
            new BookColumn("Rating", b => b.Rating?.ToString(CultureInfo.InvariantCulture), (b, v) => b.Rating = short.Parse(v, CultureInfo.InvariantCulture)),
            new BookColumn("Price", b => b.Price, (b, v) => b.Price = v),
            new BookColumn("Description", b => b.Description, (b, v) => b.Description = v)
        };

        public static BookColumn Find(string name)
        {
            return All.FirstOrDefault(c => string.Equals(c.Name, name?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A new author from its Name: "Last, First" gives both names, a name without a comma is
        /// the last name.
        /// </summary>
        public static Author NewAuthor(string name)
        {
            string[] parts = name.Split(new[] { ',' }, 2);
            var author = new Author { LastName = parts[0].Trim() };
            if (parts.Length > 1 && parts[1].Trim().Length > 0)
            {
                author.FirstName = parts[1].Trim();
            }
            return author;
        }

        /// <summary>
        /// A new book with the values of the named fields; empty values are left unset.
        /// </summary>
        public static Book NewBook(IEnumerable<KeyValuePair<BookColumn, string>> values)
        {
            var book = new Book { BookFull = new BookFull() };
            foreach (var value in values.Where(v => v.Key != null && !string.IsNullOrWhiteSpace(v.Value)))
            {
                try
                {
                    value.Key.Set(book, value.Value.Trim());
                }
                catch (FormatException)
                {
                    // A number or date that does not read leaves the field unset.
                }
                catch (OverflowException)
                {
                }
            }
            book.UpdateAuthors();
            return book;
        }

        private static string Join(IEnumerable<string> names)
        {
            return string.Join(ListSeparator, names);
        }

        private static void Add<T>(ICollection<T> items, string names, Func<string, T> create)
        {
            foreach (string name in names.Split(';').Select(n => n.Trim()).Where(n => n.Length > 0))
            {
                items.Add(create(name));
            }
        }
    }
}
