/*
 * Exercises the tool view models (ISBN check, statistics, file renaming, format conversion and
 * options) on books saved into a fresh library. It also tests the rename templates and the
 * language setting, which need no library. NewHost adds one TestToolView for all tool view
 * contracts, and AddBook and AddFile save books and their files. Most tests reload the
 * SelectionService before a tool runs so it sees those books. Results are checked on the view
 * models and, where files or paths change, on disk and through a second database context.
 */
using System;
using System.ComponentModel.Composition;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Domain.Data;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The views of the tools, as the tests stand them in for the windows.
    /// </summary>
    internal class TestToolView : ICheckISBNView, IStatisticsView, IFileManagerView, IOptionsView, IProgressView, IBooksFormatConverterView
    {
        /// <summary>
        /// Never active, and ShowDialog returns at once, so the tools run straight through without
        /// waiting for a user.
        /// </summary>
        public bool IsActive => false;

        public bool Topmost { get; set; }

        public void ShowTopMost()
        {
        }

        public object DataContext { get; set; }

        /// <summary>
        /// Set by Close, so a test can see that a command closed its window.
        /// </summary>
        public bool IsClosed { get; private set; }

        public void Close()
        {
            IsClosed = true;
        }

        public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
        }
    }

    [Trait("Category", "Sqlite")]
    public class GalrilorToolsTests
    {
        /// <summary>
        /// One TestToolView serves all six contracts; it is added after the host is built, before
        /// any tool view model is asked for.
        /// </summary>
        private static GalrilorTestHost NewHost()
        {
            var host = new GalrilorTestHost();
            var view = new TestToolView();
            host.Container.ComposeExportedValue<ICheckISBNView>(view);
            host.Container.ComposeExportedValue<IStatisticsView>(view);
            host.Container.ComposeExportedValue<IFileManagerView>(view);
            host.Container.ComposeExportedValue<IOptionsView>(view);
            host.Container.ComposeExportedValue<IProgressView>(view);
            host.Container.ComposeExportedValue<IBooksFormatConverterView>(view);
            return host;
        }

        private static Book AddBook(GalrilorTestHost host, string title, string isbn10, int year, string genre, string author = "Austen")
        {
            var book = new Book { Title = title, ISBN10 = isbn10, PublishDate = new DateTime(year, 1, 1), BookFull = new BookFull() };
            // Genres already tracked by the context are reused by name, so two Novel books share
            // one genre; the author is new each time, always with first name Jane.
            book.Genres.Add(host.Entities.Genres.Local.FirstOrDefault(g => g.Name == genre) ?? new Genre { Name = genre });
            book.Authors.Add(new Author { LastName = author, FirstName = "Jane" });
            host.Entities.Books.Add(book);
            host.Entities.SaveChanges();
            return book;
        }

        /// <summary>
        /// Writes the file first, by default with the book's title as its only content, then
        /// records it under the drive and saves.
        /// </summary>
        private static void AddFile(GalrilorTestHost host, Book book, Drive drive, string path, Action<string> write = null)
        {
            (write ?? (p => File.WriteAllText(p, book.Title)))(path);
            var file = new BookFile { Drive = drive };
            file.SetPath(path);
            book.BookFiles.Add(file);
            host.Entities.SaveChanges();
        }

        [Fact]
        public void CheckISBNReportsTheOneBookWithAWrongCheckDigit()
        {
            using (var host = NewHost())
            {
                AddBook(host, "Emma", "0141439580", 1815, "Novel");
                // Under the ISBN-10 rule the digits weighted 10 down to 1 must sum to a multiple
                // of 11: 0306406152 gives 132, which is 12 × 11, but 0306406153 gives 133, so only
                // Persuasion is wrong.
                Book wrong = AddBook(host, "Persuasion", "0306406153", 1817, "Novel");
                AddBook(host, "Lady Susan", "0306406152", 1871, "Novel");
                // Reload fills the selection service with the three saved books before the check
                // runs.
                host.Get<SelectionService>().Reload();

                var viewModel = host.Get<CheckISBNViewModel>();
                viewModel.Check();

                // Progress ends at the number of books checked.
                Assert.Equal(3, viewModel.Progress);
                ISBNCheckResult result = Assert.Single(viewModel.Results, r => !r.IsValid);
                Assert.Same(wrong, result.Book);
                Assert.Contains("0306406153", result.Message);
            }
        }

        [Fact]
        public void StatisticsCountBooksPerGenreAndPerYear()
        {
            using (var host = NewHost())
            {
                AddBook(host, "Emma", "0141439580", 1815, "Novel");
                AddBook(host, "Mansfield Park", null, 1814, "Novel");
                AddBook(host, "Juvenilia", null, 1815, "Letters");

                var viewModel = host.Get<StatisticsViewModel>();
                // Pairs come sorted by count, largest first: the two Novel books share one genre,
                // so Novel counts 2.
                Assert.Equal(new[] { ("Novel", 2), ("Letters", 1) }, viewModel.Items.Select(p => (p.Key, p.Value)));

                // The command takes the report name as a string and switches Report to the
                // matching value.
                viewModel.ShowReportCommand.Execute("Years");
                Assert.Equal(StatisticsReport.Years, viewModel.Report);
                Assert.Equal(new[] { ("1815", 2), ("1814", 1) }, viewModel.Items.Select(p => (p.Key, p.Value)));
            }
        }

        [Fact]
        public void FileManagerMovesTheFilesByTheTemplateAndReportsANameClash()
        {
            using (var host = NewHost())
            {
                string source = Directory.CreateDirectory(Path.Combine(host.Folder, "books")).FullName;
                string target = Path.Combine(host.Folder, "sorted");
                // The drive letter is the test folder with a trailing separator, so stored file
                // paths come out relative to it, as the database check below reads them.
                var drive = new Drive { Letter = host.Folder + Path.DirectorySeparatorChar, Name = "test" };
                Book emma = AddBook(host, "Emma", null, 1815, "Novel");
                Book persuasion = AddBook(host, "Persuasion", null, 1817, "Novel");
                // Sanditon gets the author Brontë so its new name collides with the file placed in
                // the target folder.
                Book clash = AddBook(host, "Sanditon", null, 1817, "Novel", "Brontë");
                AddFile(host, emma, drive, Path.Combine(source, "e1.epub"));
                AddFile(host, persuasion, drive, Path.Combine(source, "p1.pdf"));
                AddFile(host, clash, drive, Path.Combine(source, "s1.pdf"));
                Directory.CreateDirectory(target);
                File.WriteAllText(Path.Combine(target, "Brontë Jane - Sanditon.pdf"), "kept");
                var selection = host.Get<SelectionService>();
                selection.Reload();
                // Every book is selected, since the file manager works on the files of the
                // selected books.
                foreach (Book book in selection.Books)
                {
                    selection.SelectedBooks.Add(book);
                }

                var viewModel = host.Get<FileManagerViewModel>();
                // Author expands to last name then first name and the extension is kept: Emma's
                // e1.epub becomes Austen Jane - Emma.epub.
                viewModel.Pattern = "Author - Title";
                viewModel.TargetFolder = target;
                // NewPath is known before renaming, so the preview can be checked first.
                Assert.Equal(Path.Combine(target, "Austen Jane - Emma.epub"), viewModel.Files.Single(f => f.File.Book.Title == "Emma").NewPath);
                viewModel.Rename();

                Assert.True(File.Exists(Path.Combine(target, "Austen Jane - Emma.epub")));
                Assert.True(File.Exists(Path.Combine(target, "Austen Jane - Persuasion.pdf")));
                // Moved, not copied: the source file is gone.
                Assert.False(File.Exists(Path.Combine(source, "e1.epub")));
                // The existing file keeps its text kept, so the rename did not overwrite it; the
                // source stays and the entry reports RenameFileExists.
                Assert.Equal("kept", File.ReadAllText(Path.Combine(target, "Brontë Jane - Sanditon.pdf")));
                Assert.True(File.Exists(Path.Combine(source, "s1.pdf")));
                Assert.Equal(SoltaRia.GALRILOR.Applications.Properties.Resources.RenameFileExists, viewModel.Files.Single(f => f.File.Book.Title == "Sanditon").Result);

                using (var entities = new BookLibraryEntities(LibraryFile.GetConnectionString(host.Settings.LastOpenedDB)))
                {
                    // A second context reads the stored paths, keyed by book since each book has
                    // one file.
                    var paths = entities.BookFiles.AsEnumerable().ToDictionary(f => f.BookId, f => f.Path);
                    Assert.Equal(Path.Combine("sorted", "Austen Jane - Emma.epub"), paths[emma.BookId]);
                    Assert.Equal(Path.Combine("sorted", "Austen Jane - Persuasion.pdf"), paths[persuasion.BookId]);
                    Assert.Equal(Path.Combine("books", "s1.pdf"), paths[clash.BookId]);
                }
            }
        }

        [Fact]
        public void TheConverterTakesTheBooksFilesItConvertsAndLogsWhatItSays()
        {
            using (var host = NewHost())
            {
                var drive = new Drive { Letter = host.Folder + Path.DirectorySeparatorChar, Name = "test" };
                Book emma = AddBook(host, "Emma", null, 1815, "Novel");
                // Only emma.epub is written as a real EPUB; notes.epub holds plain text and
                // emma.pdf is not an EPUB at all.
                AddFile(host, emma, drive, Path.Combine(host.Folder, "emma.epub"), GalrilorFilePropertiesTests.WriteEpub);
                AddFile(host, emma, drive, Path.Combine(host.Folder, "emma.pdf"));
                AddFile(host, emma, drive, Path.Combine(host.Folder, "notes.epub"));
                var selection = host.Get<SelectionService>();
                selection.Reload();
                selection.SelectedBooks.Add(selection.Books.Single());

                var viewModel = host.Get<BooksFormatConverterViewModel>();
                // The converter is looked for next to the test assembly, with the .exe name on
                // Windows only.
                viewModel.Converter.ConverterPath = Path.Combine(AppContext.BaseDirectory, OperatingSystem.IsWindows() ? "kindlegen.exe" : "kindlegen");
                // Only the EPUB files of the selected book are offered; the PDF is left out.
                Assert.Equal(new[] { "emma.epub", "notes.epub" }, viewModel.Files.Select(f => f.FileName));
                // Wait blocks until the conversion is done, so the log and file list are complete.
                viewModel.ConvertAsync().Wait();

                Assert.Contains("notes.epub was not converted", viewModel.Log);
                Assert.Contains(SoltaRia.GALRILOR.Applications.Properties.Resources.ConvertFailed, viewModel.Log);
                // The converted file is added to the book last; the failed conversion adds
                // nothing.
                Assert.Equal(new[] { "emma.epub", "emma.pdf", "notes.epub", "emma.mobi" }, emma.BookFiles.Select(f => f.FileName));
                // Read from the MOBI file itself, so the title and author come from its content,
                // not from the book record titled Emma.
                FileMetadata read = new MobiMetadataFormat().Read(Path.Combine(host.Folder, "emma.mobi"));
                Assert.Equal("Old title", read.Title);
                Assert.Equal("Old author", read.Persons.Single().Name);
            }
        }

        [Fact]
        public void OptionsSaveACustomFieldNameThatIsReadBack()
        {
            using (var host = NewHost())
            {
                // A setting made before the view model is asked for shows up in it.
                host.Settings.Custom2 = "Shelf";
                var viewModel = host.Get<OptionsViewModel>();
                Assert.Equal("Shelf", viewModel.Custom2);
                // DataBaseFolder is the folder of the open library file.
                Assert.Equal(host.Folder, viewModel.DataBaseFolder);

                viewModel.Custom1 = "Lent to";
                viewModel.SaveCommand.Execute(null);

                Assert.Equal("Lent to", host.Settings.Custom1);
                Assert.True(((TestToolView)viewModel.View).IsClosed);
                // Asking for the view model again still shows the saved value.
                Assert.Equal("Lent to", host.Get<OptionsViewModel>().Custom1);
            }
        }
    }

    /// <summary>
    /// These tests use no library, so no host is built.
    /// </summary>
    public class GalrilorToolSettingsTests
    {
        [Fact]
        public void RenameTemplatesAreKeptLastUsedFirstAndDeletedByName()
        {
            string file = Path.Combine(Directory.CreateTempSubdirectory("galrilor").FullName, "templates.txt");
            // Writing twice stores both templates; the second one has no name.
            var templates = new RenameTemplate(file) { Template = "Title", Name = "Short" };
            templates.WriteSchemeFile();
            templates.Template = "Author - Title";
            templates.Name = null;
            templates.WriteSchemeFile();

            var read = new RenameTemplate(file);
            // The template written last comes first and is the current one.
            Assert.Equal(new[] { "Author - Title", "Title" }, read.Templates);
            Assert.Equal("Author - Title", read.Template);

            // Deleting by name removes only the template called Short, leaving the unnamed one.
            read.DeleteTemplate("Short");
            Assert.Equal(new[] { "Author - Title" }, new RenameTemplate(file).Templates);
        }

        [Fact]
        public void TheLanguageSettingSetsTheThreadCulture()
        {
            // Both cultures are kept, because SetLanguage changes the current thread's cultures
            // and other tests may run on the same thread.
            CultureInfo culture = Thread.CurrentThread.CurrentCulture, uiCulture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                // The test expects 2 to return de and set both cultures to de-DE, and 7 to return
                // en with en-US.
                Assert.Equal("de", LanguageSettings.SetLanguage(2));
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal("en", LanguageSettings.SetLanguage(7));
                Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
            }
            finally
            {
                // Restored in finally so a failed assertion does not leave the thread in another
                // culture.
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
            }
        }
    }
}
