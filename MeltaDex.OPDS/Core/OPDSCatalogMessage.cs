/*
 * Message object that pairs an OPDSMessages kind with one payload. Each constructor sets Messages
 * and one of Catalog, Feed, Link or Search, leaving the others null, so a receiver reads the
 * payload that matches the kind.
 */
using MeltaDex.OPDS.Models;
using MeltaDex.OPDS.ViewModels;

namespace MeltaDex.OPDS.Core
{
    public class OPDSCatalogMessage
    {
        public OPDSCatalogMessage(OPDSMessages messages, CatalogViewModel catalog)
        {
            this.Messages = messages;
            this.Catalog = catalog;
        }

        public OPDSCatalogMessage(OPDSMessages messages, NavigationItemViewModel feed)
        {
            this.Messages = messages;
            this.Feed = feed;
        }

        public OPDSCatalogMessage(OPDSMessages messages, ILinkViewModel link)
        {
            this.Messages = messages;
            this.Link = link;
        }

        public OPDSCatalogMessage(OPDSMessages messages, string search)
        {
            this.Messages = messages;
            this.Search = search;
        }

        public string Search { get; set; }

        public ILinkViewModel Link { get; set; }

        /// <summary>
        /// Typed as the interface, though the constructor that sets it takes the concrete
        /// NavigationItemViewModel.
        /// </summary>
        public INavigationItemViewModel Feed { get; set; }

        public CatalogViewModel Catalog { get; set; }

        public OPDSMessages Messages { get; set; }
    }
}
