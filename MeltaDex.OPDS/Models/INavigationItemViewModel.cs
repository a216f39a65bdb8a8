#region Usings

using System;
using System.Collections.Generic;

#endregion Usings

namespace MeltaDex.OPDS.Models
{
    /// <summary>
    /// Contract for a navigation entry with title and id, a replaceable list of links, and a
    /// settable RootUri.
    /// </summary>
    public interface INavigationItemViewModel
    {
        string Title { get; }
        string Id { get; }
        IList<ILinkViewModel> Links { get; set; }
        Uri RootUri { get; set; }
    }
}
