using System;
using System.Buffers.Binary;
using System.ComponentModel.Composition;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using PdfSharp.Pdf;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// A properties window or MetaData editor in place of the WPF one: while it is shown, User
    /// does what the user does with its view model.
    /// </summary>
    internal class TestMetadataView : IPDFPropertiesView, IEpubPropertiesView, IFB2PropertiesView, IMobiPropertiesView, IPersonView,
        IAuthorTypeView, ISubjectView, IGenreTypeView, IIdentifierView, ISequenceTypeView, IFileTOCView
    {
        /// <summary>
        /// Set by the code that shows the view; ShowDialog hands this object to User, so a script
        /// sees exactly the view model the dialog was given.
        /// </summary>
        public object DataContext { get; set; }

        /// <summary>
        /// Script run once per showing; when null, a showing only counts and the view model is left
        /// untouched.
        /// </summary>
        public Action<object> User { get; set; }

        /// <summary>
        /// Counts every ShowDialog, so tests can check how many times a window opened, including
        /// zero when opening is refused.
        /// </summary>
        public int Shown { get; private set; }

        public void FocusFirstControl()
        {
        }

        /// <summary>
        /// Returns only after User has run, so commands such as OkCommand run inside the showing,
        /// as they would in a modal dialog.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Shown++;
            User?.Invoke(DataContext);
        }

        public void Close()
        {
        }
    }

    /// <summary>
    /// The tests build a library through GalrilorTestHost and its Entities, so they carry the
    /// Sqlite category.
    /// </summary>
    [Trait("Category", "Sqlite")]
    public class GalrilorFilePropertiesTests
    {
        /// <summary>
        /// One view serves all four format windows, so a script set on it applies to whichever
        /// format the file turns out to be.
        /// </summary>
        private readonly TestMetadataView window = new TestMetadataView();
        /// <summary>
        /// The person, role, sequence and contents views are kept in fields so tests can script
        /// them and count their showings.
        /// </summary>
        private readonly TestMetadataView person = new TestMetadataView();
        private readonly TestMetadataView authorType = new TestMetadataView();
        private readonly TestMetadataView sequence = new TestMetadataView();
        private readonly TestMetadataView contents = new TestMetadataView();

        static GalrilorFilePropertiesTests()
        {
            // Code page 1251, used by the FB2 file and its checks, is only available once this
            // provider is registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// The program on a new library holding a book (an author, a genre and two tags) with the
        /// file of the name, written by write, on a drive whose letter is the library's folder;
        /// the controller has given the FileProperties command.
        /// </summary>
        private GalrilorTestHost Start(string fileName, Action<string> write, out BookFile bookFile)
        {
            var host = new GalrilorTestHost();
            ComposeViews(host);

            var book = new Book { Title = "Library Title", BookFull = new BookFull() };
            book.Authors.Add(new Author { FirstName = "Jane", LastName = "Doe" });
            book.Genres.Add(new Genre { Name = "Science fiction" });
            book.Tags.Add(new Tag { Name = "space" });
            book.Tags.Add(new Tag { Name = "robots" });
            // The drive's letter is the host's folder, which ties the file's location to the drive
            // the book is stored on.
            bookFile = new BookFile { Drive = new Drive { Name = "Books", Letter = host.Folder } };
            string path = Path.Combine(host.Folder, fileName);
            write?.Invoke(path);
            bookFile.SetPath(path);
            book.BookFiles.Add(bookFile);
            host.Entities.Books.Add(book);
            host.Entities.SaveChanges();
            host.Get<FilePropertiesController>().Run();
            return host;
        }

        /// <summary>
        /// The subject, genre and identifier views are fresh instances that no test scripts, so
        /// showing them changes nothing.
        /// </summary>
        private void ComposeViews(GalrilorTestHost host)
        {
            var views = host.Container;
            views.ComposeExportedValue<IPDFPropertiesView>(window);
            views.ComposeExportedValue<IEpubPropertiesView>(window);
            views.ComposeExportedValue<IFB2PropertiesView>(window);
            views.ComposeExportedValue<IMobiPropertiesView>(window);
            views.ComposeExportedValue<IPersonView>(person);
            views.ComposeExportedValue<IAuthorTypeView>(authorType);
            views.ComposeExportedValue<ISubjectView>(new TestMetadataView());
            views.ComposeExportedValue<IGenreTypeView>(new TestMetadataView());
            views.ComposeExportedValue<IIdentifierView>(new TestMetadataView());
            views.ComposeExportedValue<ISequenceTypeView>(sequence);
            views.ComposeExportedValue<IFileTOCView>(contents);
        }

        /// <summary>
        /// Returns false in every test where the window is left by Cancel or without OK, and true
        /// where OK was pressed.
        /// </summary>
        private static bool ShowProperties(GalrilorTestHost host, BookFile bookFile)
        {
            return host.Get<FilePropertiesController>().ShowProperties(bookFile);
        }

        /// <summary>
        /// The cast happens when the view is shown, so a wrong T fails inside ShowDialog. With T as
        /// dynamic, one script can work with any of the four format view models that share these
        /// member names.
        /// </summary>
        private static void Act<T>(TestMetadataView view, Action<T> user)
        {
            view.User = viewModel => user((T)viewModel);
        }

        /// <summary>
        /// Flattens a list to "Name|Value" strings, for example "Old author|aut", or "sf|" when the
        /// value is empty.
        /// </summary>
        private static string[] Entries(MetadataList list) => list.Items.Select(e => e.Name + "|" + e.Value).ToArray();

        [Fact]
        public void PdfTakesTheBooksValuesAndAnotherOpeningReadsThem()
        {
            // The first showing happens through the book editor's FileProperties command and
            // writes the book's values. The second, through ShowProperties, only reads them back,
            // which is why the window is counted twice.
            using (var host = Start("book.pdf", WritePdf, out BookFile bookFile))
            {
                Act<PDFPropertiesViewModel>(window, pdf =>
                {
                    Assert.Equal("Old title", pdf.Metadata.Title);
                    Assert.Equal("Old author", pdf.Metadata.Author);
                    // The Get commands copy the library's values: Title, "First Last" for the
                    // author, genres into Subject, and tags joined by ", " into Keywords.
                    pdf.GetTitleCommand.Execute(null);
                    pdf.GetAuthorCommand.Execute(null);
                    pdf.GetGenresCommand.Execute(null);
                    pdf.GetKeywordsCommand.Execute(null);
                    pdf.Metadata.Creator = "Scanner";
                    pdf.OkCommand.Execute(null);
                });
                BookViewModel editor = null;
                // The book dialog must be composed before BookViewModel is taken from the host,
                // and editor is captured so OnShow can use the instance created below.
                host.Container.ComposeExportedValue<IBookView>(new TestDialog { OnShow = _ =>
                {
                    editor.AddFilesCommand.Execute(null);
                    BookFile added = editor.Book.BookFiles.Last();
                    // Here a path's root is "/", which is no drive letter: the file goes on the book's drive.
                    added.Drive = bookFile.Drive;
                    added.SetPath(bookFile.BookLocation);
                    editor.Commands["FileProperties"].Execute(added);
                } });
                // AddFilesCommand asks the host which file to open, so the answer is set before
                // Edit shows the dialog.
                host.Questions.FileToOpen = bookFile.BookLocation;
                editor = host.Get<BookViewModel>();
                editor.Edit(bookFile.Book, null);

                FileMetadata read = null;
                Act<PDFPropertiesViewModel>(window, pdf => read = pdf.Metadata);
                // This showing is left without OK, so the call returns false and the file keeps
                // what the first showing wrote.
                Assert.False(ShowProperties(host, bookFile));
                Assert.Equal(new[] { "Library Title", "Jane Doe", "Science fiction", "space, robots", "Scanner" },
                    new[] { read.Title, read.Author, read.Subject, read.Keywords, read.Creator });
                Assert.Equal(2, window.Shown);
            }
        }

        [Fact]
        public void AtTheNextStartTheBookIsEditedAndItsFileFoundWithItsProperties()
        {
            TestSettings settings;
            // The first host is only used to create and store the library. Its settings are handed
            // to a new host so that the second run opens the same data.
            using (var first = Start("book.pdf", WritePdf, out BookFile _))
            {
                settings = first.Settings;
            }

            using (var host = new GalrilorTestHost(settings: settings))
            {
                ComposeViews(host);
                host.Container.ComposeExportedValue<IBookView>(new TestDialog { OnShow = dc =>
                {
                    var editor = (BookViewModel)dc;
                    editor.Book.Title = "Edited";
                    editor.OkCommand.Execute(null);
                } });
                Book book = host.Entities.Books.Single();

                // Editing the book and pressing OK must not move or rename the file: its location
                // below is still the folder plus the name.
                Assert.True(host.Get<BookController>().EditBook(book));

                BookFile bookFile = book.BookFiles.Single();
                Assert.Equal(Path.Combine(host.Folder, "book.pdf"), bookFile.BookLocation);
                string title = null;
                Act<PDFPropertiesViewModel>(window, pdf => title = pdf.Metadata.Title);
                Assert.False(ShowProperties(host, bookFile));
                // The PDF's own title is still "Old title", so the book edit has not written to
                // the file.
                Assert.Equal("Old title", title);
                Assert.Empty(host.Questions.Errors);
            }
        }

        [Theory]
        [InlineData("book.pdf")]
        [InlineData("book.epub")]
        [InlineData("book.fb2")]
        [InlineData("book.mobi")]
        public void CancelLeavesTheFileByteForByte(string fileName)
        {
            // Picks the writer by extension so each format gets a valid file of its own kind.
            Action<string> write = fileName.EndsWith(".pdf") ? WritePdf : fileName.EndsWith(".epub") ? WriteEpub : fileName.EndsWith(".fb2") ? WriteFB2 : WriteMobi;
            using (var host = Start(fileName, write, out BookFile bookFile))
            {
                byte[] before = File.ReadAllBytes(bookFile.BookLocation);
                // The edited title and the author copied from the library must both be discarded,
                // so the file's bytes are compared before and after rather than its metadata.
                Act<dynamic>(window, properties =>
                {
                    Assert.Equal("Old title", (string)properties.Metadata.Title);
                    properties.Metadata.Title = "Changed";
                    properties.GetAuthorCommand.Execute(null);
                    properties.CancelCommand.Execute(null);
                });

                Assert.False(ShowProperties(host, bookFile));

                Assert.Equal(1, window.Shown);
                Assert.Equal(before, File.ReadAllBytes(bookFile.BookLocation));
            }
        }

        [Theory]
        [InlineData("book.pdf")]
        [InlineData("book.epub")]
        [InlineData("book.fb2")]
        [InlineData("book.mobi")]
        [InlineData("book.txt")]
        public void AFileNotOfItsFormatIsToldAndNoWindowOpens(string fileName)
        {
            // Every extension gets the same plain text, so each format's reader must reject it
            // instead of opening a window.
            using (var host = Start(fileName, path => File.WriteAllText(path, "This is plain text, long enough to be looked at by every reader of the formats."), out BookFile bookFile))
            {
                // Goes through the shell's FileProperties command rather than ShowProperties, so
                // the error is reported to the user through host.Questions.
                host.Get<ShellService>().Commands["FileProperties"].Execute(bookFile);

                Assert.Equal(0, window.Shown);
                string error = Assert.Single(host.Questions.Errors);
                // The error names the file, except for .txt, where the message is expected to name
                // the TXT format instead.
                Assert.Contains(fileName.EndsWith(".txt") ? "TXT" : fileName, error);
            }
        }

        [Fact]
        public void EpubPersonsAreEditedInTheEditorsAndWrittenWithTheirRoles()
        {
            using (var host = Start("book.epub", WriteEpub, out BookFile bookFile))
            {
                string[] chapters = null;
                // ShowContentsCommand shows this view. The chapter titles come from the EPUB's
                // NCX, which holds a single "Chapter One".
                Act<FileTOCViewModel>(contents, toc => chapters = toc.Chapters.Select(c => c.Title).ToArray());
                Act<PersonViewModel>(person, editor =>
                {
                    editor.Entry.Name = "Ann Smith";
                    // Selecting a role opens the role view from inside the person editor, so the
                    // authorType script runs nested in this one.
                    editor.SelectRoleCommand.Execute(null);
                    editor.OkCommand.Execute(null);
                });
                Act<AuthorTypeViewModel>(authorType, roles =>
                {
                    // The role editor starts on the entry's current role; the creator was written
                    // with the role "aut".
                    Assert.Equal(MetadataEntry.AuthorRole, roles.SelectedRole);
                    roles.SelectedRole = MetadataEntry.TranslatorRole;
                    roles.OkCommand.Execute(null);
                });
                Act<EpubPropertiesViewModel>(window, epub =>
                {
                    Assert.Equal(new[] { "Old author|aut" }, Entries(epub.Persons));
                    epub.Metadata.Title = "New title";
                    epub.Persons.SelectedItem = epub.Persons.Items[0];
                    epub.Persons.EditCommand.Execute(null);
                    // GetGenres replaces the subjects with the book's genre, "Science fiction".
                    epub.GetGenresCommand.Execute(null);
                    epub.ShowContentsCommand.Execute(null);
                    epub.OkCommand.Execute(null);
                });

                Assert.True(ShowProperties(host, bookFile));

                Assert.Equal(new[] { "Chapter One" }, chapters);
                FileMetadata read = new EpubMetadataFormat().Read(bookFile.BookLocation);
                Assert.Equal("New title", read.Title);
                Assert.Equal(new[] { "Ann Smith|trl" }, read.Persons.Select(p => p.Name + "|" + p.Value));
                Assert.Equal(new[] { "Science fiction" }, read.Subjects.Select(s => s.Name));
                // The identifier is not touched by any command and must survive the rewrite
                // unchanged.
                Assert.Equal(new[] { "urn:uuid:1" }, read.Identifiers.Select(i => i.Value));
            }
        }

        [Fact]
        public void AnEditorClosedByCancelLeavesTheListAsItWas()
        {
            using (var host = Start("book.epub", WriteEpub, out BookFile bookFile))
            {
                Act<PersonViewModel>(person, editor =>
                {
                    editor.Entry.Name = "Someone else";
                    editor.CancelCommand.Execute(null);
                });
                Act<EpubPropertiesViewModel>(window, epub =>
                {
                    epub.Persons.SelectedItem = epub.Persons.Items[0];
                    epub.Persons.EditCommand.Execute(null);
                    // Both Edit and Add open the person view, and both times it is cancelled. That
                    // gives two showings and a list that is neither changed nor extended.
                    epub.Persons.AddCommand.Execute(null);
                    Assert.Equal(new[] { "Old author|aut" }, Entries(epub.Persons));
                    epub.OkCommand.Execute(null);
                });

                Assert.True(ShowProperties(host, bookFile));

                Assert.Equal(2, person.Shown);
                Assert.Equal(new[] { "Old author" }, new EpubMetadataFormat().Read(bookFile.BookLocation).Persons.Select(p => p.Name));
            }
        }

        [Fact]
        public void FB2TitleInfoIsWrittenInItsEncodingAndTheTextStays()
        {
            using (var host = Start("book.fb2", WriteFB2, out BookFile bookFile))
            {
                Act<SequenceTypeViewModel>(sequence, editor =>
                {
                    editor.Entry.Name = "Cycle";
                    editor.Entry.Value = "2";
                    editor.OkCommand.Execute(null);
                });
                Act<FB2PropertiesViewModel>(window, fb2 =>
                {
                    // Authors come from first and last names, for example "Ivan Petrov". The
                    // translator has only a nickname, so only "Olga" is shown, and every entry
                    // carries its role code.
                    Assert.Equal(new[] { "Ivan Petrov|aut", "Olga|trl" }, Entries(fb2.Persons));
                    Assert.Equal(new[] { "sf|" }, Entries(fb2.Subjects));
                    fb2.Metadata.Title = "Новое название";
                    // GetAuthor replaces only the authors, so the translator entry "Olga|trl" is
                    // still written afterwards.
                    fb2.GetAuthorCommand.Execute(null);
                    fb2.GetKeywordsCommand.Execute(null);
                    // AddCommand opens the sequence view, whose script fills in the name "Cycle"
                    // and the number "2" before OK.
                    fb2.Sequences.AddCommand.Execute(null);
                    fb2.OkCommand.Execute(null);
                });

                Assert.True(ShowProperties(host, bookFile));

                var format = new FB2MetadataFormat();
                FileMetadata read = format.Read(bookFile.BookLocation);
                Assert.Equal("Новое название", read.Title);
                Assert.Equal(new[] { "Jane Doe|aut", "Olga|trl" }, read.Persons.Select(p => p.Name + "|" + p.Value));
                Assert.Equal("space, robots", read.Keywords);
                Assert.Equal(new[] { "Cycle|2" }, read.Sequences.Select(s => s.Name + "|" + s.Value));
                // The file is decoded with code page 1251 as declared in its prolog, so the
                // Cyrillic title and the markup can be checked as text.
                string text = Encoding.GetEncoding(1251).GetString(File.ReadAllBytes(bookFile.BookLocation));
                // The new author is written as separate first-name and last-name elements.
                Assert.Contains("<first-name>Jane</first-name><last-name>Doe</last-name>", text);
                Assert.Contains("<p>a <emphasis>b</emphasis> <strong>c</strong></p>", text);
                // The body's nested sections must stay intact: flattening each chapter followed by
                // its children gives "Part One" then "Chapter 1".
                Assert.Equal(new[] { "Part One", "Chapter 1" }, format.ReadContents(bookFile.BookLocation).SelectMany(c => new[] { c }.Concat(c.Children)).Select(c => c.Title));
            }
        }

        [Fact]
        public void MobiExthIsWrittenAndTheRecordsAfterTheFirstMove()
        {
            using (var host = Start("book.mobi", WriteMobi, out BookFile bookFile))
            {
                Act<MobiPropertiesViewModel>(window, mobi =>
                {
                    Assert.Equal(new[] { "Old author|aut" }, Entries(mobi.Persons));
                    // The identifiers come from the EXTH record written as type 113 with the value
                    // B000000001.
                    Assert.Equal(new[] { "ASIN|B000000001" }, Entries(mobi.Identifiers));
                    mobi.GetTitleCommand.Execute(null);
                    mobi.GetAuthorCommand.Execute(null);
                    // Adding directly to Items bypasses any editor, so no identifier view is
                    // shown.
                    mobi.Identifiers.Items.Add(new MetadataEntry { Name = "ISBN", Value = "9780000000002" });
                    mobi.OkCommand.Execute(null);
                });

                Assert.True(ShowProperties(host, bookFile));

                FileMetadata read = new MobiMetadataFormat().Read(bookFile.BookLocation);
                Assert.Equal("Library Title", read.Title);
                Assert.Equal(new[] { "Jane Doe" }, read.Persons.Select(p => p.Name));
                Assert.Equal(new[] { "ASIN|B000000001", "ISBN|9780000000002" }, read.Identifiers.Select(i => i.Name + "|" + i.Value));
                byte[] data = File.ReadAllBytes(bookFile.BookLocation);
                // After rewriting, the first record holds more EXTH data, so the second record's
                // start is read from its entry in the record list rather than assumed. Everything
                // from that offset to the end must still be the unchanged text.
                int second = BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(86));
                Assert.Equal("The book's text.", Encoding.ASCII.GetString(data, second, data.Length - second));
            }
        }

        private static void WritePdf(string path)
        {
            using (var document = new PdfDocument())
            {
                document.AddPage();
                document.Info.Title = "Old title";
                document.Info.Author = "Old author";
                document.Save(path);
            }
        }

        internal static void WriteEpub(string path)
        {
            // The entries form a minimal EPUB. The mimetype comes first, container.xml points to
            // OEBPS/content.opf, and the opf names the creator c1 with its role, the uid
            // identifier, and the NCX used for contents.
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                void Add(string name, string text)
                {
                    using (var writer = new StreamWriter(zip.CreateEntry(name).Open()))
                    {
                        writer.Write(text);
                    }
                }
                Add("mimetype", "application/epub+zip");
                Add("META-INF/container.xml", "<container version=\"1.0\" xmlns=\"urn:oasis:names:tc:opendocument:xmlns:container\"><rootfiles>"
                    + "<rootfile full-path=\"OEBPS/content.opf\" media-type=\"application/oebps-package+xml\"/></rootfiles></container>");
                Add("OEBPS/content.opf", "<package xmlns=\"http://www.idpf.org/2007/opf\" version=\"3.0\" unique-identifier=\"uid\">"
                    + "<metadata xmlns:dc=\"http://purl.org/dc/elements/1.1/\"><dc:identifier id=\"uid\">urn:uuid:1</dc:identifier>"
                    + "<dc:title>Old title</dc:title><dc:creator id=\"c1\">Old author</dc:creator>"
                    + "<meta refines=\"#c1\" property=\"role\" scheme=\"marc:relators\">aut</meta><dc:language>en</dc:language></metadata>"
                    + "<manifest><item id=\"ncx\" href=\"toc.ncx\" media-type=\"application/x-dtbncx+xml\"/>"
                    + "<item id=\"ch1\" href=\"ch1.xhtml\" media-type=\"application/xhtml+xml\"/></manifest>"
                    + "<spine toc=\"ncx\"><itemref idref=\"ch1\"/></spine></package>");
                Add("OEBPS/toc.ncx", "<ncx xmlns=\"http://www.daisy.org/z3986/2005/ncx/\"><navMap><navPoint id=\"p1\">"
                    + "<navLabel><text>Chapter One</text></navLabel><content src=\"ch1.xhtml\"/></navPoint></navMap></ncx>");
                Add("OEBPS/ch1.xhtml", "<html xmlns=\"http://www.w3.org/1999/xhtml\"><body><p>Text</p></body></html>");
            }
        }

        private static void WriteFB2(string path)
        {
            // The XML declares windows-1251 and the text is encoded with it, so a writer that
            // ignores the declared encoding would break the Cyrillic title check.
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"windows-1251\"?>\n"
                + "<FictionBook xmlns=\"http://www.gribuser.ru/xml/fictionbook/2.0\"><description><title-info><genre>sf</genre>"
                + "<author><first-name>Ivan</first-name><last-name>Petrov</last-name></author><book-title>Old title</book-title>"
                + "<lang>ru</lang><translator><nickname>Olga</nickname></translator></title-info>"
                + "<document-info><author><nickname>maker</nickname></author><program-used>Editor</program-used><id>1</id></document-info></description>"
                + "<body><section><title><p>Part One</p></title><section><title><p>Chapter 1</p></title>"
                + "<p>a <emphasis>b</emphasis> <strong>c</strong></p></section></section></body></FictionBook>", Encoding.GetEncoding(1251));
        }

        /// <summary>
        /// A Palm database of two records: the first with PalmDOC's header, a MOBI header of 232
        /// bytes (UTF-8), an EXTH header (author, ASIN) and the full name; the second the text.
        /// </summary>
        private static void WriteMobi(string path)
        {
            // Palm and MOBI integers are big-endian, so every value goes through this helper.
            byte[] Int(int value)
            {
                var bytes = new byte[4];
                BinaryPrimitives.WriteInt32BigEndian(bytes, value);
                return bytes;
            }
            // Each EXTH record is type, total length and text. For "Old author", 10 bytes of text
            // give a length of 8 + 10 = 18.
            byte[] Exth(int type, string text) => Int(type).Concat(Int(8 + text.Length)).Concat(Encoding.ASCII.GetBytes(text)).ToArray();

            byte[] records = Exth(100, "Old author").Concat(Exth(113, "B000000001")).ToArray();
            // The header is "EXTH", its length including these 12 bytes, and a record count of 2.
            // Two 18-byte records give 12 + 36 = 48.
            byte[] exth = Encoding.ASCII.GetBytes("EXTH").Concat(Int(12 + records.Length)).Concat(Int(2)).Concat(records).ToArray();
            // Pads the header to a multiple of 4: a length of 50 gets 2 zero bytes, and 48 gets
            // none because the outer % 4 turns 4 into 0.
            exth = exth.Concat(new byte[(4 - exth.Length % 4) % 4]).ToArray();
            // The first 16 bytes are a zeroed PalmDOC header; the MOBI header of 232 bytes follows
            // at offset 16.
            var record0 = new byte[16 + 232];
            Encoding.ASCII.GetBytes("MOBI").CopyTo(record0, 16);
            Int(232).CopyTo(record0, 20);
            Int(65001).CopyTo(record0, 28);
            // The full name's offset within the record: 248 bytes of headers plus 48 of EXTH gives
            // 296, with its length of 9 written next.
            Int(record0.Length + exth.Length).CopyTo(record0, 84);
            Int("Old title".Length).CopyTo(record0, 88);
            Int(0x40).CopyTo(record0, 128);
            // The three zero bytes after the name end up in the record, making it 248 + 48 + 12 =
            // 308 bytes long.
            record0 = record0.Concat(exth).Concat(Encoding.ASCII.GetBytes("Old title\0\0\0")).ToArray();

            // 78 bytes of database header, followed by a record list of two 8-byte entries and 2
            // bytes after it, making 96 bytes in all.
            var header = new byte[78 + 2 * 8 + 2];
            Encoding.ASCII.GetBytes("BOOKMOBI").CopyTo(header, 60);
            header[77] = 2;
            Int(header.Length).CopyTo(header, 78);
            // The second record begins after the header and the first record: 96 + 308 = 404, the
            // offset the Mobi test reads back from position 86.
            Int(header.Length + record0.Length).CopyTo(header, 86);
            File.WriteAllBytes(path, header.Concat(record0).Concat(Encoding.ASCII.GetBytes("The book's text.")).ToArray());
        }
    }
}
