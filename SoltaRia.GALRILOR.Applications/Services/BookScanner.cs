using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// A book found by a scan: its files (one, or those of the same name when grouped), the title
    /// and author found in the file name, and whether it is chosen for the library.
    /// </summary>
    public class ScanItem : Model
    {
        private bool isChecked = true;

        public ScanItem(IList<FileInfo> files, bool retrieveIsbn)
        {
            Files = files;
            string name = System.IO.Path.GetFileNameWithoutExtension(files[0].Name);
            var (author, title) = FileNameParser.Parse(name);
            Title = title;
            Author = author;
            ISBN = retrieveIsbn ? ISBN13Of(name) : null;
        }

        public IList<FileInfo> Files { get; }

        public string Path => Files[0].FullName;

        public string Extensions => string.Join(", ", Files.Select(f => f.Extension));

        public long Size => Files.Sum(f => f.Length);

        public string Title { get; set; }

        public string Author { get; set; }

        public string ISBN { get; }

        public bool IsChecked
        {
            get { return isChecked; }
            set { SetProperty(ref isChecked, value); }
        }

        private static string ISBN13Of(string name)
        {
            string isbn = Domain.ISBN.GetISBN13fromText(name, false);
            return string.IsNullOrEmpty(isbn) ? null : isbn;
        }
    }

    /// <summary>
    /// Finds title and author in a file name written "Author - Title" ('_' read as a space); a
    /// name without " - " is the title alone.
    /// </summary>
    public static class FileNameParser
    {
        public static (string Author, string Title) Parse(string fileName)
        {
            string name = fileName.Replace('_', ' ').Trim();
            int dash = name.IndexOf(" - ", StringComparison.Ordinal);
            if (dash <= 0 || dash + 3 >= name.Length)
            {
                return (null, name);
            }
            return (name.Substring(0, dash).Trim(), name.Substring(dash + 3).Trim());
        }
    }

    /// <summary>
    /// Scans folders for book files and adds the ones chosen to the library.
    /// </summary>
    public static class BookScanner
    {
        /// <summary>
        /// The files under the folder whose extension is one of those given and whose path is not
        /// among the library's files; grouped, the files of one name in one folder are one book.
        /// </summary>
        public static List<ScanItem> Scan(string folder, IEnumerable<string> extensions, bool group, bool retrieveIsbn, ISet<string> libraryFiles)
        {
            var checkedExtensions = new HashSet<string>(extensions, StringComparer.OrdinalIgnoreCase);
            var files = new DirectoryInfo(folder).EnumerateFiles("*", SearchOption.AllDirectories)
                .Where(f => checkedExtensions.Contains(f.Extension) && !libraryFiles.Contains(f.FullName))
                .OrderBy(f => f.FullName, StringComparer.OrdinalIgnoreCase);
            var books = group
                ? files.GroupBy(f => System.IO.Path.Combine(f.DirectoryName, System.IO.Path.GetFileNameWithoutExtension(f.Name)), StringComparer.OrdinalIgnoreCase).Select(g => (IList<FileInfo>)g.ToList())
                : files.Select(f => (IList<FileInfo>)new[] { f });
            return books.Select(f => new ScanItem(f, retrieveIsbn)).ToList();
        }

        /// <summary>
        /// Adds each item as a book with its files, the author found in the name as its author.
        /// </summary>
        public static void Add(BookLibraryEntities entities, IEnumerable<ScanItem> items)
        {
            var importer = new BookImporter(entities);
            foreach (ScanItem item in items)
            {
                var source = new Book { Title = item.Title };
                if (!string.IsNullOrEmpty(item.Author))
                {
                    source.Authors.Add(BookColumns.NewAuthor(item.Author));
                }
                if (item.ISBN != null)
                {
                    source.ISBN13 = item.ISBN;
                }
                Book book = importer.Add(source);
                foreach (FileInfo file in item.Files)
                {
                    importer.AddFile(book, file.FullName, file.Length);
                }
            }
            importer.Save();
        }
    }
}
