using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// The editor of one author of the library.
    /// </summary>
    public interface IAuthorView : IDialogView, IWindow
    {
        void FocusFirstControl();
    }

    /// <summary>
    /// The editor of one genre: its name, parent genre, about text and image.
    /// </summary>
    public interface IGenreView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }

    public interface IPublisherView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }

    public interface ISeriesView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }

    public interface ITagView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }

    /// <summary>
    /// The authors of the library, to edit them or to pick some for a book.
    /// </summary>
    public interface IAuthorListView : IItemsView, IDialogView
    {
        void Refresh();

        void FocusFirstControl();
    }

    public interface IPublisherListView : IItemsView, IDialogView
    {
        void Refresh();

        void FocusFirstControl();
    }

    public interface ISeriesListView : IItemsView, IDialogView
    {
        void Refresh();

        void FocusFirstControl();
    }

    /// <summary>
    /// The genres of the library as a tree.
    /// </summary>
    public interface IGenreTreeView : IDialogView
    {
        void Search(Genre genre);

        void SelectItem(Genre genre);

        void Refresh();

        void FocusFirstControl();

        void Close();
    }

    public interface ITagsListView : IDialogView
    {
        void Refresh();

        void FocusFirstControl();

        void Close();
    }

    /// <summary>
    /// The drives the library's files and covers are on.
    /// </summary>
    public interface IDriveListView : IDialogView
    {
        void Refresh();

        void FocusFirstControl();

        void Close();
    }
}
