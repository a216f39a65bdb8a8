using System;

namespace MeltaDex.OPDS.Models
{
    /// <summary>
    /// Contract for a feed link: its title, target Uri, media type and relationship type, plus a
    /// settable BookTitle and RootUri.
    /// </summary>
    public interface ILinkViewModel
    {
        string Title { get; }
        string BookTitle { get; set; }
        Uri RootUri { get; set; }
        Uri Uri { get; }
        string MediaType { get; }
        string RelationshipType { get; }
    }
}
