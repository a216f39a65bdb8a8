/*
 * Turns a Google Books library export into unsaved Book objects, one for each element named book
 * anywhere in the document. Children are matched by local name only and read as the first match's
 * trimmed text. A missing child therefore gives null, which each field's check then skips.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// A library exported from Google Books: an XML file whose book elements hold a title, its
    /// contributors, identifiers (a type such as ISBN and a value), a publisher, a date, a
    /// description and labels. Element names are read without their namespace.
    /// </summary>
    public static class GoogleLibraryFile
    {
        public static List<Book> Read(string path)
        {
            return XDocument.Load(path).Descendants().Where(e => e.Name.LocalName == "book").Select(ReadBook).ToList();
        }

        private static Book ReadBook(XElement element)
        {
            // The description is taken as found, or null when the book has none.
            var book = new Book { BookFull = new BookFull { Description = Value(element, "description") } };
            if (!string.IsNullOrEmpty(Value(element, "title")))
            {
                book.Title = Value(element, "title");
            }
            // Contributors are trimmed and empty ones skipped; each becomes an author through
            // BookColumns.NewAuthor.
            foreach (string name in Children(element, "contributor").Select(c => c.Value.Trim()).Where(n => n.Length > 0))
            {
                book.Authors.Add(BookColumns.NewAuthor(name));
            }
            // Only identifiers whose type is ISBN, in any letter case, are read.
            foreach (XElement identifier in Children(element, "identifier").Where(i => string.Equals(Value(i, "type"), "ISBN", StringComparison.OrdinalIgnoreCase)))
            {
                string isbn = ISBN.GetDigitFromString(Value(identifier, "value"));
                // The number of digits decides: 13 always sets ISBN13, while 10 sets ISBN10 only
                // when no ISBN13 has been found yet, so a book listing both keeps its ISBN13
                // whatever the order.
                if (isbn.Length == 13)
                {
                    book.ISBN13 = isbn;
                }
                else if (isbn.Length == 10 && string.IsNullOrEmpty(book.ISBN13))
                {
                    book.ISBN10 = isbn;
                }
            }
            string publisher = Value(element, "publisher");
            if (!string.IsNullOrEmpty(publisher))
            {
                book.Publisher = new Publisher { Name = publisher };
            }
            // A full date is parsed with the invariant culture; otherwise a bare year from 1 to
            // 9999, the range DateTime allows, becomes 1 January of that year.
            if (DateTime.TryParse(Value(element, "date"), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date))
            {
                book.PublishDate = date;
            }
            else if (int.TryParse(Value(element, "date"), out int year) && year > 0 && year < 10000)
            {
                book.PublishDate = new DateTime(year, 1, 1);
            }
            // Labels are gathered from all descendants, not only direct children.
            foreach (string label in element.Descendants().Where(e => e.Name.LocalName == "label").Select(l => l.Value.Trim()).Where(l => l.Length > 0))
            {
                book.Tags.Add(new Tag { Name = label });
            }
            book.UpdateAuthors();
            return book;
        }

        private static IEnumerable<XElement> Children(XElement element, string name)
        {
            return element.Elements().Where(e => e.Name.LocalName == name);
        }

        private static string Value(XElement element, string name)
        {
            // Null when no such child exists; otherwise the first one's text, trimmed.
            return Children(element, name).FirstOrDefault()?.Value.Trim();
        }
    }
}
