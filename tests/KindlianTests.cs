/*
 * Integration tests for the Kindlian library on a SQLite database kept in a fresh temp folder per
 * test. IOHelper.KindlianDirectory is pointed at that folder, so repository, scan, device and
 * shell code all read and write there. The constructor loads a KindlianRepository over its own
 * EntityController, and Reload opens a second one over the same files to prove what was saved. The
 * IoC collection keeps these tests from running alongside others that also replace the static IoC.
 * Dispose shuts the unit of work down and clears the SQLite pools before deleting the folder, so
 * no pooled connection still holds the database file.
 */
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using MeltaDex.Reader.Common;
using Kindlian;
using Kindlian.Controllers;
using Kindlian.Data;
using Kindlian.Domain;
using Kindlian.Helpers;
using Kindlian.Services;
using Kindlian.USB;
using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.Models;
using MeltaDex.OPDS.ViewModels;
using SchwabenCode.QuickIO;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Records each root model instead of opening a window, so tests can assert which readers were
    /// opened and in what order.
    /// </summary>
    internal sealed class WindowRecorder : IWindowManager
    {
        public readonly List<object> Shown = new List<object>();

        public void ShowWindow(object rootModel, object context = null) => Shown.Add(rootModel);

        public void ShowPopup(object rootModel, object context = null) => Shown.Add(rootModel);
    }

    [Collection("IoC")]
    [Trait("Category", "Sqlite")]
    public class KindlianTests : System.IDisposable
    {
        /// <summary>
        /// xUnit constructs the class anew for each test, so every test gets its own folder.
        /// </summary>
        private readonly string dir = Directory.CreateTempSubdirectory("kindlian").FullName;
        private readonly EntityController unitOfWork = new EntityController();
        private readonly KindlianRepository repository;

        public KindlianTests()
        {
            // Must be set before the repository is created and loaded, so the database and book
            // folders are placed under dir.
            IOHelper.KindlianDirectory = dir;
            repository = new KindlianRepository(unitOfWork);
            repository.Load();
        }

        public void Dispose()
        {
            unitOfWork.Shutdown();
            SQLiteConnection.ClearAllPools();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Writes a file of length zero bytes under dir, creating its folders, and returns the full
        /// path; the size assertions in the tests rely on length.
        /// </summary>
        private string WriteFile(string relativePath, int length = 10)
        {
            var path = Path.Combine(dir, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, new byte[length]);
            return path;
        }

        /// <summary>
        /// Opens a fresh repository over the same directory. Callers shut the returned unit of work
        /// down before the test ends so the folder can be deleted.
        /// </summary>
        private static KindlianRepository Reload(out EntityController unitOfWork)
        {
            unitOfWork = new EntityController();
            var reloaded = new KindlianRepository(unitOfWork);
            reloaded.Load();
            return reloaded;
        }

        [Fact]
        public void RepositoryKeepsABookInCollectionsAndOnADeviceAcrossAReload()
        {
            var file = WriteFile("Books/dune.mobi");
            var book = new Book { Title = "Dune", FilePath = file, Size = 10 };
            repository.AddBook(book);
            repository.AddBookToCollection(repository.CreateAndAddCollectionByName("Fiction", null), book);
            // The serial prefix picks the reader model; after the reload, the test asserts that
            // model's name.
            var eReader = repository.GetEReaderByPrefix("B024123456");
            var device = new Device { Name = "Reader", Serial = "B024123456", EReader = eReader, EReaderId = eReader.Id, Letter = Path.Combine(dir, "drive") };
            repository.AddDevice(device);
            var first = repository.CreateAndAddCollectionByName("First", device);
            // second comes from CheckUniqueCollectionName and is then used as a device collection,
            // just like first.
            var second = repository.CheckUniqueCollectionName(device, "Second");
            var copy = Path.Combine(device.BooksPath, "dune.mobi");

            // The book is copied into first and then moved into second with isMove: true. After
            // the reload, only Fiction and Second list the book, so the move took it out of First.
            repository.AddBookToDevice(device, first, book, copy);
            repository.AddBookToDevice(device, second, book, copy, isMove: true);
            repository.Save();

            var reloaded = Reload(out var reloadedUnit);
            book = reloaded.GetBookByPath(file);
            device = reloaded.GetDeviceBySerial("B024123456");
            Assert.Equal("Kindle Paperwhite", device.EReader.Name);
            Assert.Equal(new[] { "Fiction", "Second" }, book.Collections.Select(c => c.Name).OrderBy(n => n));
            Assert.Same(book, reloaded.FindBookOnDeviceByPath(device, new QuickIOFileInfo(copy)));
            // The result pairs a found flag with the path of the copy on the device.
            Assert.Equal(System.Tuple.Create(true, copy), reloaded.CheckDeviceBookFileExists(device, book));

            // Removing the book from the device deletes the copied file; RemoveBook then drops the
            // library record.
            reloaded.RemoveBookFromDevice(book, device);
            Assert.False(File.Exists(copy));
            reloaded.RemoveBook(book);
            reloaded.Save();
            reloadedUnit.Shutdown();

            reloaded = Reload(out reloadedUnit);
            Assert.Empty(reloaded.Books);
            Assert.Empty(reloaded.GetDeviceBySerial("B024123456").DeviceBooks);
            // Fiction, First and Second all remain after their book is gone.
            Assert.Equal(3, reloaded.Collections.Count);
            reloadedUnit.Shutdown();
        }

        [Fact]
        public void ScanServiceCopiesTheBookFilesOfAFolderIntoTheLibrary()
        {
            WriteFile("Source/dune.epub", 5);
            WriteFile("Source/more/emma.PDF", 7);
            WriteFile("Source/cover.jpg");
            WriteFile("Source/readme");

            // Copy walks subfolders, so emma.PDF in a nested folder is taken, while cover.jpg and
            // the extensionless readme are skipped. Titles are file names without extension, Type
            // is the upper-cased extension, and Size is the byte length.
            new ScanService(repository).Copy(Path.Combine(dir, "Source"));

            var books = repository.Books.OrderBy(b => b.Title).ToList();
            Assert.Equal(new[] { "dune", "emma" }, books.Select(b => b.Title));
            Assert.Equal(new[] { "EPUB", "PDF" }, books.Select(b => b.Type));
            Assert.Equal(new ulong[] { 5, 7 }, books.Select(b => b.Size));
            // Every copy lands directly in KindlianBookDirectory, flattening the source tree.
            Assert.All(books, b => Assert.Equal(IOHelper.KindlianBookDirectory, Path.GetDirectoryName(b.FilePath)));
            Assert.All(books, b => Assert.True(File.Exists(b.FilePath)));
        }

        [Fact]
        public void DeviceServiceMapsAKnownReaderDiskToItsDevice()
        {
            var service = new DeviceService(repository);
            // A disk whose serial the repository recognises as a reader yields a device with that
            // model; the disk's Name becomes Letter, and FreeSpace is copied.
            var disk = new UsbDisk { Name = "E:", Serial = "B00E1234567", Model = "Kindle Internal Storage", Size = 2000, FreeSpace = 500 };

            var device = service.CreateOrFindDevice(disk);

            Assert.Equal("Kindle 4", device.EReader.Name);
            Assert.Equal(("E:", 500UL), (device.Letter, device.FreeSpace));
            // A second call with the same disk returns the same Device, and a serial that matches
            // no reader gives null.
            Assert.Same(device, service.CreateOrFindDevice(disk));
            Assert.Null(service.CreateOrFindDevice(new UsbDisk { Name = "F:", Serial = "0123ABC" }));
            repository.Save();
            // Only one device is stored after the repeated call.
            Assert.Single(Reload(out var reloadedUnit).Devices);
            reloadedUnit.Shutdown();
        }

        /// <summary>
        /// Kindlian's shell on the test's library, with the OPDS client and the reader made as the
        /// bootstrapper makes them.
        /// </summary>
        private ShellViewModel StartShell(out EventAggregator events, out WindowRecorder windows)
        {
            // The OPDS settings, client and catalogs are singletons, while BookReaderViewModel is
            // per request, so every opened book gets its own reader.
            var container = new SimpleContainer();
            events = new EventAggregator();
            container.Instance<IEventAggregator>(events);
            container.Singleton<IOPDSSettings, OPDSSettings>();
            container.Singleton<OPDSClientViewModel>();
            container.Singleton<CatalogsViewModel>();
            container.PerRequest<BookReaderViewModel>();
            // Pointing the static IoC at this container lets code that resolves through IoC,
            // including IoC.Get in these tests, find these registrations.
            IoC.GetInstance = container.GetInstance;
            windows = new WindowRecorder();
            return new ShellViewModel(events, windows, repository, new ScanService(repository), new DeviceService(repository), container.GetInstance<OPDSClientViewModel>());
        }

        [Fact]
        public async Task ShellAddsTheBooksItIsGivenAndOpensTheReaderForABook()
        {
            StartShell(out var events, out var windows);
            var files = new List<string> { WriteFile("In/emma.epub", 3), WriteFile("In/dune.txt", 4) };

            // AddBooks carries a list of paths, while ViewBook carries one path and opens a
            // reader.
            await events.PublishOnUIThreadAsync(new FileMessage(OPDSMessages.AddBooks, files));
            await events.PublishOnUIThreadAsync(new FileMessage(OPDSMessages.ViewBook, files[0]));
            // The reader asks for its book to be added to the library and to be opened again.
            var read = WriteFile("Read/ulysses.epub", 5);
            await events.PublishOnUIThreadAsync(new BookMessage(MeltaDex.Reader.Common.Messages.AddToLibrary, read));
            await events.PublishOnUIThreadAsync(new BookMessage(MeltaDex.Reader.Common.Messages.ViewBook, read));

            // Reload proves that all three additions were saved to the database, not just held in
            // memory.
            Assert.Equal(new[] { "dune", "emma", "ulysses" }, Reload(out var reloadedUnit).Books.Select(b => b.Title).OrderBy(t => t));
            reloadedUnit.Shutdown();
            // Only the two view messages open readers, in the order sent; AddBooks and
            // AddToLibrary open none.
            Assert.Equal(new[] { files[0], read }, windows.Shown.Cast<BookReaderViewModel>().Select(r => r.FilePath));
        }

        [Fact]
        public async Task ShellAddsADownloadedPdfWithoutAReaderAndOpensOneForADownloadedEpub()
        {
            StartShell(out var events, out var windows);
            var pdf = WriteFile("Downloads/emma.pdf", 3);
            var epub = WriteFile("Downloads/dune.epub", 4);

            // A downloaded PDF is only added to the library, while a downloaded EPUB is added and
            // also opened in a reader.
            await events.PublishOnUIThreadAsync(new FileMessage(OPDSMessages.DownloadedBook, pdf));
            await events.PublishOnUIThreadAsync(new FileMessage(OPDSMessages.DownloadedBook, epub));
            Assert.Null(IoC.Get<OPDSClientViewModel>().Error);
            // Viewing the PDF opens no reader; instead it sets the client's Error to text naming
            // the file.
            await events.PublishOnUIThreadAsync(new FileMessage(OPDSMessages.ViewBook, pdf));

            var books = Reload(out var reloadedUnit).Books.OrderBy(b => b.Title).ToList();
            Assert.Equal(new[] { "dune", "emma" }, books.Select(b => b.Title));
            // Both books are flagged IsDownloaded.
            Assert.All(books, b => Assert.True(b.IsDownloaded));
            reloadedUnit.Shutdown();
            Assert.Equal(new[] { epub }, windows.Shown.Cast<BookReaderViewModel>().Select(r => r.FilePath));
            Assert.Contains("emma.pdf", IoC.Get<OPDSClientViewModel>().Error);
        }

        [Fact]
        public async Task BookDownloadedOnANewInstallIsInTheBooksFolderAndTheLibrary()
        {
            using (var server = new OpdsServer())
            {
                // One open-access EPUB entry, whose linked file is served as four bytes.
                server.Feed("/books.xml", "<entry><id>b</id><title>Emma</title><updated>2020-01-01T00:00:00Z</updated>"
                    + "<link rel='http://opds-spec.org/acquisition/open-access' type='application/epub+zip' href='/files/emma.epub'/></entry>");
                server.Files["/files/emma.epub"] = ("application/epub+zip", new byte[] { 80, 75, 3, 4 });
                var shell = StartShell(out var events, out _);
                // The shell is activated first; after OpenCatalog, its ActiveItem is the OPDS
                // client showing this feed.
                await ((IActivate)shell).ActivateAsync(CancellationToken.None);

                await events.PublishOnUIThreadAsync(new OPDSCatalogMessage(OPDSMessages.OpenCatalog, new CatalogViewModel(new OPDSCatalog { Title = "Local", Url = server.Root + "books.xml" })));
                var client = (OPDSClientViewModel)shell.ActiveItem;
                var link = ((AcquisitionItemViewModel)((NavigationFeedViewModel)client.ActiveItem).Items.Single()).AcquisitionLinks.Single();

                // If the download returns false, client.Error is shown as the assertion message.
                Assert.True(await link.DownloadAsync(), client.Error);
                // On a fresh folder the file goes to dir/Books, named from the entry title plus
                // '.epub'.
                var path = Path.Combine(dir, "Books", "Emma.epub");
                Assert.Equal(4, new FileInfo(path).Length);
                Assert.True(Reload(out var reloadedUnit).GetBookByPath(path).IsDownloaded);
                reloadedUnit.Shutdown();
            }
        }
    }
}
