/*
 * A buy link subtype, so it gets the price label and opens externally like BuyLinkViewModel.
 */
using System;
using System.ServiceModel.Syndication;

namespace MeltaDex.OPDS.Models
{
    public class SampleLinkViewModel : BuyLinkViewModel
    {
        public SampleLinkViewModel(SyndicationLink feed, Uri rootUri) : base(feed, rootUri)
        {
        }
    }
}
