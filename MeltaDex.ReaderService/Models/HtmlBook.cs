using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MeltaDex.ReaderService.Common;
using MeltaDex.ReaderService.Helpers;
using MeltaDex.ReaderService.IModels;

namespace MeltaDex.ReaderService.Models
{
    /// <summary>
    /// A plain HTML file: one content, shown from a copy in the book's temp folder. The copy's base
    /// address is the original file, so its pictures and style sheets still load.
    /// </summary>
    public class HtmlBook : ReaderBook, IHtmlBook
    {
        /// <summary>
        /// The content files in reading order, relative to TempFolder, with '/' between folders.
        /// </summary>
        protected readonly List<string> Contents = new List<string>();

        readonly bool hasPosition;
        readonly int savedPage;

        public HtmlBook(string filePath)
            : base(filePath)
        {
            TempFolder = CreateTempFolder();
            Load();
            var position = LoadPosition()?.Split(';');
            if (position?.Length == 2 && int.TryParse(position[0], out var index) && int.TryParse(position[1], out savedPage))
            {
                hasPosition = true;
                CurrentPosition = index.CoerceIndex(Contents.Count);
            }
        }

        protected virtual void Load()
        {
            Contents.Add(Path.GetFileName(FilePath));
        }

        /// <summary>
        /// The original text of a content file.
        /// </summary>
        protected virtual string ReadContent(string source)
        {
            return File.ReadAllText(FilePath);
        }

        protected virtual string BaseAddress => new Uri(FilePath).AbsoluteUri;

        public override int NumberOfContents => Contents.Count;

        public int CurrentPosition { get; private set; }

        public string GetCurrentContentFilePath(int index)
        {
            var source = Contents[index];
            var path = Path.GetFullPath(Path.Combine(TempFolder, source));
            var root = new Uri(TempFolder + Path.DirectorySeparatorChar).AbsoluteUri;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, Html5Helper.Prepare(ReadContent(source), root, BaseAddress), new UTF8Encoding(true));
            return path;
        }

        public int GetContentIndex(string path)
        {
            if (string.IsNullOrEmpty(path)) return -1;
            var file = path.Split('#')[0];
            if (Path.IsPathRooted(file)) file = Path.GetRelativePath(TempFolder, file);
            file = file.Replace('\\', '/');
            return Contents.FindIndex(c => string.Equals(c, file, StringComparison.OrdinalIgnoreCase));
        }

        public string GetTextPosition()
        {
            if (!hasPosition) return null;
            SettingsController.CurrentPage = savedPage.ToString();
            return GetCurrentContentFilePath(CurrentPosition);
        }

        public void SetTextPosition(int index, int page)
        {
            SavePosition(index + ";" + page);
        }

        public IBookChapter GetChapterFromTableOfContents(string path)
        {
            int index = GetContentIndex(path);
            if (index < 0) return null;
            return TableOfContents.Flatten(c => c.Children).FirstOrDefault(c => GetContentIndex(c.Source) == index);
        }
    }
}
