/*
 * Integration tests for the web book search, run against a local ProductServer instead of the real
 * service. ProductServerFixture starts one server on a free loopback port, using the
 * ProductCatalogue folder beside the test binaries, and xUnit shares that server across every test
 * of a class. WebSearchPluginTests call the plugin and Search.ItemLookUp directly against the
 * server's ServiceAddress. GalrilorWebSearchTests build a GalrilorTestHost whose settings point at
 * the same server and register a TestWebView for every web dialog. Each dialog is scripted through
 * a dictionary keyed by view-model type, so one shell command runs the whole search, edit, merge
 * and transfer path with no window.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Data.Entity;
using System.Net;
using System.Net.Sockets;
using AmazonHelper;
using ProductAdvertisingServer;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The replacement product service on a free port of 127.0.0.1, shared by the tests of a class.
    /// </summary>
    public sealed class ProductServerFixture : IDisposable
    {
        /// <summary>
        /// Starting the server here means it is already listening when the first test reads Server;
        /// xUnit builds this fixture once per test class and disposes it after the last test.
        /// </summary>
        public ProductServerFixture()
        {
            // The catalogue path is resolved against AppContext.BaseDirectory, so the
            // ProductCatalogue folder must be copied to the test output directory.
            Server = new ProductServer(Path.Combine(AppContext.BaseDirectory, "ProductCatalogue"), FreePort());
            Server.Start();
        }

        public ProductServer Server { get; }

        /// <summary>
        /// Binding port 0 lets the OS pick an unused port. The listener is stopped at once so the
        /// server can bind that number itself.
        /// </summary>
        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // LocalEndpoint holds the chosen port only after Start has run.
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }

    /// <summary>
    /// Runs the search plugin and the lookup helper against the shared fixture server, with no host
    /// or database around them.
    /// </summary>
    public class WebSearchPluginTests : IClassFixture<ProductServerFixture>
    {
        private readonly ProductServer server;

        public WebSearchPluginTests(ProductServerFixture fixture)
        {
            server = fixture.Server;
        }

        [Fact]
        public void TitleSearchReturnsTheMatchingBooksWithAuthorsIsbnAndCover()
        {
            // IsGetSubjects and IsGetTags must both be set, or the Genres and Tags assertions
            // below have nothing to check.
            var plugin = new AmazonPlugin(server.ServiceAddress) { IsGetSubjects = true, IsGetTags = true };

            plugin.Searching("lantern");

            // 'lantern' matches two catalogue books; the rest of the test checks the one with
            // ISBN-13 9780306406157.
            Assert.Equal(2, plugin.TotalBaseBookInfos);
            var book = plugin.Results.Single(b => b.ISBN13 == "9780306406157");
            Assert.Equal("The Voyage of the Lantern", book.Title);
            Assert.Equal("0306406152", book.ISBN10);
            Assert.Equal("Mara Ellison, Tomas Reyes", book.AllAuthors);
            // Cover URLs are built on server.Address, so the expected value follows whichever port
            // FreePort picked.
            Assert.Equal(server.Address + "images/blank.png", book.LargeImage);
            Assert.Equal(server.Address + "images/blank.png", book.BackImage);
            Assert.NotNull(book.ThumbBytes);
            // The expected rating text uses a comma as its decimal separator.
            Assert.Equal("4,5", book.Rating);
            // RatingUI is written and read back to check that the setter keeps the value: 3.5 goes
            // in and 3.5 comes out.
            book.RatingUI = 3.5;
            Assert.Equal(3.5, book.RatingUI);
            // The single genre string joins the browse path from Books down to Adventure with '||'
            // separators.
            Assert.Equal("Books||Subjects||Literature & Fiction||Adventure", book.Genres.Single());
            Assert.Equal(new[] { "sea", "voyage" }, book.Tags);
            Assert.Null(book.Exception);
        }

        [Fact]
        public void IsbnLookupReturnsOneBook()
        {
            // The key and secret arguments are passed as given; the local server answers with
            // exactly one item for this ISBN-13.
            var items = Search.ItemLookUp("key", "secret", "9781861972712", server.ServiceAddress);

            Assert.Equal("Lantern Keepers", items.Single().ItemAttributes.Title);
        }

        [Fact]
        public void HyphenatedIsbnIsSearchedAsItsDigits()
        {
            // With advanced search off, the text is sent as a plain query. The hyphens are
            // stripped, so the search matches '080442957X', the book's ISBN-10.
            var plugin = new AmazonPlugin(server.ServiceAddress) { IsAdvancedSearch = false };

            plugin.Searching("0-8044-2957-X");

            Assert.Equal("A Field Guide to Quiet Machines", plugin.Results.Single().Title);
        }

        [Fact]
        public void BookWithoutBrowseNodesIsKeptWhenSubjectsAreAsked()
        {
            // Only subjects are requested. One of the two 'northgate' books has no browse nodes,
            // and it must still be returned with an empty Genres list rather than dropped.
            var plugin = new AmazonPlugin(server.ServiceAddress) { IsGetSubjects = true };

            plugin.Searching("northgate");

            Assert.Equal(2, plugin.Results.Count);
            Assert.Empty(plugin.Results.Single(b => b.Title == "Programming the Small Server").Genres);
        }

        [Fact]
        public void SearchWithoutMatchLeavesNoResults()
        {
            // A search that finds results runs first, so the next one proves that Results and
            // TotalPages are reset rather than left over.
            var plugin = new AmazonPlugin(server.ServiceAddress);
            plugin.Searching("lantern");

            plugin.Searching("nothing like this");

            Assert.Empty(plugin.Results);
            // TotalPages is 0, not 1, when nothing matches.
            Assert.Equal(0, plugin.TotalPages);
        }
    }
}

namespace Enterprise.Tests
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using SoltaRia.GALRILOR.Applications.Controllers;
    using SoltaRia.GALRILOR.Applications.Services;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Domain;
    using SoltaRia.GALRILOR.Presentation.Services;

    /// <summary>
    /// The web dialogs: showing one runs what the test's user does with its view model.
    /// </summary>
    internal class TestWebView : IWebSearchView, IWebBookView, IMergeWebBookView, ITransferOptionsView, IWebUpdateView
    {
        /// <summary>
        /// ShowDialog hands the view's DataContext to this callback, so the test's script runs
        /// synchronously inside ShowDialog, much like a modal dialog.
        /// </summary>
        public Action<object> OnShow { get; set; }

        public object DataContext { get; set; }

        /// <summary>
        /// Focus, selection and Close do nothing, because no window exists.
        /// </summary>
        public void FocusFirstControl()
        {
        }

        public void SelectFirstItem()
        {
        }

        /// <summary>
        /// Returns only after OnShow returns; when OnShow is null, the dialog does nothing.
        /// </summary>
        public void ShowDialog(object owner)
        {
            OnShow?.Invoke(DataContext);
        }

        public void Close()
        {
        }
    }

    /// <summary>
    /// The Sqlite trait marks tests that need the database. The class also takes an image server
    /// fixture for cover searches.
    /// </summary>
    [Trait("Category", "Sqlite")]
    public class GalrilorWebSearchTests : IClassFixture<ProductServerFixture>, IClassFixture<ImageServerFixture>
    {
        private readonly ProductServer products;
        private readonly ImageSearchServer.ImageServer images;

        public GalrilorWebSearchTests(ProductServerFixture productFixture, ImageServerFixture imageFixture)
        {
            products = productFixture.Server;
            images = imageFixture.Server;
        }

        /// <summary>
        /// Builds a host wired to both fixture servers: web search settings point at the product
        /// server, and an ImageSearchService points at the image server. Each dialog's OnShow runs
        /// the first dictionary entry whose key type the view model is an instance of; if no entry
        /// matches, First throws InvalidOperationException. The dictionary is read only when a
        /// dialog is shown, so tests may add or replace entries after Host returns.
        /// WebSearchController.Run is called only after all five views are composed.
        /// </summary>
        private GalrilorTestHost Host(Dictionary<Type, Action<object>> dialogs)
        {
            var host = new GalrilorTestHost();
            host.Settings.WebSearchService = products.ServiceAddress;
            host.Container.ComposeExportedValue<IImageSearchService>(new ImageSearchService(images.SearchAddress));
            // view is a factory, so each of the five registrations below gets its own TestWebView,
            // all sharing the same dialogs lookup.
            Func<TestWebView> view = () => new TestWebView { OnShow = vm => dialogs.First(d => d.Key.IsInstanceOfType(vm)).Value(vm) };
            host.Container.ComposeExportedValue<IWebSearchView>(view());
            host.Container.ComposeExportedValue<IWebBookView>(view());
            host.Container.ComposeExportedValue<IMergeWebBookView>(view());
            host.Container.ComposeExportedValue<ITransferOptionsView>(view());
            host.Container.ComposeExportedValue<IWebUpdateView>(view());
            host.Get<WebSearchController>().Run();
            return host;
        }

        [Fact]
        public void WebSearchFromToolsAddsTheChosenResultAsANewBook()
        {
            // The search script searches, picks the matching result and takes it, which opens the
            // edit dialog. The edit script then shortens the title and unchecks Publisher before
            // OK.
            var dialogs = new Dictionary<Type, Action<object>>
            {
                [typeof(WebSearchViewModel)] = vm =>
                {
                    var search = (WebSearchViewModel)vm;
                    search.SearchText = "quiet machines";
                    search.SearchAsync().GetAwaiter().GetResult();
                    search.SelectedResult = search.Results.Single(r => r.Title == "A Field Guide to Quiet Machines");
                    search.TakeCommand.Execute(null);
                },
                [typeof(EidtWebBookViewModel)] = vm =>
                {
                    var edit = (EidtWebBookViewModel)vm;
                    edit.WebBook.Title = "Quiet Machines";
                    // Unchecking the Publisher field is why book.Publisher is asserted null below.
                    edit.Fields["Publisher"] = false;
                    edit.OkCommand.Execute(null);
                },
            };
            using (var host = Host(dialogs))
            {
                // The whole flow runs synchronously inside this call: the command shows the search
                // dialog, and its script leads on to the edit dialog.
                host.Get<ShellService>().Commands["SearchWeb"].Execute(null);

                // Single also proves that exactly one book was stored; Include loads Authors for
                // the last-name assertion.
                var book = host.Entities.Books.Include("Authors").Single();
                Assert.Equal("Quiet Machines", book.Title);
                Assert.Equal("080442957X", book.ISBN10);
                Assert.Equal(188, book.Pages);
                Assert.Equal("Marrow", book.Authors.Single().LastName);
                Assert.Null(book.Publisher);
                // The front cover is saved in the host folder's Covers directory as the BookId
                // followed by '-front.png'.
                Assert.True(File.Exists(Path.Combine(host.Folder, "Covers", book.BookId + "-front.png")));
            }
        }

        [Fact]
        public void TransferOptionsCopyOnlyTheCheckedFieldsIntoTheBook()
        {
            // The merge script opens the transfer options before merging, so the unchecked options
            // apply to this merge.
            var dialogs = new Dictionary<Type, Action<object>>
            {
                [typeof(MergeWebBookViewModel)] = vm =>
                {
                    var merge = (MergeWebBookViewModel)vm;
                    merge.OptionsCommand.Execute(null);
                    merge.MergeCommand.Execute(null);
                },
                [typeof(TransferOptionsViewModel)] = vm =>
                {
                    var options = (TransferOptionsViewModel)vm;
                    // Transfer_ratetitle, Transfer_Authors, Transfer_Size and both cover options
                    // are turned off. The assertions show those fields keep their local values,
                    // while pages, edition, publisher and description are copied in.
                    options.Transfer_ratetitle = false;
                    options.Transfer_Authors = false;
                    options.Transfer_Size = false;
                    options.Transfer_Cover_Front = options.Transfer_Cover_Back = false;
                    options.OkCommand.Execute(null);
                },
            };
            using (var host = Host(dialogs))
            {
                var book = new Book { Title = "My copy", ISBN13 = "9780306406157" };
                // The Book passed in is not stored first, and it is the object that gets changed.
                // The web values asserted below are those of the catalogue book with the same
                // ISBN13.
                host.Get<ShellService>().Commands["GetBookFromWeb"].Execute(book);

                Assert.Equal("My copy", book.Title);
                Assert.Empty(book.Authors);
                // Height and FrontCover stay null because the size and front cover options were
                // off.
                Assert.Null(book.Height);
                Assert.Null(book.FrontCover);
                Assert.Equal(352, book.Pages);
                Assert.Equal((short)2, book.Edition);
                Assert.Equal("Harbour Press", book.Publisher.Name);
                Assert.Equal("Two cartographers sail north to chart a coast that moves.", book.Description);
            }
        }

        /// <summary>
        /// Options saved through EditOptions become the starting values of the next
        /// TransferOptionsViewModel the controller shows.
        /// </summary>
        [Fact]
        public void TransferOptionsChosenOnceAreWhereTheNextDialogsStart()
        {
            var dialogs = new Dictionary<Type, Action<object>>();
            using (var host = Host(dialogs))
            {
                var controller = host.Get<WebSearchController>();
                var fronts = Path.Combine(host.Folder, "Fronts");
                // The first script turns off two options, sets a custom front cover folder and
                // confirms.
                dialogs[typeof(TransferOptionsViewModel)] = vm =>
                {
                    var options = (TransferOptionsViewModel)vm;
                    options.Transfer_ratetitle = options.Transfer_Series = false;
                    options.FrontCoverFolders = fronts;
                    options.OkCommand.Execute(null);
                };
                // EditOptions is called with no book and a new FieldChoice, so only the stored
                // options change.
                controller.EditOptions(null, new FieldChoice());

                TransferOptionsViewModel next = null;
                // The second options dialog only records its view model and never confirms, so the
                // merge below runs with the options saved earlier.
                dialogs[typeof(TransferOptionsViewModel)] = vm => next = (TransferOptionsViewModel)vm;
                dialogs[typeof(MergeWebBookViewModel)] = vm =>
                {
                    var merge = (MergeWebBookViewModel)vm;
                    merge.OptionsCommand.Execute(null);
                    merge.MergeCommand.Execute(null);
                };
                var book = new Book { Title = "My copy", ISBN13 = "9780306406157" };
                controller.GetBookFromWeb(book);

                // next holds the values the dialog opened with: the two unchecked options stay
                // off, untouched ones such as Transfer_Authors stay on, and the folder is kept.
                Assert.False(next.Transfer_ratetitle || next.Transfer_Series);
                Assert.True(next.Transfer_Authors);
                Assert.Equal(fronts, next.FrontCoverFolders);
                Assert.Equal("My copy", book.Title);
                // The front cover is written to the chosen folder rather than the host's Covers
                // folder.
                Assert.True(File.Exists(Path.Combine(fronts, book.BookId + "-front.png")));
            }
        }

        [Fact]
        public void SplitTitleFillsTitleAndSubTitle()
        {
            // The edit dialog is confirmed without changes.
            var dialogs = new Dictionary<Type, Action<object>> { [typeof(EidtWebBookViewModel)] = vm => ((EidtWebBookViewModel)vm).OkCommand.Execute(null) };
            using (var host = Host(dialogs))
            {
                var book = new Book();

                // Text after the colon becomes the subtitle: 'Quiet Machines: A Field Guide' gives
                // 'Quiet Machines' and 'A Field Guide', with the space after the colon dropped.
                host.Get<WebSearchController>().TakeWebBook(book, new WebBook { Title = "Quiet Machines: A Field Guide" });

                Assert.Equal("Quiet Machines", book.Title);
                Assert.Equal("A Field Guide", book.SubTitle);
            }
        }

        [Fact]
        public void BookNotFoundOnTheWebIsReported()
        {
            using (var host = Host(new Dictionary<Type, Action<object>>()))
            {
                host.Get<ShellService>().Commands["GetBookFromWeb"].Execute(new Book { Title = "Unheard of" });

                // A book with no ISBN and no catalogue match produces exactly one error, and its
                // text names the book's title.
                Assert.Contains("Unheard of", host.Questions.Errors.Single());
            }
        }

        [Fact]
        public async Task CoverSearchMakesTheFoundPictureTheBooksCover()
        {
            using (var host = Host(new Dictionary<Type, Action<object>>()))
            {
                var book = new Book { Title = "Letters from the Salt Marsh" };

                // Passing false here targets the back cover: the saved file ends in '-back.png',
                // BackCover ends with it, and DriveBackCover is set.
                await host.Get<WebSearchController>().SearchCoverAsync(book, false);

                Assert.True(File.Exists(Path.Combine(host.Folder, "Covers", book.BookId + "-back.png")));
                Assert.EndsWith(book.BookId + "-back.png", book.BackCover);
                Assert.NotNull(book.DriveBackCover);
            }
        }
    }
}
