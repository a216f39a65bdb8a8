using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Data.Entity;
using System.Threading;
using System.Threading.Tasks;
using MeltaDex.OPDS.Models;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// Only holds the view model it is given; the search test watches feedView.DataContext to see
    /// which page the controller has shown.
    /// </summary>
    internal class TestOpdsView : INavigationFeedView, IAcquisitionView
    {
        public object DataContext { get; set; }
    }

    /// <summary>
    /// Tests in the IoC collection never run in parallel with each other.
    /// </summary>
    [Collection("IoC"), Trait("Category", "Sqlite")]
    public class GalrilorOpdsTests : IDisposable
    {
        private readonly OpdsServer server = new OpdsServer();
        private readonly GalrilorTestHost host = new GalrilorTestHost();
        private readonly OPDSController controller;
        private readonly TestOpdsView feedView = new TestOpdsView();

        public GalrilorOpdsTests()
        {
            host.Container.ComposeExportedValue<INavigationFeedView>(feedView);
            host.Container.ComposeExportedValue<IAcquisitionView>(new TestOpdsView());
            controller = host.Get<OPDSController>();
            controller.OPDSPath = Path.Combine(host.Folder, "opds.xml");
            controller.Initialize();
            // The root feed has one navigation entry pointing to books.xml and a search link whose
            // template has searchTerms and startPage placeholders.
            server.Feed("/root.xml", "<entry><id>n</id><title>New books</title><updated>2020-01-01T00:00:00Z</updated>"
                + "<link rel='subsection' type='application/atom+xml;profile=opds-catalog;kind=acquisition' href='books.xml'/></entry>", "Root",
                "<link rel='search' type='application/atom+xml' href='/search?q={searchTerms}&amp;page={startPage?}'/>");
            server.Feed("/search", string.Empty, "Results");
            server.Feed("/books.xml", "<entry><id>b</id><title>Salt Marsh Letters</title><updated>2020-01-01T00:00:00Z</updated>"
                + "<author><name>Tomas Reyes</name></author><category term='letters' label='Letters'/><summary>A year on the coast.</summary>"
                + "<link rel='http://opds-spec.org/acquisition/open-access' type='application/epub+zip' href='/files/marsh.epub'/></entry>", "Books");
            // Seven bytes are served, so the downloaded file's stored Size must be exactly 7.
            server.Files["/files/marsh.epub"] = ("application/epub+zip", new byte[] { 80, 75, 3, 4, 1, 2, 3 });
        }

        public void Dispose()
        {
            host.Dispose();
            server.Dispose();
        }

        [Fact]
        public async Task CatalogFeedIsListedAndADownloadedBookIsAddedToTheLibrary()
        {
            var root = await controller.OpenCatalogAsync(new OPDSCatalog { Title = "Test", Url = server.Root + "root.xml" });
            Assert.Equal("New books", root.Page.Items.Single().Title);

            var books = (NavigationFeedViewModel)await controller.OpenAsync(root.Page.Items.Single());
            var acquisition = (AcquisitionViewModel)await controller.OpenAsync(books.Page.Items.Single());
            // The download adds a book built from the entry. The author name is split so that
            // "Reyes" becomes the last name, the category term becomes the genre, and the file is
            // saved under Books with the title as its name.
            await controller.DownloadAsync(acquisition.Item, acquisition.Item.AcquisitionLinks.Single());

            var book = host.Entities.Books.Include(b => b.Authors).Include(b => b.BookFiles).Include(b => b.Genres).Single();
            Assert.Equal("Salt Marsh Letters", book.Title);
            Assert.Equal("Reyes", book.Authors.Single().LastName);
            Assert.Equal("letters", book.Genres.Single().Name);
            Assert.Equal(7, book.BookFiles.Single().Size);
            Assert.True(File.Exists(Path.Combine(host.Folder, "Books", "Salt Marsh Letters.epub")));
        }

        [Fact]
        public async Task FeedThatCannotBeReadIsReported()
        {
            // A feed that cannot be read gives null and reports exactly one error, rather than
            // throwing.
            Assert.Null(await controller.NavigateAsync(server.Root + "missing.xml"));

            Assert.Single(host.Questions.Errors);
        }

        [Fact]
        public async Task AddressThatIsNoAddressIsToldAndNothingIsOpened()
        {
            Assert.Null(await controller.OpenCatalogAsync(new OPDSCatalog { Title = "Test", Url = "not a url" }));

            Assert.Contains("not a url", host.Questions.Errors.Single());
        }

        [Fact]
        public async Task EmptySearchCannotRunAndATypedOneReadsTheSearchPage()
        {
            var root = await controller.OpenCatalogAsync(new OPDSCatalog { Title = "Test", Url = server.Root + "root.xml" });
            // With no search text the command cannot run.
            Assert.False(root.SearchCommand.CanExecute(null));

            root.SearchText = "salt marsh";
            root.SearchCommand.Execute(null);

            // The search runs on after Execute: the test waits for the results page it shows.
            Assert.True(SpinWait.SpinUntil(() => (feedView.DataContext as NavigationFeedViewModel)?.Page?.DisplayName == "Results", 5000));
            // The typed space is escaped as %20 and the optional startPage placeholder is left
            // empty. The request list is locked because the server adds to it while the test reads
            // it.
            lock (server.Requests) Assert.Contains("/search?q=salt%20marsh&page=", server.Requests);
        }

        [Fact]
        public void CatalogsAreSavedAndReadBack()
        {
            // Saving writes to OPDSPath, and loading reads that same file back.
            controller.SaveCatalogs(new[] { new OPDSCatalog { Title = "Test", Url = server.Root + "root.xml" } });

            Assert.Equal(server.Root + "root.xml", controller.LoadCatalogs().Single().Url);
        }
    }
}
