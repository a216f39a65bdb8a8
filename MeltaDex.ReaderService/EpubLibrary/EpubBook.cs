using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using MeltaDex.ReaderService.Models;

namespace MeltaDex.ReaderService.EpubLibrary
{
    /// <summary>
    /// An EPUB unpacked into its temp folder: the package named by META-INF/container.xml gives the
    /// title, authors, cover and the spine (the contents in reading order); the table of contents
    /// comes from the NCX file or, in EPUB 3, from the navigation document.
    /// </summary>
    public class EpubBook : HtmlBook
    {
        public EpubBook(string filePath)
            : base(filePath)
        {
        }

        protected override string BaseAddress => null;

        protected override void Load()
        {
            ZipFile.ExtractToDirectory(FilePath, TempFolder, true);
            var opfPath = (string)Named(LoadXml("META-INF/container.xml"), "rootfile").First().Attribute("full-path");
            var opf = LoadXml(opfPath);
            var items = Named(opf, "item").ToDictionary(i => (string)i.Attribute("id"));
            string Href(XElement item) => Resolve(opfPath, (string)item.Attribute("href"));

            Title = Named(opf, "title").Select(t => t.Value.Trim()).FirstOrDefault() ?? Title;
            Authors.AddRange(Named(opf, "creator").Select(c => new BookAuthor(c.Value.Trim())));
            foreach (var itemref in Named(opf, "itemref"))
            {
                if (items.TryGetValue((string)itemref.Attribute("idref") ?? string.Empty, out var item)) Contents.Add(Href(item));
            }

            var coverId = Named(opf, "meta").Where(m => (string)m.Attribute("name") == "cover").Select(m => (string)m.Attribute("content")).FirstOrDefault();
            var cover = coverId != null && items.TryGetValue(coverId, out var c) ? c : items.Values.FirstOrDefault(i => HasProperty(i, "cover-image"));
            if (cover != null) SmallImage = Path.GetFullPath(Path.Combine(TempFolder, Href(cover)));

            var tocId = (string)Named(opf, "spine").FirstOrDefault()?.Attribute("toc");
            var nav = items.Values.FirstOrDefault(i => HasProperty(i, "nav"));
            if (tocId != null && items.TryGetValue(tocId, out var ncx))
            {
                var ncxPath = Href(ncx);
                var map = Named(LoadXml(ncxPath), "navMap").FirstOrDefault();
                if (map != null) AddNavPoints(map, TableOfContents, ncxPath);
            }
            else if (nav != null)
            {
                var navPath = Href(nav);
                var navs = Named(LoadXml(navPath), "nav").ToList();
                var toc = navs.FirstOrDefault(n => n.Attributes().Any(a => a.Name.LocalName == "type" && a.Value == "toc")) ?? navs.FirstOrDefault();
                var list = toc?.Elements().FirstOrDefault(e => e.Name.LocalName == "ol");
                if (list != null) AddNavItems(list, TableOfContents, navPath);
            }
        }

        protected override string ReadContent(string source)
        {
            using (var zip = ZipFile.OpenRead(FilePath))
            {
                var entry = zip.Entries.First(e => string.Equals(e.FullName.Replace('\\', '/'), source, StringComparison.OrdinalIgnoreCase));
                using (var reader = new StreamReader(entry.Open()))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// NCX: each navPoint has a navLabel/text, a content src and its sub-points.
        /// </summary>
        static void AddNavPoints(XElement parent, List<BookChapter> chapters, string ncxPath)
        {
            foreach (var point in parent.Elements().Where(e => e.Name.LocalName == "navPoint"))
            {
                var title = Named(point, "text").Select(t => t.Value.Trim()).FirstOrDefault();
                var chapter = new BookChapter(title, Resolve(ncxPath, (string)Named(point, "content").First().Attribute("src")));
                chapters.Add(chapter);
                AddNavPoints(point, chapter.Children, ncxPath);
            }
        }

        /// <summary>
        /// Navigation document: an ol of li, each with a link (or a heading span) and an optional ol.
        /// </summary>
        static void AddNavItems(XElement list, List<BookChapter> chapters, string navPath)
        {
            foreach (var item in list.Elements().Where(e => e.Name.LocalName == "li"))
            {
                var link = item.Elements().FirstOrDefault(e => e.Name.LocalName == "a" || e.Name.LocalName == "span");
                var href = (string)link?.Attribute("href");
                var chapter = new BookChapter(link?.Value.Trim(), href == null ? null : Resolve(navPath, href));
                chapters.Add(chapter);
                var subList = item.Elements().FirstOrDefault(e => e.Name.LocalName == "ol");
                if (subList != null) AddNavItems(subList, chapter.Children, navPath);
            }
        }

        XDocument LoadXml(string source)
        {
            using (var reader = XmlReader.Create(Path.Combine(TempFolder, source), new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                return XDocument.Load(reader);
            }
        }

        static IEnumerable<XElement> Named(XContainer container, string localName)
        {
            return container.Descendants().Where(e => e.Name.LocalName == localName);
        }

        static bool HasProperty(XElement item, string property)
        {
            return ((string)item.Attribute("properties") ?? string.Empty).Split(' ').Contains(property);
        }

        /// <summary>
        /// A link of a file in the book made relative to the book's root: "../Text/a.xhtml#s" in
        /// "OEBPS/toc.ncx" gives "Text/a.xhtml#s" under OEBPS's parent, unescaped.
        /// </summary>
        static string Resolve(string documentPath, string href)
        {
            var uri = new Uri(new Uri("http://book/" + documentPath), href);
            return Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/')) + uri.Fragment;
        }
    }
}
