/*
 * Reads and writes the book metadata held in an EPUB's OPF package document inside its zip
 * archive. Both directions find the package through META-INF/container.xml and the path that
 * EpubBook.PackagePath reads from it. They throw the exception from NotOfFormat when the
 * container, the package or its metadata element is missing. Write changes the loaded document in
 * place, keeping its whitespace, saves it back into the same entry, and writes roles in the form
 * the package's version calls for.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using MeltaDex.ReaderService.EpubLibrary;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The metadata of an EPUB's package document (OPF): title, creators with their roles,
    /// subjects and identifiers. The package is found, and the table of contents read, as the
    /// reader's EpubBook does. Roles are opf:role attributes in EPUB 2 and "role" meta elements
    /// refining the creator in EPUB 3.
    /// </summary>
    public class EpubMetadataFormat : MetadataFormat
    {
        private static readonly XNamespace dc = "http://purl.org/dc/elements/1.1/";
        private static readonly XNamespace opf = "http://www.idpf.org/2007/opf";

        public override string Name => "EPUB";

        public override FileMetadata Read(string path)
        {
            using (var zip = ZipFile.OpenRead(path))
            {
                XElement metadata = Metadata(LoadPackage(zip, out _));
                // Only the first dc:title is read, and a package without one gives a null title.
                var result = new FileMetadata { Title = metadata.Elements(dc + "title").Select(t => t.Value).FirstOrDefault() };
                foreach (var creator in metadata.Elements(dc + "creator"))
                {
                    // The EPUB 2 attribute wins; the EPUB 3 meta is looked up only when the
                    // attribute is absent, and a creator with neither has a null role.
                    result.Persons.Add(new MetadataEntry { Name = creator.Value, Value = (string)creator.Attribute(opf + "role") ?? RoleMeta(creator)?.Value });
                }
                foreach (var subject in metadata.Elements(dc + "subject"))
                {
                    result.Subjects.Add(new MetadataEntry { Name = subject.Value });
                }
                foreach (var identifier in metadata.Elements(dc + "identifier"))
                {
                    // The opf:scheme attribute becomes the entry's name and the element text its
                    // value, so an identifier without a scheme has a null name.
                    result.Identifiers.Add(new MetadataEntry { Name = (string)identifier.Attribute(opf + "scheme"), Value = identifier.Value });
                }
                return result;
            }
        }

        public override void Write(string path, FileMetadata metadata)
        {
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Update))
            {
                XDocument package = LoadPackage(zip, out ZipArchiveEntry entry);
                XElement element = Metadata(package);
                // A package whose root has no version attribute is treated as EPUB 2.
                bool epub3 = ((string)package.Root.Attribute("version") ?? string.Empty).StartsWith("3");

                // Only the first title is the book's; the others are subtitles and the like.
                XElement title = element.Element(dc + "title");
                if (title == null)
                {
                    element.AddFirst(title = new XElement(dc + "title"));
                }
                title.Value = metadata.Title ?? string.Empty;
                // The last callback removes the role meta that refines a creator.
                SetElements(element, dc + "creator", metadata.Persons, (e, person) => SetPerson(e, person, epub3), element.Add,
                    e => RoleMeta(e)?.Remove());
                SetElements(element, dc + "subject", metadata.Subjects, (e, subject) => e.Value = subject.Name ?? string.Empty, element.Add);
                SetElements(element, dc + "identifier", metadata.Identifiers, (e, identifier) =>
                {
                    e.Value = identifier.Value ?? string.Empty;
                    SetOpfAttribute(e, "scheme", EmptyToNull(identifier.Name));
                }, element.Add);

                using (var stream = entry.Open())
                {
                    // The entry is truncated first, because otherwise bytes of the old document
                    // would remain after the end of a shorter new one; DisableFormatting writes
                    // the whitespace kept at load as it was.
                    stream.SetLength(0);
                    package.Save(stream, SaveOptions.DisableFormatting);
                }
            }
        }

        /// <summary>
        /// The chapters as the reader reads them, from the NCX or the navigation document.
        /// </summary>
        public override IList<BookChapter> ReadContents(string path)
        {
            return new EpubBook(path).TableOfContents;
        }

        private XDocument LoadPackage(ZipArchive zip, out ZipArchiveEntry entry)
        {
            // The container names the package's path, and a missing container or package entry
            // rejects the file.
            var container = zip.GetEntry("META-INF/container.xml") ?? throw NotOfFormat();
            using (var stream = container.Open())
            {
                entry = zip.GetEntry(EpubBook.PackagePath(XDocument.Load(stream))) ?? throw NotOfFormat();
            }
            using (var stream = entry.Open())
            {
                // Whitespace is preserved so that Write saves the rest of the document with its
                // layout unchanged.
                return XDocument.Load(stream, LoadOptions.PreserveWhitespace);
            }
        }

        private XElement Metadata(XDocument package)
        {
            // The first element named metadata, as EpubBook.Named finds it; without one the file
            // is rejected.
            return EpubBook.Named(package, "metadata").FirstOrDefault() ?? throw NotOfFormat();
        }

        /// <summary>
        /// EPUB 3's meta element that gives the creator's role.
        /// </summary>
        private static XElement RoleMeta(XElement creator)
        {
            string id = (string)creator.Attribute("id");
            // Only a creator with an id can be refined: for id creator2, the meta sought is a
            // sibling with refines #creator2 and property role.
            return id == null ? null : creator.Parent.Elements().FirstOrDefault(m => m.Name.LocalName == "meta"
                && (string)m.Attribute("refines") == "#" + id && (string)m.Attribute("property") == "role");
        }

        /// <summary>
        /// An opf: attribute (EPUB 2's role and scheme). Where the prefix is not declared, it is
        /// declared on the element, so that the package's elements keep their default namespace.
        /// </summary>
        private static void SetOpfAttribute(XElement element, string name, string value)
        {
            // Without a declaration in scope, LINQ to XML makes up a prefix when saving; a null
            // value needs none, because the attribute is then removed.
            if (value != null && element.GetPrefixOfNamespace(opf) == null)
            {
                element.SetAttributeValue(XNamespace.Xmlns + "opf", opf.NamespaceName);
            }
            // SetAttributeValue removes the attribute when the value is null.
            element.SetAttributeValue(opf + name, value);
        }

        private static void SetPerson(XElement creator, MetadataEntry person, bool epub3)
        {
            creator.Value = person.Name ?? string.Empty;
            XElement meta = RoleMeta(creator);
            string role = EmptyToNull(person.Value);
            // EPUB 2 keeps the role only in opf:role, so any EPUB 3 meta is dropped.
            if (!epub3)
            {
                SetOpfAttribute(creator, "role", role);
                meta?.Remove();
                return;
            }
            // EPUB 3 keeps the role only in the meta, so the EPUB 2 attribute is removed.
            creator.SetAttributeValue(opf + "role", null);
            if (role == null)
            {
                meta?.Remove();
                return;
            }
            if (meta == null)
            {
                string id = (string)creator.Attribute("id");
                if (id == null)
                {
                    // A creator without an id gets one from its position among the creators, so
                    // the third creator becomes creator3.
                    id = "creator" + (creator.ElementsBeforeSelf(creator.Name).Count() + 1);
                    creator.SetAttributeValue("id", id);
                }
                // The meta takes the metadata element's namespace, marks the role as a MARC
                // relator code, and is placed right after its creator.
                meta = new XElement(creator.Parent.Name.Namespace + "meta", new XAttribute("refines", "#" + id),
                    new XAttribute("property", "role"), new XAttribute("scheme", "marc:relators"));
                creator.AddAfterSelf(meta);
            }
            meta.Value = role;
        }
    }
}
