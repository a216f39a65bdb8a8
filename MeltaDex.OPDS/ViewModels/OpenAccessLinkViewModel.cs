using System;
using System.ServiceModel.Syndication;

namespace MeltaDex.OPDS.ViewModels
{
    /// <summary>
    /// Free download link. It counts as an acquisition link, so an item carrying it becomes an
    /// acquisition item.
    /// </summary>
    public class OpenAccessLinkViewModel : AcquisitionLinkViewModel
    {
        public OpenAccessLinkViewModel(SyndicationLink link, Uri rootUri) : base(link, rootUri)
        {
        }
    }
}
