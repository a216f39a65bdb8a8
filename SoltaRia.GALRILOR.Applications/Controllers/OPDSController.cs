/*
 * Wires the OPDS client's dialogs into the application. A shell command opens the client modally
 * with the catalogs read from an XML file, and the callbacks set on each view model lead back here
 * to open a catalog, page through its feeds, show a book and download it. Initialize must run
 * before the client's code asks Caliburn's IoC for anything, because it installs the resolver and
 * subscribes to the private event aggregator whose error messages are shown to the user. The
 * client field is set only while the dialog is open, and catalog holds the catalog opened last,
 * which every later feed request is sent with.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AmazonHelper;
using Caliburn.Micro;
using MeltaDex.Core;
using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.Models;
using MeltaDex.OPDS.ViewModels;
using MeltaDex.ReaderService.Models;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Domain;
using CatalogsViewModel = SoltaRia.GALRILOR.Applications.ViewModels.CatalogsViewModel;
using CatalogViewModel = SoltaRia.GALRILOR.Applications.ViewModels.CatalogViewModel;
using NavigationFeedViewModel = SoltaRia.GALRILOR.Applications.ViewModels.NavigationFeedViewModel;
using AcquisitionViewModel = SoltaRia.GALRILOR.Applications.ViewModels.AcquisitionViewModel;
using OPDSClientViewModel = SoltaRia.GALRILOR.Applications.ViewModels.OPDSClientViewModel;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// GALRILOR's OPDS screens (miTools): the user's catalogs, their feeds read and books
    /// downloaded through the OPDS client's code, each downloaded book added to the library. The
    /// client's code finds its settings and messages through Caliburn's IoC, which this sets.
    /// </summary>
    [Export(typeof(IModuleController)), Export]
    internal class OPDSController : IModuleController, IOPDSSettings, IHandle<ErrorMessage>
    {
        private readonly IUserSettingsService settings;
        private readonly IQuestionService questionService;
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;
        private readonly ShellService shellService;
        private readonly WebBookTransfer transfer;
        private readonly ExportFactory<NavigationFeedViewModel> feedFactory;
        private readonly ExportFactory<AcquisitionViewModel> acquisitionFactory;
        /// <summary>
        /// Private to this controller and handed out through IoC as the only IEventAggregator the
        /// client's code gets, so an ErrorMessage it publishes reaches HandleAsync.
        /// </summary>
        private readonly EventAggregator events = new EventAggregator();
        /// <summary>
        /// Set only while the modal dialog in ShowClient is open and null otherwise, which makes
        /// Show ignore pages built after the client closed and leaves the edit dialog with no
        /// owner.
        /// </summary>
        private OPDSClientViewModel client;
        /// <summary>
        /// The catalog opened last; NavigateAsync sends it with every feed request, so pages and
        /// searches reached from a catalog are fetched with that same catalog.
        /// </summary>
        private OPDSCatalog catalog;

        /// <summary>
        /// AllowDefault lets composition succeed without these parts, and the field then stays
        /// null.
        /// </summary>
        [Import(AllowDefault = true)]
        private ExportFactory<OPDSClientViewModel> clientFactory;

        [Import(AllowDefault = true)]
        private ExportFactory<CatalogsViewModel> catalogsFactory;

        [Import(AllowDefault = true)]
        private ExportFactory<CatalogViewModel> catalogFactory;

        /// <summary>
        /// May stay null, in which case ShowClient opens the client with no owner window.
        /// </summary>
        [Import(AllowDefault = true)]
        private Lazy<ShellViewModel> shellViewModel;

        [ImportingConstructor]
        public OPDSController(IUserSettingsService settings, IQuestionService questionService, IEntityService entityService,
            SelectionService selectionService, ShellService shellService, WebBookTransfer transfer,
            ExportFactory<NavigationFeedViewModel> feedFactory, ExportFactory<AcquisitionViewModel> acquisitionFactory)
        {
            this.settings = settings;
            this.questionService = questionService;
            this.entityService = entityService;
            this.selectionService = selectionService;
            this.shellService = shellService;
            this.transfer = transfer;
            this.feedFactory = feedFactory;
            this.acquisitionFactory = acquisitionFactory;
        }

        /// <summary>
        /// The file of the user's catalogs.
        /// </summary>
        public string OPDSPath { get; set; } = SoltaRia.GALRILOR.Domain.Constants.OPDSCatalogs_PATH;

        /// <summary>
        /// The e-book folder of the settings, else "Books" beside the library.
        /// </summary>
        public string DownloadPath => !string.IsNullOrEmpty(settings.EbookFolder) ? settings.EbookFolder
            : Directory.CreateDirectory(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(entityService.LibraryPath)), "Books")).FullName;

        public void Initialize()
        {
            // The handler runs on the publishing thread, so errors are shown on whichever thread
            // the client's code publishes from.
            events.SubscribeOnPublishedThread(this);
            // Replaces Caliburn's global resolver as a whole: IOPDSSettings resolves to this
            // controller, IEventAggregator to the private aggregator, and every other type to
            // null, whatever key is given.
            IoC.GetInstance = (type, key) => type == typeof(IOPDSSettings) ? this : type == typeof(IEventAggregator) ? (object)events : null;
        }

        public void Run()
        {
            // Only registers the command the shell binds to; the client opens when the command
            // runs.
            shellService.Commands["OPDSCatalogs"] = new System.Waf.Applications.DelegateCommand(ShowClient);
        }

        public void Shutdown()
        {
        }

        public Task HandleAsync(ErrorMessage message, CancellationToken cancellationToken)
        {
            questionService.ShowError(message.Message);
            return Task.CompletedTask;
        }

        public void ShowClient()
        {
            // Both exports are disposed when the modal dialog returns, so each opening starts from
            // new view models and a fresh read of the catalogs file.
            using (var clientExport = clientFactory.CreateExport())
            using (var catalogsExport = catalogsFactory.CreateExport())
            {
                client = clientExport.Value;
                var catalogs = catalogsExport.Value;
                foreach (var item in LoadCatalogs())
                {
                    catalogs.Catalogs.Add(item);
                }
                // Opening goes through OpenCatalogAsync so that catalog is set before the first
                // feed is read.
                catalogs.Open = async c => await OpenCatalogAsync(c);
                // Edit gets null for a new catalog and the listed item for an existing one.
                catalogs.Edit = c => EditCatalog(catalogs, c);
                // A removal is saved at once, overwriting the file with the remaining list.
                catalogs.Remove = c => { catalogs.Catalogs.Remove(c); SaveCatalogs(catalogs.Catalogs); };
                client.CatalogsView = catalogs.View;
                // The cover option is copied into the client before it opens and read back after
                // it closes, so a change made in the dialog is kept in the settings.
                client.SaveCover = settings.IsOPDSSaveCover;
                client.ShowDialog(shellViewModel?.Value.View);
                settings.IsOPDSSaveCover = client.SaveCover;
                // Cleared so that pages from callbacks that finish after closing are not sent to a
                // closed client.
                client = null;
            }
        }

        public IList<OPDSCatalog> LoadCatalogs()
        {
            // A missing file is not an error: the client simply starts with no catalogs.
            if (!File.Exists(OPDSPath))
            {
                return new List<OPDSCatalog>();
            }
            using (var reader = new StreamReader(OPDSPath))
            {
                // A document that deserializes to something other than OPDSCatalogs, or to one
                // with no list, also yields an empty list; exceptions from the serializer are not
                // caught here.
                return (MeltaDex.OPDS.ViewModels.CatalogsViewModel.Serializer.Deserialize(reader) as OPDSCatalogs)?.Catalogs ?? new List<OPDSCatalog>();
            }
        }

        public void SaveCatalogs(IEnumerable<OPDSCatalog> catalogs)
        {
            // The folder is created first so that the first save works when it does not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(OPDSPath));
            // StreamWriter truncates the file, so the whole list is rewritten on every save.
            using (var writer = new StreamWriter(OPDSPath))
            {
                MeltaDex.OPDS.ViewModels.CatalogsViewModel.Serializer.Serialize(writer, new OPDSCatalogs(catalogs.ToList()));
            }
        }

        private void EditCatalog(CatalogsViewModel catalogs, OPDSCatalog item)
        {
            using (var export = catalogFactory.CreateExport())
            {
                var edit = export.Value;
                // The dialog edits a copy, so cancelling leaves the listed catalog unchanged; the
                // copy replaces it only on confirmation.
                edit.Catalog = item == null ? new OPDSCatalog() : new OPDSCatalog { Title = item.Title, Url = item.Url, Image = item.Image, Credential = item.Credential };
                if (edit.ShowDialog(client?.View))
                {
                    // A new catalog is not in the list, so its index is -1 and it is appended; an
                    // edited one keeps its position.
                    var index = catalogs.Catalogs.IndexOf(item);
                    if (index < 0) catalogs.Catalogs.Add(edit.Catalog); else catalogs.Catalogs[index] = edit.Catalog;
                    SaveCatalogs(catalogs.Catalogs);
                }
            }
        }

        public Task<NavigationFeedViewModel> OpenCatalogAsync(OPDSCatalog item)
        {
            // Must be set before navigating, because NavigateAsync reads this field.
            catalog = item;
            return NavigateAsync(item.Url);
        }

        /// <summary>
        /// Reads the feed at the address and shows its entries; null when it can't be read (the
        /// client's code reports why) or the address is no address (told here).
        /// </summary>
        public async Task<NavigationFeedViewModel> NavigateAsync(string url)
        {
            // Only absolute addresses are accepted; a relative or malformed one is reported and
            // nothing is fetched.
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                questionService.ShowError(string.Format(Properties.Resources.NotFeedAddress, url));
                return null;
            }
            // With CancellationToken.None, a request runs to its end even if the dialog is closed
            // in the meantime.
            var feed = await RetrieveFeedHelper.RetrieveFeedAsync(url, catalog, CancellationToken.None);
            if (feed == null)
            {
                return null;
            }
            // Entries are wrapped with their title text, or null when an entry has none; links get
            // no title.
            var items = feed.Items.Select(i => ViewModelFactory.CreateItemViewModel(i, uri, i.Title?.Text)).ToList();
            var links = feed.Links.Select(l => ViewModelFactory.CreateLinkViewModel(l, uri, null)).ToList();
            var page = feedFactory.CreateExport().Value;
            // One acquisition entry is enough to show the whole page as an acquisition feed;
            // otherwise it is a navigation feed.
            page.Page = items.OfType<AcquisitionItemViewModel>().Any()
                ? new AcquisitionFeedViewModel(feed.Title?.Text, uri, items, links)
                : new MeltaDex.OPDS.ViewModels.NavigationFeedViewModel(feed.Title?.Text, uri, items, links);
            page.Open = async item => await OpenAsync(item);
            // A search with no address does nothing.
            page.Search = async searchUrl => { if (searchUrl != null) await NavigateAsync(searchUrl); };
            // The page is shown only while the client is open, but it is returned either way.
            Show(page.View);
            return page;
        }

        /// <summary>
        /// A book entry shows the book with its download links; another entry browses its feed.
        /// </summary>
        public async Task<object> OpenAsync(INavigationItemViewModel item)
        {
            // A book opens a page with the entry and its download links, whose download callback
            // leads to DownloadAsync.
            if (item is AcquisitionItemViewModel book)
            {
                var acquisition = acquisitionFactory.CreateExport().Value;
                acquisition.Item = book;
                acquisition.Download = async (i, link) => await DownloadAsync(i, link);
                Show(acquisition.View);
                return acquisition;
            }
            // Any other kind of item, or a navigation item without a catalog link, gives null and
            // changes nothing on screen.
            var feedUri = (item as NavigationItemViewModel)?.GetCatalogLink();
            return feedUri == null ? null : await NavigateAsync(feedUri.ToString());
        }

        private void Show(object view)
        {
            if (client != null)
            {
                // Replacing FeedView shows one page at a time, so the previous page leaves the
                // screen.
                client.FeedView = view;
            }
        }

        /// <summary>
        /// Downloads the book by the link into the download folder and adds it to the library
        /// with its file, title, authors, categories, summary and, when asked, its cover.
        /// </summary>
        public async Task<Book> DownloadAsync(AcquisitionItemViewModel item, AcquisitionLinkViewModel link)
        {
            // When the link's download reports false, null is returned and the library is not
            // touched.
            if (!await link.DownloadAsync())
            {
                return null;
            }
            var web = new WebBook { Title = item.Title, Description = item.HtmlContent, Language = item.Language };
            // Missing author or category lists are treated as empty.
            web.BaseAuthors.AddRange((item.AuthorsList ?? Enumerable.Empty<string>()).Select(a => new BaseAuthor(a)));
            web.Genres.AddRange(item.CategoriesList ?? Enumerable.Empty<string>());
            // Transfer copies only these fields; the cover joins them only when covers are to be
            // saved and the entry has one.
            var fields = new HashSet<WebField> { WebField.Title, WebField.Description, WebField.Language, WebField.Authors, WebField.Genres };
            if (settings.IsOPDSSaveCover && item.CoverUri != null)
            {
                web.LargeImage = item.CoverUri.AbsoluteUri;
                fields.Add(WebField.FrontCover);
            }
            // The book gets its full record and the local time as its add date before Transfer
            // fills in the web values.
            var book = new Book { BookFull = new BookFull(), DateAdd = DateTime.Now };
            transfer.Transfer(web, book, fields);
            // The drive comes from the download location, and SetPath is given the same location.
            var file = new BookFile { Drive = transfer.DriveOf(link.BookLocation), Size = link.Size };
            file.SetPath(link.BookLocation);
            book.BookFiles.Add(file);
            // The book is saved at once, and then the selection is reloaded so that it reflects
            // the new book.
            entityService.Entities.Books.Add(book);
            entityService.Entities.SaveChanges();
            selectionService.Reload();
            return book;
        }
    }
}
