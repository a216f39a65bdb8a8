using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Kindlian.Data;
using Kindlian.Domain;
using Kindlian.Helpers;

namespace Kindlian.Services
{
    /// <summary>
    /// Finds book files by their extension and adds them to the library.
    /// </summary>
    public class ScanService : IScanService
    {
        private static readonly string[] BookExtensions =
            { ".epub", ".fb2", ".pdf", ".txt", ".mobi", ".azw", ".azw3", ".prc", ".djvu", ".chm", ".doc", ".docx", ".rtf", ".eobr" };

        private readonly IKindlianRepository repository;

        public ScanService(IKindlianRepository repository)
        {
            this.repository = repository;
        }

        /// <summary>
        /// Adds the book files in the library folder that the library does not list yet.
        /// </summary>
        public void Scan()
        {
            foreach (var file in FindBooks(IOHelper.KindlianBookDirectory).Where(f => repository.CheckFilePathInLibrary(f) == null))
                repository.AddBook(ScanFile(file));
        }

        /// <summary>
        /// Copies the book files under the folder into the library folder and adds them; a file
        /// whose name the library has already is skipped.
        /// </summary>
        public void Copy(string sourceDirectory)
        {
            Directory.CreateDirectory(IOHelper.KindlianBookDirectory);
            foreach (var file in FindBooks(sourceDirectory).Where(f => repository.CheckFileInLibrary(f) == null))
            {
                var target = Path.Combine(IOHelper.KindlianBookDirectory, Path.GetFileName(file));
                if (!File.Exists(target))
                    File.Copy(file, target);
                repository.AddBook(ScanFile(target));
            }
        }

        /// <summary>
        /// A book for the file: its name for title, its path and size.
        /// </summary>
        public Book ScanFile(string filepath)
        {
            var file = new FileInfo(filepath);
            return new Book
            {
                Title = Path.GetFileNameWithoutExtension(file.Name),
                FilePath = file.FullName,
                Size = (ulong)file.Length
            };
        }

        private static IEnumerable<string> FindBooks(string directory)
        {
            if (!Directory.Exists(directory))
                return Enumerable.Empty<string>();
            return Directory.EnumerateFiles(directory, "*", SearchOption.AllDirectories)
                .Where(f => BookExtensions.Contains(Path.GetExtension(f), StringComparer.OrdinalIgnoreCase));
        }
    }
}
