/*
 * Lists the named message kinds, one value per action, such as scanning, switching views, editing
 * books, updating statistics, or adding and removing devices, collections and books.
 */
namespace Kindlian.Core
{
    public enum Messages
    {
        Scan,
        SelectCollection,
        ShowBooksView,
        ShowDeviceInfo,
        AddDevice,
        ShowBookInfo,
        DeleteDevice,
        UnplugDevice,
        RefreshBooksView,
        RemoveBookFromCollection,
        RemoveCollectionFromDevice,
        AddBooks,
        ShowOPDSCatalogs,
        ViewBook,
        ShowAllDownloadedBooks,
        EditBook,
        UncategarizedBook,
        UpdateStatistic,
        AddBooksCollection,
        ShowMainView,
        Init,
        UpdateTitle
    }
}
