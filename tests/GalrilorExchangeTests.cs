/*
 * Runs the export, import, scanning, duplicate and file-finding commands of ExportImportController
 * end to end on SQLite library files. Start composes one TestDialogs object as the export for each
 * of its window interfaces, so every window the controller opens is that object. ShowDialog hands
 * the window's view model to the test's OnShow callback, which sets fields and runs commands as a
 * user would. The host's Questions supply file and folder answers and collect messages. A few
 * tests call BookExporter, BookScanner and FileInfo.CopyTo directly to check paging, grouping and
 * copy cancelling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using SoltaRia.GALRILOR;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Every window of the exports, imports and scanning: ShowDialog hands the view model to the
    /// test, which does what the user does in the window.
    /// </summary>
    internal class TestDialogs : ICVSExportView, IHTMLExportView, ITextExportView, IXMLExportView, IImportView, IImportGoogleLibraryView,
        IImportTextFileView, IAddISBNView, IScanListView, IAddExtensionView, IFileParserView, ISelectBookFileView, IMergeBookFiles,
        IFileFinderView, IDuplicateBooksView
    {
        /// <summary>
        /// ShowDialog passes whatever is in DataContext at that moment to OnShow.
        /// </summary>
        public object DataContext { get; set; }

        public bool? DialogResult { get; set; }

        /// <summary>
        /// GetDelimiter returns this, so an import can read with the same separator the export
        /// wrote.
        /// </summary>
        public string Delimiter { get; set; }

        /// <summary>
        /// The parameter is dynamic, so the view model's members are resolved at run time. A
        /// mistyped name fails only when the window opens.
        /// </summary>
        public Action<dynamic> OnShow { get; set; }

        /// <summary>
        /// With no OnShow set, the window returns without doing anything.
        /// </summary>
        public void ShowDialog(object owner) => OnShow?.Invoke(DataContext);

        public void Close() { }

        public void FocusFirstControl() { }

        public void SelectAll() { }

        public void Refresh() { }

        public void BeginInitManual() { }

        public void EndInitManual() { }

        public string GetDelimiter() => Delimiter;

        /// <summary>
        /// The text qualifier is always a double quote, the character the book descriptions
        /// contain.
        /// </summary>
        public string GetTextQualifier() => "\"";
    }

    [Trait("Category", "Sqlite")]
    public class GalrilorExchangeTests
    {
        private static GalrilorTestHost Start(TestDialogs dialogs, string library = "library.sdf")
        {
            var host = new GalrilorTestHost(library);
            var batch = new CompositionBatch();
            // Only interfaces in the namespace of IScanListView get an export; any of the class's
            // other interfaces are skipped.
            foreach (Type type in typeof(TestDialogs).GetInterfaces().Where(t => t.Namespace == typeof(IScanListView).Namespace))
            {
                // MEF matches typed imports on the ExportTypeIdentity metadata as well as on the
                // contract name. Without it, the export would satisfy no import of that interface.
                var metadata = new Dictionary<string, object> { ["ExportTypeIdentity"] = AttributedModelServices.GetTypeIdentity(type) };
                // The factory returns the same dialogs object for every contract and every
                // request.
                batch.AddExport(new Export(AttributedModelServices.GetContractName(type), metadata, () => dialogs));
            }
            host.Container.Compose(batch);
            // The controller runs only after the batch is composed, so the windows it resolves are
            // the test's.
            host.Get<ExportImportController>().Run();
            return host;
        }

        private static void Run(GalrilorTestHost host, string command)
        {
            host.Get<ShellService>().Commands[command].Execute(null);
        }

        private static Book NewBook(string title, string author, string isbn13, string genre, string publisher = null)
        {
            // The description holds quotes, a comma and a newline. A delimited export must quote
            // it correctly for the import to read back the same text.
            var book = new Book { Title = title, ISBN13 = isbn13, BookFull = new BookFull { Description = "About \"" + title + "\",\nin two lines" } };
            book.Authors.Add(BookColumns.NewAuthor(author));
            book.Genres.Add(new Genre { Name = genre });
            if (publisher != null)
            {
                book.Publisher = new Publisher { Name = publisher };
            }
            return book;
        }

        /// <summary>
        /// Emma and Persuasion (novels by Jane Austen), Dune (science fiction by Frank Herbert).
        /// </summary>
        private static void AddThreeBooks(GalrilorTestHost host)
        {
            var importer = new BookImporter(host.Entities);
            importer.Add(NewBook("Emma", "Austen, Jane", "9780141439587", "Novel", "Penguin"));
            importer.Add(NewBook("Persuasion", "Austen, Jane", "9780141439686", "Novel", "Penguin"));
            importer.Add(NewBook("Dune", "Herbert, Frank", "9780441013593", "Science fiction"));
            importer.Save();
            // Reloading after the save lets the selection service see the new rows that exports
            // read from.
            host.Get<SelectionService>().Reload();
        }

        /// <summary>
        /// A file of the book on a drive whose letter is the folder.
        /// </summary>
        private static BookFile AddFile(Book book, string folder, string name, long size)
        {
            // The drive letter is the folder plus a separator, and SetPath gets the full path
            // inside that folder.
            var file = new BookFile { Drive = new Drive { Letter = folder + Path.DirectorySeparatorChar }, Size = size };
            file.SetPath(Path.Combine(folder, name));
            book.BookFiles.Add(file);
            return file;
        }

        private static string[] Titles(GalrilorTestHost host)
        {
            // Sorted titles let tests compare contents without depending on insertion order.
            return host.Entities.Books.Select(b => b.Title).OrderBy(t => t).ToArray();
        }

        [Theory]
        [InlineData("ExportCSV", "books.csv")]
        [InlineData("ExportHTML", "index.html")]
        [InlineData("ExportText", "library.txt")]
        [InlineData("ExportXML", "library.xml")]
        public void AnExportWritesAllBooksOrTheSelectedOne(string command, string file)
        {
            var dialogs = new TestDialogs { DialogResult = true };
            using (var host = Start(dialogs))
            {
                AddThreeBooks(host);
                string path = Path.Combine(host.Folder, file);
                host.Questions.FileToOpen = path;
                host.Questions.FolderToSelect = host.Settings.HTMLExportFolder = host.Folder;
                bool selected = false;
                // The callback captures selected, so the second Run sees true without a new
                // callback.
                dialogs.OnShow = vm =>
                {
                    vm.IsSelectedBooks = selected;
                    // The text export runs no ExportCommand in its window. Its file must therefore
                    // be written once the dialog returns with DialogResult true.
                    if (command != "ExportText")
                    {
                        vm.ExportCommand.Execute(null);
                    }
                };

                Run(host, command);
                string all = File.ReadAllText(path);
                Assert.All(new[] { "Emma", "Persuasion", "Dune" }, title => Assert.Contains(title, all));

                selected = true;
                // With Dune as the only selected book and IsSelectedBooks true, the second file
                // must hold Dune but not Emma.
                host.Get<SelectionService>().SelectedBooks.Add(host.Get<SelectionService>().Books.Single(b => b.Title == "Dune"));
                Run(host, command);
                string one = File.ReadAllText(path);
                Assert.Contains("Dune", one);
                Assert.DoesNotContain("Emma", one);
            }
        }

        [Fact]
        public void PagedHtmlHasAPageForEachTwoBooksAndAReportForEachBook()
        {
            string folder = Directory.CreateTempSubdirectory("galrilor").FullName;
            var books = new[] { "One", "Two", "Three" }.Select(t => new Book { Title = t, BookFull = new BookFull() }).ToList();

            // Three books with two per page give index.html with One and Two, and index2.html with
            // Three. Each book also gets a page of its own, book1 to book3.
            string index = BookExporter.WriteHtml(folder, "index.html", books, true, 2, true);

            // Ordinal ordering keeps the expected file list stable whatever the culture.
            Assert.Equal(new[] { "book1.html", "book2.html", "book3.html", "index.html", "index2.html" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            Assert.Contains("href=\"index2.html\"", File.ReadAllText(index));
            Assert.DoesNotContain("Three", File.ReadAllText(index));
            Assert.Contains("href=\"book3.html\"", File.ReadAllText(Path.Combine(folder, "index2.html")));
        }

        [Theory]
        [InlineData("ExportCSV", "books.csv", ",")]
        [InlineData("ExportText", "library.txt", "\t")]
        public void ExportedBooksImportBackIntoAnEmptyLibrary(string command, string file, string delimiter)
        {
            var dialogs = new TestDialogs { DialogResult = true, Delimiter = delimiter };
            string path;
            string[] expected;
            using (var host = Start(dialogs))
            {
                AddThreeBooks(host);
                path = host.Questions.FileToOpen = Path.Combine(host.Folder, file);
                host.Questions.FolderToSelect = host.Folder;
                dialogs.OnShow = vm => vm.ExportCommand.Execute(null);
                Run(host, command);
                // AsEnumerable moves the concatenation into memory after the Includes have loaded
                // Authors and BookFull.
                expected = host.Entities.Books.Include("Authors").Include("BookFull").AsEnumerable()
                    .Select(b => b.Title + "|" + b.AuthorsLine + "|" + b.ISBN13 + "|" + b.ISBN10 + "|" + b.Description).OrderBy(s => s).ToArray();
            }

            // The same dialogs object serves the second, empty library. OnShow is replaced before
            // its import runs.
            using (var host = Start(dialogs, "empty.sdf"))
            {
                host.Questions.FileToOpen = path;
                dialogs.OnShow = vm =>
                {
                    vm.OpenCommand.Execute(null);
                    vm.ImportCommand.Execute(null);
                };
                Run(host, "ImportTextFile");

                Assert.Equal(expected, host.Entities.Books.Include("Authors").Include("BookFull").AsEnumerable()
                    .Select(b => b.Title + "|" + b.AuthorsLine + "|" + b.ISBN13 + "|" + b.ISBN10 + "|" + b.Description).OrderBy(s => s).ToArray());
                // The two novels that share an author must import as one Author row, giving two
                // authors for three books.
                Assert.Equal(2, host.Entities.Authors.Count());
            }
        }

        [Fact]
        public void ImportFromAnotherLibraryBringsTheChosenGenreAndKeepsOneAuthorOfAName()
        {
            var dialogs = new TestDialogs();
            string other;
            // The source library is built and closed first; only its file path is kept for the
            // import.
            using (var host = Start(dialogs, "other.sdf"))
            {
                AddThreeBooks(host);
                other = host.Settings.LastOpenedDB;
            }

            using (var host = Start(dialogs))
            {
                var importer = new BookImporter(host.Entities);
                // Sanditon's author already exists in the target, so the import must reuse it
                // instead of adding a second author of that name.
                importer.Add(NewBook("Sanditon", "Austen, Jane", null, "Novel"));
                importer.Save();
                host.Questions.FileToOpen = other;
                dialogs.OnShow = vm =>
                {
                    vm.OpenCommand.Execute(null);
                    // Only Novel books are imported, so Dune stays behind while the publisher of
                    // the imported books comes along.
                    vm.GenreFilter.Selected = "Novel";
                    vm.ImportCommand.Execute(null);
                };
                Run(host, "ImportLibrary");

                Assert.Equal(new[] { "Emma", "Persuasion", "Sanditon" }, Titles(host));
                Assert.Equal("Austen, Jane", host.Entities.Authors.Single().Name);
                Assert.Equal("Penguin", host.Entities.Books.Include("Publisher").Single(b => b.Title == "Emma").Publisher.Name);
            }
        }

        [Fact]
        public void AGoogleBooksLibraryIsImportedWithItsAuthorsIsbnAndLabels()
        {
            var dialogs = new TestDialogs();
            using (var host = Start(dialogs))
            {
                host.Questions.FileToOpen = Path.Combine(host.Folder, "library.xml");
                // Emma carries a hyphenated ISBN and a label; Dune has neither. Both must be
                // imported, and the ISBN must be stored as 13 bare digits.
                File.WriteAllText(host.Questions.FileToOpen, "<library><books><book><title>Emma</title><contributor>Jane Austen</contributor>"
                    + "<identifier><type>ISBN</type><value>978-0-14-143958-7</value></identifier><labels><label>Classic</label></labels></book>"
                    + "<book><title>Dune</title><contributor>Frank Herbert</contributor></book></books></library>");
                dialogs.OnShow = vm =>
                {
                    vm.OpenCommand.Execute(null);
                    vm.ImportCommand.Execute(null);
                };
                Run(host, "ImportGoogleLibrary");

                Book emma = host.Entities.Books.Include("Authors").Include("Tags").Single(b => b.Title == "Emma");
                Assert.Equal("9780141439587", emma.ISBN13);
                Assert.Equal("Jane Austen", emma.Authors.Single().Name);
                Assert.Equal("Classic", emma.Tags.Single().Name);
                Assert.Equal(2, host.Entities.Books.Count());
            }
        }

        [Fact]
        public void AnIsbnListAddsTheValidNumbersAndReportsTheOthers()
        {
            var dialogs = new TestDialogs();
            using (var host = Start(dialogs))
            {
                dialogs.OnShow = vm =>
                {
                    // Three lines in one field. The 13-digit number is kept without hyphens, and
                    // the 10-digit 0306406152 becomes 9780306406157 (978 prefix, check digit
                    // recomputed). 1234567890 adds no book and appears in the single message.
                    vm.ISBNs = "978-0-14-143958-7\n0306406152\n1234567890";
                    vm.AddCommand.Execute(null);
                };
                Run(host, "AddISBN");

                Assert.Equal(new[] { "9780141439587", "9780306406157" }, host.Entities.Books.Select(b => b.ISBN13).OrderBy(i => i).ToArray());
                Assert.Contains("1234567890", Assert.Single(host.Questions.Messages));
            }
        }

        [Fact]
        public void AScanFindsTheCheckedTypesOnlyAndAddsThemWithTheirSizes()
        {
            var dialogs = new TestDialogs();
            using (var host = Start(dialogs))
            {
                string folder = Directory.CreateTempSubdirectory("scan").FullName;
                Directory.CreateDirectory(Path.Combine(folder, "sub"));
                // Four files of known sizes, one of them in a subfolder. The scan must go into
                // subfolders.
                var files = new Dictionary<string, int> { ["Austen, Jane - Emma.epub"] = 10, ["sub/Dune.epub"] = 20, ["Notes.pdf"] = 30, ["Readme.txt"] = 40 };
                foreach (var file in files)
                {
                    File.WriteAllBytes(Path.Combine(folder, file.Key), new byte[file.Value]);
                }
                // .txt is a known extension but left unchecked, so only the two .epub files and
                // the .pdf are found, giving 3.
                host.Settings.ExtensionChecked.AddRange(new[] { ".epub", ".pdf" });
                host.Settings.Extension.Add(".txt");
                host.Questions.FolderToSelect = folder;
                int found = 0;
                dialogs.OnShow = vm =>
                {
                    found = vm.Items.Count;
                    vm.AddCommand.Execute(null);
                };
                Run(host, "ScanFolder");

                Assert.Equal(3, found);
                var books = host.Entities.Books.Include("BookFiles").Include("Authors").ToList();
                Assert.Equal(new long?[] { 10, 20, 30 }, books.SelectMany(b => b.BookFiles).Select(f => f.Size).OrderBy(s => s));
                // The name "Austen, Jane - Emma" must give the author and the title Emma.
                Assert.Equal("Austen, Jane", books.Single(b => b.Title == "Emma").Authors.Single().Name);
            }
        }

        [Fact]
        public void GroupedScanMakesOneBookOfTheFilesOfOneName()
        {
            string folder = Directory.CreateTempSubdirectory("scan").FullName;
            foreach (string name in new[] { "Emma.epub", "Emma.pdf", "Dune.epub" })
            {
                File.WriteAllBytes(Path.Combine(folder, name), new byte[3]);
            }

            // Emma.epub and Emma.pdf share a name and become one item with both extensions and a
            // size of 3 + 3 = 6. Dune.epub is in the set passed last and yields no item.
            var items = BookScanner.Scan(folder, new[] { ".epub", ".pdf" }, true, false, new HashSet<string> { Path.Combine(folder, "Dune.epub") });

            Assert.Equal(".epub, .pdf", Assert.Single(items).Extensions);
            Assert.Equal(6, items[0].Size);
        }

        [Fact]
        public void BooksOfOneIsbnAreDuplicatesAndMergeIntoOneWithBothFiles()
        {
            var dialogs = new TestDialogs();
            using (var host = Start(dialogs))
            {
                AddThreeBooks(host);
                string folder = Directory.CreateTempSubdirectory("files").FullName;
                var importer = new BookImporter(host.Entities);
                // The copy shares Emma's ISBN13 under another title; the duplicate search pairs
                // books by that number.
                Book copy = importer.Add(new Book { Title = "Emma (second copy)", ISBN13 = "9780141439587" });
                importer.AddFile(copy, Path.Combine(folder, "emma.pdf"), 5);
                importer.AddFile(host.Entities.Books.Single(b => b.Title == "Emma"), Path.Combine(folder, "emma.epub"), 7);
                importer.Save();
                dialogs.OnShow = vm =>
                {
                    Assert.Equal(new[] { "Emma", "Emma (second copy)" }, ((IEnumerable<dynamic>)vm.Duplicates).Select(d => (string)d.Book.Title).OrderBy(t => t));
                    // Merging into the item chosen here keeps its title Emma. The merged book then
                    // owns both files, of sizes 5 and 7, and the duplicate list is left empty.
                    vm.SelectedItem = ((IEnumerable<dynamic>)vm.Duplicates).First(d => d.Book.Title == "Emma");
                    vm.MergeCommand.Execute(null);
                    Assert.Empty(vm.Duplicates);
                };
                Run(host, "FindDuplicates");

                Book emma = host.Entities.Books.Include("BookFiles").Single(b => b.ISBN13 == "9780141439587");
                Assert.Equal("Emma", emma.Title);
                Assert.Equal(new long?[] { 5, 7 }, emma.BookFiles.Select(f => f.Size).OrderBy(s => s));
            }
        }

        [Fact]
        public void AMissingFileIsFoundByItsNameAndBecomesTheBooksFile()
        {
            var dialogs = new TestDialogs();
            using (var host = Start(dialogs))
            {
                string folder = Directory.CreateTempSubdirectory("files").FullName;
                Directory.CreateDirectory(Path.Combine(folder, "moved"));
                // The moved folder holds emma.epub and emma.epub.bck, and both count as found. The
                // book's stored path points at old/emma.epub, which does not exist.
                File.WriteAllBytes(Path.Combine(folder, "moved", "emma.epub.bck"), new byte[1]);
                File.WriteAllBytes(Path.Combine(folder, "moved", "emma.epub"), new byte[9]);
                var book = new Book { Title = "Emma", BookFull = new BookFull() };
                BookFile file = AddFile(book, folder, Path.Combine("old", "emma.epub"), 0);
                host.Entities.Books.Add(book);
                host.Entities.SaveChanges();
                host.Get<SelectionService>().Reload();
                host.Get<SelectionService>().SelectedBook = host.Get<SelectionService>().Books.Single();
                int found = 0;
                dialogs.OnShow = vm =>
                {
                    // Two windows open in turn and both are this same object, so the callback
                    // tells them apart by the view model's type name.
                    if (vm.GetType().Name == "SelectBookFileViewModel")
                    {
                        vm.OpenCommand.Execute(null);
                        return;
                    }
                    found = vm.Files.Count;
                    vm.SelectCommand.Execute(null);
                };
                Run(host, "BookFiles");

                Assert.Equal(2, found);
                // Selecting must pick the file of the exact name and update both the path and the
                // stored size, 9.
                Assert.Equal(Path.Combine(folder, "moved", "emma.epub"), file.BookLocation);
                Assert.Equal(9, host.Entities.BookFiles.Single().Size);
            }
        }

        [Fact]
        public void TitleAndAuthorFoundInFileNamesAreGivenToTheBooks()
        {
            var dialogs = new TestDialogs();
            using (var host = Start(dialogs))
            {
                var importer = new BookImporter(host.Entities);
                foreach (string name in new[] { "Austen, Jane - Emma.epub", "Dune.epub" })
                {
                    // Each book starts with its file name as its title.
                    AddFile(importer.Add(new Book { Title = name }), host.Folder, name, 1);
                }
                importer.Save();
                host.Get<SelectionService>().Reload();
                dialogs.OnShow = vm =>
                {
                    // One file name yields a title and an author and the other does not; the
                    // CheckBook values report this for each item.
                    Assert.Equal(new[] { "Encontrado", "No encontrado" }, ((IEnumerable<IDataGridBookItemView>)vm.Items).Select(i => i.CheckBook).OrderBy(c => c, StringComparer.Ordinal));
                    vm.ApplyCommand.Execute(null);
                };
                Run(host, "ParseFileNames");

                // Emma takes the title and author parsed from its file name, while Dune.epub keeps
                // its name as title.
                Assert.Equal(new[] { "Dune.epub", "Emma" }, Titles(host));
                Assert.Equal("Austen, Jane", host.Entities.Books.Include("Authors").Single(b => b.Title == "Emma").Authors.Single().Name);
            }
        }

        [Fact]
        public void ACancelledCopyLeavesNoFileAndAnExistingFileIsNotOverwritten()
        {
            string folder = Directory.CreateTempSubdirectory("copy").FullName;
            var source = new FileInfo(Path.Combine(folder, "book.epub"));
            File.WriteAllBytes(source.FullName, new byte[300000]);
            var destination = new FileInfo(Path.Combine(folder, "copy.epub"));
            var reports = new List<long>();

            // Cancelling on the first progress callback must return false, leave no destination
            // file and report just once.
            Assert.False(source.CopyTo(destination, (s, d, state, total, done) => { reports.Add(done); return CopyFileCallbackAction.Cancel; }, null, false));
            Assert.False(File.Exists(destination.FullName));
            Assert.Single(reports);

            // Letting it continue returns true, and the last report equals the full 300000 bytes.
            Assert.True(source.CopyTo(destination, (s, d, state, total, done) => { reports.Add(done); return CopyFileCallbackAction.Continue; }, null, false));
            Assert.Equal(300000, reports.Last());
            // Copying again onto the now existing file, with false as the last argument, must
            // throw IOException instead of overwriting it.
            Assert.Throws<IOException>(() => source.CopyTo(destination, null, null, false));
        }
    }
}
