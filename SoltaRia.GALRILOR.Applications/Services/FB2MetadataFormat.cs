using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MeltaDex.ReaderService.EpubLibrary;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The title-info of an FB2 file: book title, genres, authors and translators, keywords and
    /// sequences; also the program that made the file, from its document-info. New elements go
    /// where the FB2 schema orders them; the book's text is kept as it is, in its encoding.
    /// </summary>
    public class FB2MetadataFormat : MetadataFormat
    {
        private static readonly XNamespace fb = "http://www.gribuser.ru/xml/fictionbook/2.0";
        private static readonly string[] titleInfoOrder = { "genre", "author", "book-title", "annotation", "keywords", "date", "coverpage", "lang", "src-lang", "translator", "sequence" };
        private static readonly string[] documentInfoOrder = { "author", "program-used", "date", "src-url", "src-ocr", "id", "version", "history", "publisher" };
        private static readonly string[] nameParts = { "first-name", "middle-name", "last-name" };

        static FB2MetadataFormat()
        {
            // FB2 files are often written in windows-1251.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public override string Name => "FB2";

        public override FileMetadata Read(string path)
        {
            XDocument book = Load(path);
            XElement titleInfo = TitleInfo(book);
            var result = new FileMetadata
            {
                Title = titleInfo.Element(fb + "book-title")?.Value,
                Keywords = titleInfo.Element(fb + "keywords")?.Value,
                Producer = DocumentInfo(book)?.Element(fb + "program-used")?.Value
            };
            foreach (var genre in titleInfo.Elements(fb + "genre"))
            {
                result.Subjects.Add(new MetadataEntry { Name = genre.Value, Value = (string)genre.Attribute("match") });
            }
            foreach (var person in titleInfo.Elements().Where(e => e.Name == fb + "author" || e.Name == fb + "translator"))
            {
                result.Persons.Add(new MetadataEntry
                {
                    Name = PersonName(person),
                    Value = person.Name.LocalName == "author" ? MetadataEntry.AuthorRole : MetadataEntry.TranslatorRole
                });
            }
            foreach (var sequence in titleInfo.Elements(fb + "sequence"))
            {
                result.Sequences.Add(new MetadataEntry { Name = (string)sequence.Attribute("name"), Value = (string)sequence.Attribute("number") });
            }
            return result;
        }

        /// <summary>
        /// Translators are written as translator, every other person as author.
        /// </summary>
        public override void Write(string path, FileMetadata metadata)
        {
            XDocument book = Load(path);
            XElement titleInfo = TitleInfo(book);
            Action<XElement> insert = e => Insert(titleInfo, e, titleInfoOrder);
            SetText(titleInfo, "book-title", metadata.Title ?? string.Empty, titleInfoOrder);
            SetText(titleInfo, "keywords", EmptyToNull(metadata.Keywords), titleInfoOrder);
            SetElements(titleInfo, fb + "genre", metadata.Subjects, (e, genre) =>
            {
                e.Value = genre.Name ?? string.Empty;
                e.SetAttributeValue("match", EmptyToNull(genre.Value));
            }, insert);
            SetElements(titleInfo, fb + "author", metadata.Persons.Where(p => p.Value != MetadataEntry.TranslatorRole).ToList(), SetPerson, insert);
            SetElements(titleInfo, fb + "translator", metadata.Persons.Where(p => p.Value == MetadataEntry.TranslatorRole).ToList(), SetPerson, insert);
            SetElements(titleInfo, fb + "sequence", metadata.Sequences, (e, sequence) =>
            {
                e.SetAttributeValue("name", sequence.Name ?? string.Empty);
                e.SetAttributeValue("number", EmptyToNull(sequence.Value));
            }, insert);
            XElement documentInfo = DocumentInfo(book);
            if (documentInfo != null)
            {
                SetText(documentInfo, "program-used", EmptyToNull(metadata.Producer), documentInfoOrder);
            }
            book.Save(path, SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// The sections of the bodies (the notes left out), by their titles.
        /// </summary>
        public override IList<BookChapter> ReadContents(string path)
        {
            var chapters = new List<BookChapter>();
            foreach (var body in Load(path).Root.Elements(fb + "body").Where(b => (string)b.Attribute("name") != "notes"))
            {
                AddSections(body, chapters);
            }
            return chapters;
        }

        private static void AddSections(XElement parent, List<BookChapter> chapters)
        {
            foreach (var section in parent.Elements(fb + "section"))
            {
                XElement title = section.Element(fb + "title");
                var chapter = new BookChapter(title == null ? null : string.Join(" ", title.Elements().Select(p => p.Value.Trim())), (string)section.Attribute("id"));
                chapters.Add(chapter);
                AddSections(section, chapter.Children);
            }
        }

        private XDocument Load(string path)
        {
            XDocument book = XDocument.Load(path, LoadOptions.PreserveWhitespace);
            return book.Root.Name == fb + "FictionBook" ? book : throw NotOfFormat();
        }

        private XElement TitleInfo(XDocument book)
        {
            return book.Root.Element(fb + "description")?.Element(fb + "title-info") ?? throw NotOfFormat();
        }

        private static XElement DocumentInfo(XDocument book)
        {
            return book.Root.Element(fb + "description")?.Element(fb + "document-info");
        }

        /// <summary>
        /// The first, middle and last names, or the nickname of a person without them.
        /// </summary>
        private static string PersonName(XElement person)
        {
            string name = string.Join(" ", nameParts.Select(n => person.Element(fb + n)?.Value.Trim()).Where(n => !string.IsNullOrEmpty(n)));
            return name.Length > 0 ? name : person.Element(fb + "nickname")?.Value.Trim();
        }

        /// <summary>
        /// A name of one word is written as the nickname; of more, the first word is the first
        /// name, the last the last name, those between the middle name.
        /// </summary>
        private static void SetPerson(XElement element, MetadataEntry person)
        {
            element.Elements().Where(e => nameParts.Contains(e.Name.LocalName) || e.Name.LocalName == "nickname").Remove();
            string[] words = (person.Name ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries);
            element.AddFirst(words.Length < 2
                ? new[] { new XElement(fb + "nickname", string.Join(" ", words)) }
                : new[] { new XElement(fb + "first-name", words[0]), new XElement(fb + "middle-name", string.Join(" ", words[1..^1])), new XElement(fb + "last-name", words[^1]) }
                    .Where(e => e.Value.Length > 0));
        }

        /// <summary>
        /// Sets the text of the parent's element of the name, made where the order puts it; a
        /// null value removes the element.
        /// </summary>
        private static void SetText(XElement parent, string name, string value, string[] order)
        {
            XElement element = parent.Element(fb + name);
            if (value == null)
            {
                element?.Remove();
                return;
            }
            if (element == null)
            {
                Insert(parent, element = new XElement(fb + name), order);
            }
            element.Value = value;
        }

        /// <summary>
        /// Puts the element after the last child that the order puts before it.
        /// </summary>
        private static void Insert(XElement parent, XElement element, string[] order)
        {
            int index = Array.IndexOf(order, element.Name.LocalName);
            XElement before = parent.Elements().LastOrDefault(e => Array.IndexOf(order, e.Name.LocalName) is int i && i >= 0 && i < index);
            if (before == null)
            {
                parent.AddFirst(element);
            }
            else
            {
                before.AddAfterSelf(element);
            }
        }
    }
}
