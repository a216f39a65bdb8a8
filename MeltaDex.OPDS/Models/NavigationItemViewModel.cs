/*
 * Presents one catalog entry. It keeps the source SyndicationItem and the link view models built
 * for it, extracts displayable HTML from the entry's content or summary, and chooses thumbnail,
 * cover or placeholder image addresses from the link types. Navigate publishes the item itself to
 * the event aggregator so that a listener can open it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Serialization;
using Caliburn.Micro;
using MeltaDex.Helper;
using MeltaDex.OPDS.Core;

namespace MeltaDex.OPDS.Models
{
    public class NavigationItemViewModel : INavigationItemViewModel
    {
        private const string RegHTMLTag = @"\<(/?[^\>]+)\>";

        public readonly SyndicationItem Feed;
        public string Title => this.Feed?.Title?.Text;
        public string Id => this.Feed?.Id;

        public NavigationItemViewModel(SyndicationItem feed,
            System.Uri rootUri,
            List<ILinkViewModel> itemLinks)
        {
            this.RootUri = rootUri;
            this.Feed = feed;
            Links = itemLinks;

            var regHtmlTag = new Regex(RegHTMLTag);
            // Text content is used as is, and XML content is read as element text and
            // HTML-decoded; the summary is used only when the content is of neither kind.
            if (feed.Content is TextSyndicationContent)
            {
                var content = feed.Content as TextSyndicationContent;
                this.HtmlContent = content?.Text;
            }
            else if (feed.Content is XmlSyndicationContent)
            {
                var content = feed.Content as XmlSyndicationContent;
                var xdr = content?.GetReaderAtContent();
                this.HtmlContent = HttpUtility.HtmlDecode(xdr?.ReadElementContentAsString());
            }
            else if (feed.Summary != null)
                this.HtmlContent = HttpUtility.HtmlDecode(feed.Summary.Text);
        }

        public string Content { get; set; }
        public string HtmlContent { get; set; }
        public string PlainContent { get; set; }

        public IList<ILinkViewModel> Links { get; set; }

        /// <summary>
        /// Returns the entry's first Atom link resolved against RootUri, or null when the entry has
        /// none.
        /// </summary>
        public Uri GetCatalogLink()
        {
            var catalogLink = ViewModelFactory.GetCatalogLink(this.Feed.Links);
            if (catalogLink == null)
                return null;

            return new Uri(RootUri, catalogLink.Uri);
        }

        public Uri RootUri { get; set; }

        /// <summary>
        /// Links must be set before these image properties are read, because FirstOrDefault on a
        /// null list throws.
        /// </summary>
        public System.Uri ThumbUri => Links
            .FirstOrDefault(l => l is ThumbnailLinkViewModel)?.Uri;

        public Uri CoverUri => Links
            .FirstOrDefault(l => l is ImageLinkViewModel)?.Uri;

        /// <summary>
        /// ImageUri prefers the thumbnail and LargeImageUri prefers the cover; both fall back to
        /// the relative placeholder, while NavImageUri stays null when neither link exists.
        /// </summary>
        public Uri ImageUri => this.ThumbUri ??
                               this.CoverUri ??
                               new System.Uri("/Images/nocover.jpg", UriKind.Relative);

        public Uri NavImageUri => this.ThumbUri ?? this.CoverUri;

        public Uri LargeImageUri => this.CoverUri ?? this.ThumbUri ?? new System.Uri("/Images/nocover.jpg", UriKind.Relative);

        /// <summary>
        /// Copies the entry title onto every link so each link carries the title of the book it
        /// belongs to; the factory calls this right after construction.
        /// </summary>
        public void SetLinksBookTitle()
        {
            if (Links == null)
                return;

            foreach (var link in Links)
            {
                link.BookTitle = this.Title;
            }
        }

        public void Navigate()
        {
            IoC.Get<IEventAggregator>().PublishOnUIThread(new OPDSCatalogMessage(OPDSMessages.Navigate, this));
        }
    }
}
