using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Waf.Foundation;
using System.Xml.Linq;
using MeltaDex.ReaderService.EpubLibrary;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The metadata a book file holds about itself, as its properties window shows it. A format
    /// fills the fields and lists it has: PDF the six text fields, EPUB, FB2 and MOBI the title,
    /// the lists and the text fields of their own.
    /// </summary>
    public class FileMetadata : Model
    {
        private string title;
        private string author;
        private string subject;
        private string keywords;
        private string creator;
        private string producer;

        public string Title
        {
            get { return title; }
            set { SetProperty(ref title, value); }
        }

        public string Author
        {
            get { return author; }
            set { SetProperty(ref author, value); }
        }

        public string Subject
        {
            get { return subject; }
            set { SetProperty(ref subject, value); }
        }

        public string Keywords
        {
            get { return keywords; }
            set { SetProperty(ref keywords, value); }
        }

        public string Creator
        {
            get { return creator; }
            set { SetProperty(ref creator, value); }
        }

        public string Producer
        {
            get { return producer; }
            set { SetProperty(ref producer, value); }
        }

        /// <summary>
        /// Name and role, a MARC relator code ("aut" author, "trl" translator ...).
        /// </summary>
        public ObservableCollection<MetadataEntry> Persons { get; } = new ObservableCollection<MetadataEntry>();

        /// <summary>
        /// The subjects; in FB2 the genre codes, with their match in percent as Value.
        /// </summary>
        public ObservableCollection<MetadataEntry> Subjects { get; } = new ObservableCollection<MetadataEntry>();

        /// <summary>
        /// Scheme ("ISBN", "ASIN" ...) and value.
        /// </summary>
        public ObservableCollection<MetadataEntry> Identifiers { get; } = new ObservableCollection<MetadataEntry>();

        /// <summary>
        /// FB2's sequences (series): name and number.
        /// </summary>
        public ObservableCollection<MetadataEntry> Sequences { get; } = new ObservableCollection<MetadataEntry>();
    }

    /// <summary>
    /// One item of a list of FileMetadata; its list tells what Name and Value hold.
    /// </summary>
    public class MetadataEntry : Model
    {
        public const string AuthorRole = "aut";
        public const string TranslatorRole = "trl";

        private string name;
        private string value;

        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }

        public string Value
        {
            get { return value; }
            set { SetProperty(ref this.value, value); }
        }

        /// <summary>
        /// A person with no role counts as an author.
        /// </summary>
        public bool IsAuthor => string.IsNullOrEmpty(Value) || Value == AuthorRole;

        public MetadataEntry Clone()
        {
            return new MetadataEntry { Name = Name, Value = Value };
        }
    }

    /// <summary>
    /// Reads and writes the metadata of the book files of one format.
    /// </summary>
    public abstract class MetadataFormat
    {
        /// <summary>
        /// The format's name in messages, such as "PDF".
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Throws when the file is not of the format.
        /// </summary>
        public abstract FileMetadata Read(string path);

        public abstract void Write(string path, FileMetadata metadata);

        /// <summary>
        /// The file's table of contents; empty where the format keeps none that can be read.
        /// </summary>
        public virtual IList<BookChapter> ReadContents(string path)
        {
            return new List<BookChapter>();
        }

        protected InvalidDataException NotOfFormat()
        {
            return new InvalidDataException(string.Format(Properties.Resources.NotOfFormat, Name));
        }

        protected static string EmptyToNull(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? null : value.Trim();
        }

        /// <summary>
        /// Makes the parent's elements of the name stand for the values, in order: the elements
        /// there are reused (keeping their other attributes and children), new ones follow the
        /// last of them or, when there is none, go where insert puts them, and the ones left over
        /// are removed, after removing is called on each.
        /// </summary>
        protected static void SetElements<T>(XElement parent, XName name, IList<T> values, Action<XElement, T> fill,
            Action<XElement> insert, Action<XElement> removing = null)
        {
            var elements = parent.Elements(name).ToList();
            for (int i = 0; i < values.Count; i++)
            {
                if (i == elements.Count)
                {
                    var element = new XElement(name);
                    if (i == 0)
                    {
                        insert(element);
                    }
                    else
                    {
                        elements[i - 1].AddAfterSelf(element);
                    }
                    elements.Add(element);
                }
                fill(elements[i], values[i]);
            }
            foreach (var extra in elements.Skip(values.Count))
            {
                removing?.Invoke(extra);
                extra.Remove();
            }
        }
    }
}
