using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// A file of a rename: where it is, where the template puts it, and what came of it.
    /// </summary>
    public class RenameItem : Model
    {
        private string newPath;
        private string result;

        public RenameItem(BookFile file)
        {
            File = file;
            OldPath = file.BookLocation;
        }

        public BookFile File { get; }

        public string OldPath { get; }

        public string NewPath
        {
            get { return newPath; }
            set { SetProperty(ref newPath, value); }
        }

        public string Result
        {
            get { return result; }
            set { SetProperty(ref result, value); }
        }
    }

    /// <summary>
    /// Renames and moves the files of books by a name template. The words Author, SubTitle,
    /// Title, Series, Publisher, Year and ISBN of the template stand for the book's values, also
    /// when they are written together as the file manager's buttons put them; the rest of the
    /// template is kept as it is written.
    /// </summary>
    public class FileRenamer
    {
        private static readonly Regex Fields = new Regex("Author|SubTitle|Title|Series|Publisher|Year|ISBN");

        public string Template { get; set; }

        /// <summary>
        /// How many of the book's authors the word Author stands for.
        /// </summary>
        public int AuthorsCount { get; set; } = 1;

        /// <summary>
        /// The folder the files move to; none leaves each file in its folder.
        /// </summary>
        public string TargetFolder { get; set; }

        /// <summary>
        /// Each book's files go into a folder of their own, named as the files are.
        /// </summary>
        public bool IsBookFolder { get; set; }

        /// <summary>
        /// A target folder that does not exist is made.
        /// </summary>
        public bool IsCreateFolder { get; set; }

        public string GetName(Book book)
        {
            string name = Fields.Replace(Template ?? string.Empty, match => GetField(book, match.Value) ?? string.Empty);
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(invalid.ToString(), string.Empty);
            }
            return name.Trim();
        }

        private string GetField(Book book, string field)
        {
            switch (field)
            {
                case "Author": return book.AuthorsPureToString(AuthorsCount);
                case "Title": return book.Title;
                case "SubTitle": return book.SubTitle;
                case "Series": return book.Series?.Name;
                case "Publisher": return book.Publisher?.Name;
                case "Year": return book.PublishDate?.Year.ToString();
                default: return string.IsNullOrEmpty(book.ISBN13) ? book.ISBN10 : book.ISBN13;
            }
        }

        /// <summary>
        /// The new place of the file: the name the template gives its book (its own name when the
        /// template gives none) with its extension, in the target folder or its own.
        /// </summary>
        public string GetNewPath(BookFile file)
        {
            string name = GetName(file.Book);
            if (name.Length == 0)
            {
                name = file.FileNameWithoutExtension;
            }
            string folder = string.IsNullOrEmpty(TargetFolder) ? Path.GetDirectoryName(file.BookLocation) : TargetFolder;
            if (IsBookFolder)
            {
                folder = Path.Combine(folder, name);
            }
            return Path.Combine(folder, name + file.Extension);
        }

        /// <summary>
        /// Moves each file to its new path and keeps the path in its BookFile; a file whose new
        /// path is taken is left where it is, and each item's Result tells what was done.
        /// </summary>
        public void Rename(IEnumerable<RenameItem> items, BookLibraryEntities entities, Action<int> progress)
        {
            int done = 0;
            foreach (RenameItem item in items)
            {
                item.Result = Rename(item, entities);
                progress?.Invoke(++done);
            }
            entities.SaveChanges();
        }

        private string Rename(RenameItem item, BookLibraryEntities entities)
        {
            string source = item.File.BookLocation;
            string target = item.NewPath;
            if (source == target)
            {
                return Properties.Resources.RenameUnchanged;
            }
            if (!File.Exists(source))
            {
                return Properties.Resources.RenameFileNotFound;
            }
            if (File.Exists(target))
            {
                return Properties.Resources.RenameFileExists;
            }
            string folder = Path.GetDirectoryName(target);
            try
            {
                if (!Directory.Exists(folder))
                {
                    if (!IsCreateFolder && !IsBookFolder)
                    {
                        return string.Format(Properties.Resources.RenameFolderNotFound, folder);
                    }
                    Directory.CreateDirectory(folder);
                }
                File.Move(source, target);
            }
            catch (Exception e)
            {
                return e.Message;
            }
            SetLocation(item.File, target, entities);
            return Properties.Resources.Renamed;
        }

        /// <summary>
        /// A file moved off its drive takes the drive of its new place, a new one if the library
        /// has none there.
        /// </summary>
        private static void SetLocation(BookFile file, string path, BookLibraryEntities entities)
        {
            if (!path.StartsWith(file.Drive.Letter, StringComparison.OrdinalIgnoreCase))
            {
                file.Drive = entities.DriveAt(path);
            }
            file.SetPath(path);
        }
    }
}
