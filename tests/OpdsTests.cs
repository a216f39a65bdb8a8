/*
 * Tests for the OPDS client and catalog list, run against an in-process HTTP server. OpdsServer
 * serves Atom feeds and files from a dictionary on a free loopback port and logs each request.
 * Every test gets a fresh temp folder, server and event aggregator. The constructor points the
 * static IoC at a container holding the aggregator and settings that keep the catalog file and
 * downloads in that folder. It also subscribes a MessageRecorder to capture FileMessage and
 * ErrorMessage. The IoC collection keeps these tests apart from KindlianTests, which also replace
 * IoC.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using MeltaDex.Core;
using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.Models;
using MeltaDex.OPDS.ViewModels;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// A small OPDS server on 127.0.0.1: answers the paths it holds, 404 otherwise, and records the
    /// requests.
    /// </summary>
    internal sealed class OpdsServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        /// <summary>
        /// Maps a request path to its content type and body; tests add entries while the server is
        /// already running.
        /// </summary>
        public readonly Dictionary<string, (string Type, byte[] Body)> Files = new Dictionary<string, (string, byte[])>();
        /// <summary>
        /// Holds path plus query string so tests can check how queries were encoded; Serve adds to
        /// it under a lock.
        /// </summary>
        public readonly List<string> Requests = new List<string>();

        public OpdsServer()
        {
            // A port is picked by binding 0 and releasing it, then used in the HttpListener
            // prefix.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Root = $"http://127.0.0.1:{port}/";
            listener.Prefixes.Add(Root);
            listener.Start();
            // The serve loop runs in the background without being awaited, and it ends when
            // Dispose closes the listener.
            Task.Run(Serve);
        }

        public string Root { get; }

        /// <summary>
        /// Wraps the entries in an Atom feed with the path as its id, the given title and optional
        /// feed-level links, stored as UTF-8 under that path.
        /// </summary>
        public void Feed(string path, string entries, string title = "Feed", string links = "")
        {
            Files[path] = ("application/atom+xml", Encoding.UTF8.GetBytes(
                $"<feed xmlns='http://www.w3.org/2005/Atom'><id>{path}</id><title>{title}</title><updated>2020-01-01T00:00:00Z</updated>{links}{entries}</feed>"));
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // GetContextAsync throws once the listener is closed, and that ends the loop.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                lock (Requests) Requests.Add(context.Request.Url.PathAndQuery);
                // Matching uses AbsolutePath, so the query is ignored: '/search?q=...' is answered
                // with the '/search' feed.
                if (Files.TryGetValue(context.Request.Url.AbsolutePath, out var file))
                {
                    context.Response.ContentType = file.Type;
                    await context.Response.OutputStream.WriteAsync(file.Body, 0, file.Body.Length);
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                // Close sends the response; a 404 goes out with an empty body.
                context.Response.Close();
            }
        }

        public void Dispose() => listener.Close();
    }

    /// <summary>
    /// Settings handed to the container in the test constructor.
    /// </summary>
    internal sealed class OpdsSettings : IOPDSSettings
    {
        public string OPDSPath { get; set; }
        public string DownloadPath { get; set; }
    }

    internal sealed class MessageRecorder : IHandle<FileMessage>, IHandle<ErrorMessage>
    {
        public readonly List<FileMessage> Files = new List<FileMessage>();
        public readonly List<ErrorMessage> Errors = new List<ErrorMessage>();

        public Task HandleAsync(FileMessage message, CancellationToken cancellationToken)
        {
            Files.Add(message);
            return Task.CompletedTask;
        }

        public Task HandleAsync(ErrorMessage message, CancellationToken cancellationToken)
        {
            Errors.Add(message);
            return Task.CompletedTask;
        }
    }

    [Collection("IoC")]
    public class OpdsTests : IDisposable
    {
        /// <summary>
        /// Format slots: {0} is the id, {1} the title, and {2} extra link markup inside the entry.
        /// </summary>
        private const string Entry = "<entry><id>{0}</id><title>{1}</title><updated>2020-01-01T00:00:00Z</updated>{2}</entry>";
        private readonly string dir = Directory.CreateTempSubdirectory("opds").FullName;
        private readonly OpdsServer server = new OpdsServer();
        private readonly IEventAggregator events = new EventAggregator();
        private readonly MessageRecorder recorder = new MessageRecorder();

        public OpdsTests()
        {
            var container = new SimpleContainer();
            // events is typed as IEventAggregator, so it is registered under that interface.
            container.Instance(events);
            container.Instance<IOPDSSettings>(new OpdsSettings { OPDSPath = Path.Combine(dir, "opds.xml"), DownloadPath = dir });
            IoC.GetInstance = container.GetInstance;
            IoC.GetAllInstances = type => container.GetAllInstances(type, null);
            IoC.BuildUp = container.BuildUp;
            events.Subscribe(recorder);

            // The root feed has one navigation entry pointing to books.xml, plus a search link
            // template with {searchTerms} and an optional {startPage?}.
            server.Feed("/root.xml", string.Format(Entry, "e1", "New books",
                "<link rel='subsection' type='application/atom+xml;profile=opds-catalog;kind=acquisition' href='books.xml'/>"),
                "Root", "<link rel='search' type='application/atom+xml' href='/search?q={searchTerms}&amp;page={startPage?}'/>");
            // books.xml holds an open-access entry whose file is served and an acquisition entry
            // whose file is absent, so its download gets a 404.
            server.Feed("/books.xml",
                string.Format(Entry, "b1", "First: Book", "<link rel='http://opds-spec.org/acquisition/open-access' type='application/epub+zip' href='/files/first.epub'/>")
                + string.Format(Entry, "b2", "Lost Book", "<link rel='http://opds-spec.org/acquisition' type='application/epub+zip' href='/files/lost.epub'/>"),
                "Books");
            server.Feed("/search", string.Empty, "Results");
            server.Files["/files/first.epub"] = ("application/epub+zip", new byte[] { 80, 75, 3, 4, 1, 2, 3 });
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(dir, true);
        }

        private static async Task<CatalogsViewModel> LoadCatalogs()
        {
            var catalogs = new CatalogsViewModel();
            await ((IActivate)catalogs).ActivateAsync(CancellationToken.None);
            return catalogs;
        }

        [Fact]
        public async Task CatalogsKeepEachAddEditAndRemoveAcrossAReload()
        {
            var catalogs = await LoadCatalogs();
            var added = new CatalogViewModel(new OPDSCatalog()) { Title = "Local", Url = server.Root + "root.xml", UserName = "ann", Password = "pw" };
            Assert.True(catalogs.AddCatalog(added));
            // A catalog whose URL differs only in letter case is refused, so URL comparison
            // ignores case.
            Assert.False(catalogs.AddCatalog(new CatalogViewModel(new OPDSCatalog { Url = (server.Root + "root.xml").ToUpperInvariant() })));

            // A fresh load from the file shows that title, user name and password were saved.
            catalogs = await LoadCatalogs();
            var loaded = Assert.Single(catalogs.Catalogs);
            Assert.Equal(("Local", "ann", "pw"), (loaded.Title, loaded.UserName, loaded.Password));

            loaded.Title = "Renamed";
            loaded.DialogResult = true;
            // With DialogResult true, the edit is saved. With false, the title given as the old
            // value, 'Renamed', is restored.
            catalogs.FinishEdit(loaded, "Local", loaded.Url);
            loaded.Title = "Cancelled";
            loaded.DialogResult = false;
            catalogs.FinishEdit(loaded, "Renamed", loaded.Url);
            Assert.Equal("Renamed", loaded.Title);

            catalogs = await LoadCatalogs();
            Assert.Equal("Renamed", Assert.Single(catalogs.Catalogs).Title);

            // Removal is saved at once, so a fresh load finds no catalogs.
            catalogs.RemoveCatalog(catalogs.Catalogs[0]);
            Assert.Empty((await LoadCatalogs()).Catalogs);
        }

        [Fact]
        public async Task UnreadableCatalogFileIsReportedAndNotSavedOver()
        {
            // The catalog file is cut off mid-element, so it cannot be parsed.
            var text = "<opdscatalog xmlns='opds:shared'><Catalogs><OPDSCatalog><Title>Local";
            File.WriteAllText(Path.Combine(dir, "opds.xml"), text);

            var catalogs = await LoadCatalogs();
            Assert.Empty(catalogs.Catalogs);
            // The load failure is published as a single ErrorMessage tagged Messages.ViewReader.
            Assert.Equal(Messages.ViewReader, Assert.Single(recorder.Errors).Messages);

            catalogs.AddCatalog(new CatalogViewModel(new OPDSCatalog { Title = "New", Url = server.Root + "root.xml" }));
            // Adding a catalog after a failed load leaves the unreadable file unchanged, character
            // for character.
            Assert.Equal(text, File.ReadAllText(Path.Combine(dir, "opds.xml")));
        }

        [Fact]
        public async Task ClientOpensACatalogAndFollowsAnEntryToItsBooks()
        {
            var client = new OPDSClientViewModel(await LoadCatalogs());
            await ((IActivate)client).ActivateAsync(CancellationToken.None);
            var catalog = new CatalogViewModel(new OPDSCatalog { Title = "Local", Url = server.Root + "root.xml" });

            // The client handles each OPDSCatalogMessage by changing ActiveItem; awaiting the
            // publish lets the assertions see the new page.
            await events.PublishOnUIThreadAsync(new OPDSCatalogMessage(OPDSMessages.OpenCatalog, catalog));
            var root = Assert.IsType<NavigationFeedViewModel>(client.ActiveItem);
            Assert.Equal("Root", root.DisplayName);
            var entry = Assert.IsType<NavigationItemViewModel>(Assert.Single(root.Items));

            await events.PublishOnUIThreadAsync(new OPDSCatalogMessage(OPDSMessages.Navigate, entry));
            var books = Assert.IsType<AcquisitionFeedViewModel>(client.ActiveItem);
            var first = Assert.IsType<AcquisitionItemViewModel>(books.Items[0]);
            // An open-access link is wrapped as an OpenAccessLinkViewModel.
            Assert.IsType<OpenAccessLinkViewModel>(Assert.Single(first.AcquisitionLinks));

            await events.PublishOnUIThreadAsync(new OPDSCatalogMessage(OPDSMessages.Navigate, first));
            Assert.Same(first, Assert.IsType<AcquisitionViewModel>(client.ActiveItem).ItemViewModel);

            // Back pops one page per call: details, then books, then root, then the catalog list,
            // where CanBack becomes false.
            client.Back();
            client.Back();
            Assert.Same(root, client.ActiveItem);
            client.Back();
            Assert.Same(client.Catalogs, client.ActiveItem);
            Assert.False(client.CanBack);
        }

        [Fact]
        public async Task DetailsPageOpensItsRelatedLinkInTheClient()
        {
            // The entry has an acquisition link and a related link to books.xml, a relative href
            // resolved against the feed URL.
            server.Feed("/one.xml", string.Format(Entry, "b3", "Third", "<link rel='http://opds-spec.org/acquisition' type='application/epub+zip' href='/files/first.epub'/>"
                + "<link rel='related' type='application/atom+xml' href='books.xml'/>"));
            var client = new OPDSClientViewModel(await LoadCatalogs());
            await client.Navigate(server.Root + "one.xml");
            // one.xml opens as a NavigationFeedViewModel even though its item is an
            // AcquisitionItemViewModel.
            await events.PublishOnUIThreadAsync(new OPDSCatalogMessage(OPDSMessages.Navigate, (AcquisitionItemViewModel)((NavigationFeedViewModel)client.ActiveItem).Items[0]));
            var details = Assert.IsType<AcquisitionViewModel>(client.ActiveItem);

            // OpenRelatedLink is not awaited, so the test polls IsBusy every 20 ms for up to 30
            // seconds.
            details.OpenRelatedLink.Execute(Assert.Single(details.RelatedLinks));
            await Task.Run(async () => { while (client.IsBusy) await Task.Delay(20); }).WaitAsync(TimeSpan.FromSeconds(30));

            Assert.Equal("Books", Assert.IsType<AcquisitionFeedViewModel>(client.ActiveItem).DisplayName);
        }

        [Fact]
        public async Task SearchFillsTheSearchTermsOfThePage()
        {
            var client = new OPDSClientViewModel(await LoadCatalogs());
            await client.Navigate(server.Root + "root.xml");

            // The term is trimmed and percent-encoded into {searchTerms}, and the optional
            // {startPage?} is left empty.
            await events.PublishOnUIThreadAsync(new OPDSCatalogMessage(OPDSMessages.Search, " two words "));

            Assert.Contains("/search?q=two%20words&page=", server.Requests);
            Assert.Equal("Results", Assert.IsType<NavigationFeedViewModel>(client.ActiveItem).DisplayName);
        }

        [Fact]
        public async Task MalformedFeedIsRepairedAndParsed()
        {
            // A malformed feed: updated uses an RFC 822 style date, and the content holds
            // unescaped HTML.
            server.Files["/bad.xml"] = ("application/atom+xml", Encoding.UTF8.GetBytes(
                "<feed xmlns='http://www.w3.org/2005/Atom'><id>bad</id><title>Bad</title><updated>2020-01-01T00:00:00Z</updated>"
                + "<entry><id>x</id><title>X</title><updated>Mon, 03 Jun 2013 10:00:00 +0200</updated>"
                + "<content type='html'><p>Hello <b>world</b></p></content></entry></feed>"));

            var feed = await RetrieveFeedHelper.RetrieveFeedAsync(server.Root + "bad.xml", null, CancellationToken.None);

            var item = Assert.Single(feed.Items);
            // 10:00 at +0200 becomes 08:00 UTC.
            Assert.Equal(new DateTimeOffset(2013, 6, 3, 8, 0, 0, TimeSpan.Zero), item.LastUpdatedTime);
            var entry = (NavigationItemViewModel)ViewModelFactory.CreateItemViewModel(item, new Uri(server.Root), null);
            // The start and end of the HTML are checked separately, so the assertions accept
            // anything between '<p' and the closing text.
            Assert.StartsWith("<p", entry.HtmlContent);
            Assert.EndsWith(">Hello <b>world</b></p>", entry.HtmlContent);
            // Repairing the feed publishes no error.
            Assert.Empty(recorder.Errors);
        }

        [Fact]
        public async Task BookIsDownloadedAndAnnouncedAndAFailedOneIsReported()
        {
            var client = new OPDSClientViewModel(await LoadCatalogs());
            await client.Navigate(server.Root + "books.xml");
            var links = ((NavigationFeedViewModel)client.ActiveItem).Items
                .Cast<AcquisitionItemViewModel>().Select(i => i.AcquisitionLinks.Single()).ToList();

            // The title 'First: Book' gives the file name 'First_ Book.epub', with the colon
            // replaced by an underscore.
            Assert.True(await links[0].DownloadAsync());
            var path = Path.Combine(dir, "First_ Book.epub");
            Assert.Equal(new byte[] { 80, 75, 3, 4, 1, 2, 3 }, File.ReadAllBytes(path));
            var message = Assert.Single(recorder.Files);
            Assert.Equal((OPDSMessages.DownloadedBook, path), (message.Messages, message.FilePath));

            // The second link's file returns a 404, so DownloadAsync returns false, no FileMessage
            // is added, and one ErrorMessage is published.
            Assert.False(await links[1].DownloadAsync());
            Assert.False(links[1].IsDownloaded);
            Assert.Single(recorder.Files);
            Assert.Equal(Messages.ViewReader, Assert.Single(recorder.Errors).Messages);
        }
    }
}
