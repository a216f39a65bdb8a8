/*
 * Marks a thumbnail image link; NavigationItemViewModel takes the first one for ThumbUri.
 */
using System;
using System.ServiceModel.Syndication;

namespace MeltaDex.OPDS.Models
{
    public class ThumbnailLinkViewModel : LinkViewModel
    {
        public ThumbnailLinkViewModel(SyndicationLink feed, Uri rootUri) : base(feed, rootUri)
        {
        }
    }
}
