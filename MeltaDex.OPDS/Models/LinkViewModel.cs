/*
 * Wraps syndication links as bindable view models whose Navigate command publishes an
 * OPDSCatalogMessage on the UI thread through the event aggregator resolved from IoC. The base
 * LinkViewModel resolves the link address against RootUri and enables the command only when that
 * address exists. Subclasses mark the link's role; the buy and alternate kinds send
 * NavigateExternal instead of NavigateLink.
 */
using System;
using System.ServiceModel.Syndication;
using Caliburn.Micro;
using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.ViewModels;

namespace MeltaDex.OPDS.Models
{
    public class BorrowLinkViewModel : AcquisitionLinkViewModel
    {
        public BorrowLinkViewModel(SyndicationLink feed, Uri rootUri) : base(feed, rootUri)
        {
        }
    }

    public class BuyLinkViewModel : AcquisitionLinkViewModel
    {
        public BuyLinkViewModel(SyndicationLink feed, Uri rootUri) : base(feed, rootUri)
        {
            // The price comes from an opds:price element in the link's OPDS extension, and its
            // currencycode attribute supplies the currency.
            var price = ViewModelFactory.GetOPDSElementExtension(feed, "opds:price");
            string currencyCode = price?.GetAttribute("currencycode", string.Empty);

            if (!string.IsNullOrWhiteSpace(price?.Value))
            {
                // Line breaks are removed so a price spread over lines shows as one token, e.g. "
                // 4.99\n" with currency USD yields "BUY 4.99 USD"; without a price the label is
                // just "BUY".
                var amount = price.Value.Trim().Replace("\r", string.Empty).Replace("\n", string.Empty);
                Price = $"BUY {amount} {currencyCode}";
            }
            else
            {
                Price = "BUY";
            }
        }

        public string Price { get; set; }

        public override void NavigateMethod(object obj)
        {
            IoC.Get<IEventAggregator>().PublishOnUIThread(new OPDSCatalogMessage(OPDSMessages.NavigateExternal, this));
        }
    }

    public class ImageLinkViewModel : LinkViewModel
    {
        public ImageLinkViewModel(SyndicationLink feed, Uri rootUri) : base(feed, rootUri)
        {
        }
    }

    public class LinkViewModel : Caliburn.Micro.PropertyChangedBase, ILinkViewModel
    {
        private readonly SyndicationLink feed;

        public LinkViewModel(SyndicationLink feed, Uri rootUri)
        {
            this.RootUri = rootUri;
            this.feed = feed;
            // CanNavigate reads Uri, so the command stays disabled for links without an href.
            this.Navigate = new Caliburn.Micro.DelegateCommand(NavigateMethod, CanNavigate);
        }

        public virtual bool CanNavigate(object obj)
        {
            return this.Uri != null;
        }

        public virtual void NavigateMethod(object obj)
        {
            IoC.Get<IEventAggregator>().PublishOnUIThread(new OPDSCatalogMessage(OPDSMessages.NavigateLink, this));
        }

        public System.Windows.Input.ICommand Navigate { get; set; }

        public string Title => this.feed.Title;
        public string BookTitle { get; set; }

        public System.Uri RootUri { get; set; }

        public System.Uri Uri => this.feed.Uri != null ? new Uri(RootUri, this.feed.Uri) : null;

        public string MediaType => this.feed.MediaType;
        public string RelationshipType => this.feed.RelationshipType;

        /// <summary>
        /// Falls back to the rel value when the link has no title.
        /// </summary>
        public string DisplayTitle => this.Title ?? this.RelationshipType;
    }

    public class RelatedLinkViewModel : LinkViewModel
    {
        public RelatedLinkViewModel(SyndicationLink feed, Uri rootUri) : base(feed, rootUri)
        {
        }
    }

    public class AlternateLinkViewModel : LinkViewModel
    {
        public AlternateLinkViewModel(SyndicationLink feed, Uri rootUri) : base(feed, rootUri)
        {
        }

        public override void NavigateMethod(object obj)
        {
            IoC.Get<IEventAggregator>().PublishOnUIThread(new OPDSCatalogMessage(OPDSMessages.NavigateExternal, this));
        }
    }
}
