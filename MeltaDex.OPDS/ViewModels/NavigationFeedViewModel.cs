using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.Models;

namespace MeltaDex.OPDS.ViewModels
{
    /// <summary>
    /// One loaded feed page: its entries, its links to other pages (next, previous, start ...) and
    /// its search link.
    /// </summary>
    public class NavigationFeedViewModel : Screen
    {
        public NavigationFeedViewModel(string title, Uri uri, IList<INavigationItemViewModel> items, IList<ILinkViewModel> links)
        {
            DisplayName = title;
            Uri = uri;
            Items = items;
            SearchLink = links.FirstOrDefault(l => l is SearchLinkViewModel || (l as OpenSearchLinkViewModel)?.SearchUri != null);
            Links = links.Where(l => l.Uri != null && l.RelationshipType != "self" && l.RelationshipType != "search").ToList();
        }

        public Uri Uri { get; }

        public IList<INavigationItemViewModel> Items { get; }

        public IList<ILinkViewModel> Links { get; }

        public ILinkViewModel SearchLink { get; }

        public bool CanSearch => SearchLink != null;

        public void Search(string query)
        {
            if (string.IsNullOrWhiteSpace(query)) return;
            IoC.Get<IEventAggregator>().PublishOnUIThread(new OPDSCatalogMessage(OPDSMessages.Search, query));
        }

        /// <summary>
        /// The search address with the query put in, or null when the page has no search.
        /// </summary>
        public string GetSearchUri(string query)
        {
            switch (SearchLink)
            {
                case SearchLinkViewModel search:
                    return search.GetSearchUri(query);
                case OpenSearchLinkViewModel openSearch:
                    return openSearch.GetSearchUri(query);
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// A feed page whose entries are books, shown with their covers and downloads.
    /// </summary>
    public class AcquisitionFeedViewModel : NavigationFeedViewModel
    {
        public AcquisitionFeedViewModel(string title, Uri uri, IList<INavigationItemViewModel> items, IList<ILinkViewModel> links)
            : base(title, uri, items, links)
        {
        }
    }
}
