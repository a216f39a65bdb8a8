/*
 * Enumerates the kinds carried in OPDSCatalogMessage.Messages, from OpenCatalog through AddBooks.
 */
namespace MeltaDex.OPDS.Core
{
    public enum OPDSMessages
    {
        OpenCatalog,
        Navigate,
        NavigateLink,
        NavigateExternal,
        Search,
        EditCatalog,
        RemoveCatalog,
        DownloadedBook,
        ViewBook,
        AddBooks
    }
}
