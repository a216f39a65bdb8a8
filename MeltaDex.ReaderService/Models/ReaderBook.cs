/*
 * Holds what every book format shares and keeps reading positions for all books in one text file
 * in SettingsController.DataFolder, one line per book: the full path, a tab, then the position.
 * The constructor fixes the path, title, size and type. Format classes fill Authors,
 * TableOfContents, SmallImage and TempFolder, the last through CreateTempFolder. LoadPosition and
 * SavePosition both read the whole file under one static lock, so two books in the same process
 * never mix a read with a rewrite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.EpubLibrary;
using MeltaDex.ReaderService.IModels;

namespace MeltaDex.ReaderService.Models
{
    /// <summary>
    /// What all book formats share: the file's data, the authors, the table of contents and the
    /// reading position, which is kept per file in SettingsController.DataFolder.
    /// </summary>
    public abstract class ReaderBook : IBaseBook
    {
        static readonly object positionsLock = new object();

        protected ReaderBook(string filePath)
        {
            // Trailing separators are trimmed so that one file always gives the same string, which
            // the positions file and the temp folder name are both keyed on.
            FilePath = Path.GetFullPath(filePath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            Title = Path.GetFileNameWithoutExtension(FilePath);
            var file = new FileInfo(FilePath);
            // A file that is missing at construction gives Size 0 instead of an exception.
            // FileType still comes from the name: "book.epub" gives "EPUB", and a name with no
            // extension gives an empty string.
            Size = file.Exists ? file.Length : 0;
            FileType = file.Extension.TrimStart('.').ToUpperInvariant();
        }

        public string Title { get; protected set; }

        /// <summary>
        /// Falls back to the file name when a format class sets Title to a blank value.
        /// </summary>
        public string DisplayTitle => string.IsNullOrWhiteSpace(Title) ? Path.GetFileNameWithoutExtension(FilePath) : Title;

        protected List<BookAuthor> Authors { get; } = new List<BookAuthor>();

        public IEnumerable<IBaseAuthor> BaseAuthors => Authors;

        public string FilePath { get; }

        public string FileType { get; }

        public long Size { get; }

        public string SmallImage { get; protected set; }

        public string TempFolder { get; protected set; }

        public abstract int NumberOfContents { get; }

        public List<BookChapter> TableOfContents { get; } = new List<BookChapter>();

        /// <summary>
        /// The book's folder under SettingsController.TempFolder, named after its path, so that a
        /// book opened again is unpacked over its files.
        /// </summary>
        protected string CreateTempFolder()
        {
            // The path is lowercased before hashing, so paths that differ only in case share one
            // folder. Only the first 6 hash bytes, 12 hex characters, are added after the file
            // name.
            var hash = SHA256.HashData(Encoding.UTF8.GetBytes(FilePath.ToLowerInvariant()));
            var folder = Path.Combine(SettingsController.TempFolder,
                Path.GetFileNameWithoutExtension(FilePath) + "-" + Convert.ToHexString(hash, 0, 6));
            Directory.CreateDirectory(folder);
            return folder;
        }

        protected string LoadPosition()
        {
            lock (positionsLock)
            {
                // Returns the text after the last tab of the last line for this book. It is null
                // when the file, or a line for this book, does not exist.
                return ReadPositions().Where(p => IsThisBook(p)).Select(p => p.Substring(p.LastIndexOf('\t') + 1)).LastOrDefault();
            }
        }

        protected void SavePosition(string position)
        {
            lock (positionsLock)
            {
                // Drops every earlier line for this book, so the file keeps one line per book and
                // the rewritten line moves to the end.
                var lines = ReadPositions().Where(p => !IsThisBook(p)).ToList();
                lines.Add(FilePath + "\t" + position);
                Directory.CreateDirectory(SettingsController.DataFolder);
                File.WriteAllLines(PositionsFile, lines);
            }
        }

        static string PositionsFile => Path.Combine(SettingsController.DataFolder, "positions.txt");

        static string[] ReadPositions() => File.Exists(PositionsFile) ? File.ReadAllLines(PositionsFile) : new string[0];

        bool IsThisBook(string line)
        {
            int tab = line.LastIndexOf('\t');
            // A line with no tab, or one that starts with a tab, never matches. The path
            // comparison ignores case.
            return tab > 0 && string.Equals(line.Substring(0, tab), FilePath, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class BookAuthor : IBaseAuthor
    {
        public BookAuthor(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
