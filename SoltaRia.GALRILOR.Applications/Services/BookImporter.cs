using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// Adds books to a library as the book editor builds them: a Book with its BookFull, the
    /// authors, genres, publisher, series and tags of the library matched by name (new ones made
    /// for the names the library lacks), the files on the library's drives matched by letter.
    /// </summary>
    public sealed class BookImporter
    {
        private readonly BookLibraryEntities entities;
        private readonly Dictionary<string, Author> authors;
        private readonly Dictionary<string, Genre> genres;
        private readonly Dictionary<string, Tag> tags;
        private readonly Dictionary<string, Publisher> publishers;
        private readonly Dictionary<string, Series> series;
        private readonly Dictionary<string, Drive> drives;

        public BookImporter(BookLibraryEntities entities)
        {
            this.entities = entities;
            authors = ByName(entities.Authors, a => a.Name);
            genres = ByName(entities.Genres, g => g.Name);
            tags = ByName(entities.Tags, t => t.Name);
            publishers = ByName(entities.Publishers, p => p.Name);
            series = ByName(entities.Series, s => s.Name);
            drives = ByName(entities.Drives, d => d.Letter);
        }

        /// <summary>
        /// Adds a copy of the book, which may be a new book or one of another library; the
        /// changes are saved by Save.
        /// </summary>
        public Book Add(Book source)
        {
            var book = new Book
            {
                Title = source.Title, SubTitle = source.SubTitle, PublishDate = source.PublishDate, Language = source.Language,
                Pages = source.Pages, Format = source.Format, Edition = source.Edition, Height = source.Height, Width = source.Width,
                Lenght = source.Lenght, Weight = source.Weight, Price = source.Price, Link = source.Link, Rating = source.Rating,
                LCCN = source.LCCN, LcCall = source.LcCall, Dewey = source.Dewey, Custom1 = source.Custom1, Custom2 = source.Custom2,
                Custom3 = source.Custom3, Custom4 = source.Custom4, Custom5 = source.Custom5,
                BookFull = new BookFull { Description = source.Description, TOC = source.TOC, Thumb = source.Thumb }
            };
            if (!string.IsNullOrEmpty(source.ISBN13))
            {
                book.ISBN13 = source.ISBN13;
            }
            else if (!string.IsNullOrEmpty(source.ISBN10))
            {
                book.ISBN10 = source.ISBN10;
            }
            foreach (Author author in source.Authors)
            {
                book.Authors.Add(Find(authors, author.Name, () => new Author { LastName = author.LastName, FirstName = author.FirstName, Name = author.Name, About = author.About, Link = author.Link, Image = author.Image }));
            }
            foreach (Genre genre in source.Genres)
            {
                book.Genres.Add(Find(genres, genre.Name, () => new Genre { Name = genre.Name, About = genre.About, Image = genre.Image }));
            }
            foreach (Tag tag in source.Tags)
            {
                book.Tags.Add(Find(tags, tag.Name, () => new Tag { Name = tag.Name, About = tag.About, Image = tag.Image }));
            }
            book.Publisher = Find(publishers, source.Publisher?.Name, () => new Publisher { Name = source.Publisher.Name, About = source.Publisher.About, Image = source.Publisher.Image });
            book.Series = Find(series, source.Series?.Name, () => new Series { Name = source.Series.Name, About = source.Series.About, Image = source.Series.Image });
            foreach (BookFile file in source.BookFiles)
            {
                AddFile(book, file.BookLocation, file.Size, file.MD5);
            }
            book.UpdateAuthors();
            entities.Books.Add(book);
            return book;
        }

        /// <summary>
        /// Adds a file to the book on the drive of its path; the drive is added to the library
        /// when it has none with that letter.
        /// </summary>
        public BookFile AddFile(Book book, string path, long? size, string md5 = null)
        {
            string root = Path.GetPathRoot(path);
            var file = new BookFile
            {
                Size = size,
                MD5 = md5,
                Drive = Find(drives, root, () => new Drive { Letter = root, Name = root })
            };
            file.SetPath(path);
            book.BookFiles.Add(file);
            return file;
        }

        /// <summary>
        /// The library's author of that name, or a new one.
        /// </summary>
        public Author FindAuthor(string name)
        {
            Author author = BookColumns.NewAuthor(name);
            return Find(authors, author.Name, () => author);
        }

        public void Save()
        {
            entities.SaveChanges();
        }

        private static Dictionary<string, T> ByName<T>(IEnumerable<T> items, Func<T, string> name)
        {
            var map = new Dictionary<string, T>(StringComparer.Ordinal);
            foreach (T item in items.Where(i => name(i) != null))
            {
                map[name(item)] = item;
            }
            return map;
        }

        private static T Find<T>(Dictionary<string, T> map, string name, Func<T> create) where T : class
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (!map.TryGetValue(name, out T item))
            {
                map[name] = item = create();
            }
            return item;
        }
    }
}
