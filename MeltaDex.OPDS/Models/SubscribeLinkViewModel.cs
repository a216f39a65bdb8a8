/*
 * Marks a subscribe acquisition link; as an AcquisitionLinkViewModel, its presence makes the
 * factory build an acquisition item.
 */
using System;
using System.ServiceModel.Syndication;
using MeltaDex.OPDS.ViewModels;

namespace MeltaDex.OPDS.Models
{
    public class SubscribeLinkViewModel : AcquisitionLinkViewModel
    {
        public SubscribeLinkViewModel(SyndicationLink feed, Uri rootUri) : base(feed, rootUri)
        {
        }
    }
}
