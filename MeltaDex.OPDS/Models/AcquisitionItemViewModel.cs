/*
 * Extends the navigation item with book details read from a syndication item: Dublin Core language
 * and issued text, authors and categories joined into comma-separated strings, and links filtered
 * by their view-model type. The constructor runs after the base constructor has stored Links, so
 * the related and alternate lists can be built from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel.Syndication;
using System.Xml.XPath;
using MeltaDex.OPDS.ViewModels;

namespace MeltaDex.OPDS.Models
{
    public class AcquisitionItemViewModel : NavigationItemViewModel
    {
        public List<ILinkViewModel> RelatedLinks { get; set; } = new List<ILinkViewModel>();

        public AcquisitionItemViewModel(SyndicationItem feed,
            System.Uri rootUri,
            List<ILinkViewModel> itemLinks) : base(feed, rootUri, itemLinks)
        {
            // InnerXml of the selected Dublin Core element, or null when the item has no Dublin
            // Core extension or the element is not found.
            var language = ViewModelFactory.GetDCElementExtension(feed, "dc:language");
            Language = language?.InnerXml;

            var issued = ViewModelFactory.GetDCElementExtension(feed, "dc:issued");
            Issued = issued?.InnerXml;

            var format = ViewModelFactory.GetDCElementExtension(feed, "dc:format");

            // Related links are added first, then alternate ones, so RelatedLinks keeps that
            // grouping while holding both kinds in one list.
            var relatedEnum = Links?.OfType<RelatedLinkViewModel>();
            if (relatedEnum != null)
            {
                foreach (var ob in relatedEnum)
                {
                    RelatedLinks.Add(ob);
                }
            }

            var alternateEnum = Links?.OfType<AlternateLinkViewModel>();
            if (alternateEnum != null)
            {
                foreach (var ob in alternateEnum)
                {
                    RelatedLinks.Add(ob);
                }
            }
        }

        /// <summary>
        /// Aggregate throws on an empty sequence, hence the Any check; authors "A" and "B" give "A,
        /// B", and no authors give an empty string.
        /// </summary>
        public string Authors => AuthorsList != null && AuthorsList.Any()
            ? AuthorsList.Aggregate((j, e) => j + ", " + e)
            : string.Empty;

        public IEnumerable<string> AuthorsList => Feed?.Authors?.Select(a => a.Name);

        public string Categories => CategoriesList != null && CategoriesList.Any()
            ? CategoriesList.Aggregate((j, e) => j + ", " + e)
            : string.Empty;

        public IEnumerable<string> CategoriesList => Feed?.Categories?.Select(a => a.Name);

        public DateTimeOffset? LastUpdatedTime => Feed?.LastUpdatedTime;

        public string Language { get; set; }
        public string Issued { get; set; }

        public IEnumerable<AcquisitionLinkViewModel> AcquisitionLinks => Links?.OfType<AcquisitionLinkViewModel>();

        public IEnumerable<ILinkViewModel> BuyLinks => Links?.OfType<BuyLinkViewModel>();
    }
}
