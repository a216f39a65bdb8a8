using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// Writes books to files: delimited text (CSV, text) with a first line of field names, XML,
    /// and HTML pages.
    /// </summary>
    public static class BookExporter
    {
        /// <summary>
        /// The books as delimited text; with an authors count above zero, only that many authors
        /// of each book are written.
        /// </summary>
        public static string ToDelimited(IEnumerable<Book> books, string delimiter, string qualifier, int authorsCount = 0)
        {
            var records = new[] { BookColumns.All.Select(c => c.Name) }.Concat(books.Select(b => BookColumns.All.Select(c =>
                c.Name == "Authors" && authorsCount > 0 ? string.Join("; ", b.Authors.Take(authorsCount).Select(a => a.Name)) : c.Get(b))));
            return DelimitedText.Write(records, delimiter, qualifier);
        }

        public static void WriteXml(string path, IEnumerable<Book> books)
        {
            new XDocument(new XElement("Books", books.Select(b => new XElement("Book",
                BookColumns.All.Select(c => new XElement(c.Name, c.Get(b) ?? string.Empty)))))).Save(path);
        }

        /// <summary>
        /// Writes the books into the folder: the index file lists them, by pages of booksPerPage
        /// books when paged (the pages after the first are named after the index file with their
        /// number: index2.html ...); with the report, each book has a page of its own, linked from
        /// the list. Returns the path of the index file.
        /// </summary>
        public static string WriteHtml(string folder, string indexFile, IList<Book> books, bool paged, int booksPerPage, bool report)
        {
            Directory.CreateDirectory(folder);
            int perPage = paged && booksPerPage > 0 ? booksPerPage : System.Math.Max(books.Count, 1);
            int pages = System.Math.Max((books.Count + perPage - 1) / perPage, 1);
            for (int page = 0; page < pages; page++)
            {
                var html = new StringBuilder("<table>\n<tr>").Append(string.Concat(new[] { "Title", "Authors", "Publisher", "Series", "ISBN13" }.Select(n => "<th>" + n + "</th>"))).Append("</tr>\n");
                for (int i = page * perPage; i < System.Math.Min(books.Count, (page + 1) * perPage); i++)
                {
                    Book book = books[i];
                    string title = Encode(book.Title);
                    if (report)
                    {
                        title = "<a href=\"" + BookPage(i) + "\">" + title + "</a>";
                        File.WriteAllText(Path.Combine(folder, BookPage(i)), Page(book.Title, BookReport(book)), Encoding.UTF8);
                    }
                    html.Append("<tr><td>").Append(title).Append("</td><td>").Append(Encode(book.GetAuthorsLine())).Append("</td><td>")
                        .Append(Encode(book.Publisher?.Name)).Append("</td><td>").Append(Encode(book.Series?.Name)).Append("</td><td>")
                        .Append(Encode(book.ISBN13)).Append("</td></tr>\n");
                }
                html.Append("</table>\n<p>");
                if (page > 0)
                {
                    html.Append("<a href=\"").Append(PageName(indexFile, page - 1)).Append("\">&lt;&lt;</a> ");
                }
                html.Append(page + 1).Append(" / ").Append(pages);
                if (page < pages - 1)
                {
                    html.Append(" <a href=\"").Append(PageName(indexFile, page + 1)).Append("\">&gt;&gt;</a>");
                }
                File.WriteAllText(Path.Combine(folder, PageName(indexFile, page)), Page(Path.GetFileNameWithoutExtension(indexFile), html.Append("</p>").ToString()), Encoding.UTF8);
            }
            return Path.Combine(folder, indexFile);
        }

        /// <summary>
        /// Opens a written file with the program the system has for it.
        /// </summary>
        public static void Open(string path)
        {
            Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
        }

        private static string BookReport(Book book)
        {
            var html = new StringBuilder();
            if (book.FrontCoverLocationExist)
            {
                html.Append("<img src=\"").Append(Encode(book.FrontCoverHtml)).Append("\" />\n");
            }
            html.Append("<table>\n");
            foreach (BookColumn column in BookColumns.All)
            {
                html.Append("<tr><th>").Append(column.Name).Append("</th><td>").Append(Encode(column.Get(book))).Append("</td></tr>\n");
            }
            foreach (BookFile file in book.BookFiles)
            {
                html.Append("<tr><th>File</th><td><a href=\"").Append(Encode(file.BookLocationHtml)).Append("\">").Append(Encode(file.FileName)).Append("</a> ").Append(file.FormatSize).Append("</td></tr>\n");
            }
            return html.Append("</table>").ToString();
        }

        private static string Page(string title, string body)
        {
            return "<!DOCTYPE html>\n<html>\n<head><meta charset=\"utf-8\" /><title>" + Encode(title) + "</title></head>\n<body>\n<h1>" + Encode(title) + "</h1>\n" + body + "\n</body>\n</html>\n";
        }

        private static string PageName(string indexFile, int page)
        {
            return page == 0 ? indexFile : Path.GetFileNameWithoutExtension(indexFile) + (page + 1) + Path.GetExtension(indexFile);
        }

        private static string BookPage(int index)
        {
            return "book" + (index + 1) + ".html";
        }

        private static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }
    }
}
