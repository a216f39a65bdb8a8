using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using MeltaDex.Core;
using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.Models;

namespace MeltaDex.OPDS.ViewModels
{
    /// <summary>
    /// The OPDS client: the catalog list first, then the feed pages and entries opened from it,
    /// with a history for Back. It follows the navigation requests the links and entries publish.
    /// </summary>
    public class OPDSClientViewModel : Conductor<IScreen>, IHandle<OPDSCatalogMessage>, IHandle<ErrorMessage>
    {
        private readonly Stack<IScreen> history = new Stack<IScreen>();
        private CancellationTokenSource loading;

        public OPDSClientViewModel(CatalogsViewModel catalogs)
        {
            Catalogs = catalogs;
            IoC.Get<IEventAggregator>()?.Subscribe(this);
        }

        public CatalogsViewModel Catalogs { get; }

        /// <summary>
        /// The catalog being browsed; its credentials go with every request.
        /// </summary>
        public OPDSCatalog Catalog { get; private set; }

        private bool isBusy;
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                NotifyOfPropertyChange();
            }
        }

        private string error;
        public string Error
        {
            get => error;
            set
            {
                error = value;
                NotifyOfPropertyChange();
            }
        }

        public bool CanBack => history.Count > 0;

        protected override async Task OnInitializeAsync(CancellationToken cancellationToken)
        {
            await ActivateItemAsync(Catalogs, cancellationToken);
            await base.OnInitializeAsync(cancellationToken);
        }

        /// <summary>
        /// Loads the feed at the address and shows it as a new page; a newer request replaces one
        /// still loading. A feed that cannot be loaded leaves the page as it is and its error in
        /// Error.
        /// </summary>
        public async Task Navigate(string url)
        {
            loading?.Cancel();
            var cancellation = loading = new CancellationTokenSource();
            IsBusy = true;
            Error = null;
            try
            {
                var feed = await RetrieveFeedHelper.RetrieveFeedAsync(url, Catalog, cancellation.Token);
                if (feed == null || cancellation.IsCancellationRequested) return;
                var page = await Task.Run(() => CreatePage(feed, new Uri(url)));
                if (!cancellation.IsCancellationRequested) Show(page);
            }
            finally
            {
                if (!cancellation.IsCancellationRequested) IsBusy = false;
            }
        }

        private static NavigationFeedViewModel CreatePage(SyndicationFeed feed, Uri uri)
        {
            var items = feed.Items.Select(i => ViewModelFactory.CreateItemViewModel(i, uri, i.Title?.Text)).ToList();
            var links = feed.Links.Select(l => ViewModelFactory.CreateLinkViewModel(l, uri, null)).ToList();
            var title = feed.Title?.Text;
            return items.OfType<AcquisitionItemViewModel>().Any()
                ? new AcquisitionFeedViewModel(title, uri, items, links)
                : new NavigationFeedViewModel(title, uri, items, links);
        }

        private void Show(IScreen page)
        {
            if (ActiveItem != null) history.Push(ActiveItem);
            ActivateItemAsync(page);
            NotifyOfPropertyChange(() => CanBack);
        }

        public void Back()
        {
            if (history.Count == 0) return;
            ActivateItemAsync(history.Pop());
            NotifyOfPropertyChange(() => CanBack);
        }

        /// <summary>
        /// Searches with the search link of the page shown.
        /// </summary>
        public async Task Search(string query)
        {
            var url = (ActiveItem as NavigationFeedViewModel)?.GetSearchUri(query);
            if (url != null) await Navigate(url);
        }

        public async Task HandleAsync(OPDSCatalogMessage message, CancellationToken cancellationToken)
        {
            switch (message.Messages)
            {
                case OPDSMessages.OpenCatalog:
                    Catalog = message.Catalog.Catalog;
                    await Navigate(Catalog.Url);
                    break;
                case OPDSMessages.Navigate:
                    // A book entry opens its details page; another entry opens the feed it links to.
                    if (message.Feed is AcquisitionItemViewModel item)
                        Show(new AcquisitionViewModel(item, this));
                    else if ((message.Feed as NavigationItemViewModel)?.GetCatalogLink() is Uri feedUri)
                        await Navigate(feedUri.ToString());
                    break;
                case OPDSMessages.NavigateLink:
                    if (message.Link.Uri == null) break;
                    if (message.Link.MediaType?.StartsWith("application/atom+xml") == true)
                        await Navigate(message.Link.Uri.ToString());
                    else
                        OpenExternal(message.Link.Uri);
                    break;
                case OPDSMessages.NavigateExternal:
                    OpenExternal(message.Link.Uri);
                    break;
                case OPDSMessages.Search:
                    await Search(message.Search);
                    break;
            }
        }

        public Task HandleAsync(ErrorMessage message, CancellationToken cancellationToken)
        {
            Error = message.Message;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Opens a web page in the browser; other schemes are not started.
        /// </summary>
        private void OpenExternal(Uri uri)
        {
            if (uri == null || !uri.IsAbsoluteUri || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                return;
            try
            {
                Process.Start(new ProcessStartInfo(uri.ToString()) { UseShellExecute = true });
            }
            catch (Exception e)
            {
                Error = e.Message;
            }
        }
    }
}
