/*
 * Turns parsed syndication items and links into view models and reads extension elements from
 * them. CreateItemViewModel maps every link through CreateLinkViewModel, builds an acquisition
 * item when at least one link is an acquisition kind, and then stamps the title onto the links.
 * The two extension readers load the first extension in the OPDS or Dublin Core namespace and run
 * an XPath query with a matching prefix.
 */
using System;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Xml;
using System.Xml.XPath;
using MeltaDex.Helper;
using MeltaDex.OPDS.ViewModels;

namespace MeltaDex.OPDS.Models
{
    public class ViewModelFactory
    {
        /// <summary>
        /// A catalog link is the first whose media type starts with application/atom+xml, so a
        /// value with parameters such as ";profile=opds-catalog" still matches; null links give
        /// null.
        /// </summary>
        public static SyndicationLink GetCatalogLink(
            System.Collections.ObjectModel.Collection<SyndicationLink> links)
        {
            if (links == null)
                return null;
            return links.FirstOrDefault(
                l => l.MediaType != null && l.MediaType.StartsWith("application/atom+xml"));
        }

        public static bool IsCatalogLink(System.Collections.ObjectModel.Collection<SyndicationLink> links)
        {
            return GetCatalogLink(links) != null;
        }

        public static INavigationItemViewModel CreateItemViewModel(SyndicationItem item,
            System.Uri rootUri,
            string bookTitle)
        {
            var links = item.Links?.Select(f => CreateLinkViewModel(f, rootUri, bookTitle)).ToList();

            // True when no link is an AcquisitionLinkViewModel or subclass such as buy, borrow or
            // subscribe; an empty link list therefore yields a plain navigation item.
            var isList = !links?.Any(l => l is AcquisitionLinkViewModel);
            
            var result = isList.Value
                ? new NavigationItemViewModel(item, rootUri, links)
                : new AcquisitionItemViewModel(item, rootUri, links);

            result.SetLinksBookTitle();
            return result;
        }

        public static ILinkViewModel CreateLinkViewModel(SyndicationLink link, System.Uri rootUri,
            string bookTitle)
        {
            // A link without a rel counts as an acquisition only when
            // FileHelper.GetExtensionByMime returns a value for its media type; otherwise it is a
            // plain link.
            if (string.IsNullOrEmpty(link.RelationshipType))
            {
                if (!string.IsNullOrEmpty(link.MediaType) && FileHelper.GetExtensionByMime(link.MediaType) != null)
                {
                    return new AcquisitionLinkViewModel(link, rootUri);
                }
                else
                {
                    return new LinkViewModel(link, rootUri);
                }
            }

            // Exact rel matches are checked first; sample and buynow both map to BuyLinkViewModel,
            // so they get a price label and open externally.
            switch (link.RelationshipType)
            {
                case "http://opds-spec.org/acquisition":
                    return new AcquisitionLinkViewModel(link, rootUri);
                case "http://opds-spec.org/acquisition/open-access":
                    return new OpenAccessLinkViewModel(link, rootUri);
                case "http://opds-spec.org/acquisition/borrow":
                    return new BorrowLinkViewModel(link, rootUri);
                case "http://opds-spec.org/acquisition/buy":
                    return new BuyLinkViewModel(link, rootUri);
                case "http://opds-spec.org/acquisition/sample":
                    return new BuyLinkViewModel(link, rootUri);
                case "buynow":
                    return new BuyLinkViewModel(link, rootUri);
                case "http://opds-spec.org/acquisition/subscribe":
                    return new SubscribeLinkViewModel(link, rootUri);
                case "related":
                    return new RelatedLinkViewModel(link, rootUri);
                case "alternate":
                    return new AlternateLinkViewModel(link, rootUri);
                default:
                    if (link.RelationshipType.Contains("thumbnail"))
                    {
                        return new ThumbnailLinkViewModel(link, rootUri);
                    }
                    else if (link.RelationshipType.Contains("image"))
                    {
                        return new ImageLinkViewModel(link, rootUri);
                    }
                    else if (link.RelationshipType == "search" && link.MediaType == "application/atom+xml")
                    {
                        return new SearchLinkViewModel(link, rootUri);
                    }
                    else if (link.RelationshipType == "search" &&
                             link.MediaType == "application/opensearchdescription+xml")
                    {
                        return new OpenSearchLinkViewModel(link, rootUri);
                    }
                    else
                    {
                        return new LinkViewModel(link, rootUri);
                    }
            }
        }

        /// <summary>
        /// Returns null when the link is null, has no extension in the OPDS catalog namespace, or
        /// the XPath matches nothing. Only the first such extension is searched, and the xpath must
        /// use the opds prefix, e.g. opds:price.
        /// </summary>
        public static XPathNavigator GetOPDSElementExtension(SyndicationLink link, string xpath)
        {
            if (link == null)
                return null;

            string extensionNamespaceUri = "http://opds-spec.org/2010/catalog";

            var extension =
                link.ElementExtensions.FirstOrDefault(
                    x => x.OuterNamespace == extensionNamespaceUri);
            if (extension == null)
                return null;

            // The extension is loaded as its own document and the query runs from its root, so
            // "opds:price" matches the extension element itself when that element is named price.
            var navigator = new XPathDocument(extension.GetReader()).CreateNavigator();

            if (navigator.NameTable != null)
            {
                XmlNamespaceManager xmlnsManager =
                    new XmlNamespaceManager(navigator.NameTable);
                xmlnsManager.AddNamespace("opds", extensionNamespaceUri);

                return navigator.SelectSingleNode(xpath, xmlnsManager);
            }

            return null;
        }

        /// <summary>
        /// Same lookup as the OPDS reader, over item extensions in the Dublin Core terms namespace
        /// with the dc prefix. Only the first Dublin Core extension is examined, so dc:language is
        /// found only when it is that first element; if the first is dc:issued, the language query
        /// returns null.
        /// </summary>
        public static XPathNavigator GetDCElementExtension(SyndicationItem item, string xpath)
        {
            if (item == null)
                return null;

            string extensionNamespaceUri = "http://purl.org/dc/terms/";

            var extension =
                item.ElementExtensions.FirstOrDefault(
                    x => x.OuterNamespace == extensionNamespaceUri);
            if (extension == null)
                return null;

            var navigator = new XPathDocument(extension.GetReader()).CreateNavigator();

            if (navigator.NameTable != null)
            {
                XmlNamespaceManager xmlnsManager =
                    new XmlNamespaceManager(navigator.NameTable);
                xmlnsManager.AddNamespace("dc", extensionNamespaceUri);

                return navigator.SelectSingleNode(xpath, xmlnsManager);
            }

            return null;
        }
    }
}
