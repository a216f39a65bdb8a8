using System.Waf.Applications;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// The editor of one author of the library.
    /// </summary>
    public interface IAuthorView : IView, IWindow
    {
        void FocusFirstControl();

        void ShowDialog(object owner);
    }

    /// <summary>
    /// The editor of one genre: its name, parent genre, about text and image.
    /// </summary>
    public interface IGenreView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    public interface IPublisherView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    public interface ISeriesView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    public interface ITagView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    /// <summary>
    /// The authors of the library, to edit them or to pick some for a book.
    /// </summary>
    public interface IAuthorListView : IItemsView, IView
    {
        void Refresh();

        void ShowDialog(object owner);

        void FocusFirstControl();
    }

    public interface IPublisherListView : IItemsView, IView
    {
        void Refresh();

        void ShowDialog(object owner);

        void FocusFirstControl();
    }

    public interface ISeriesListView : IItemsView, IView
    {
        void Refresh();

        void ShowDialog(object owner);

        void FocusFirstControl();
    }

    /// <summary>
    /// The genres of the library as a tree.
    /// </summary>
    public interface IGenreTreeView : IView
    {
        void Search(Genre genre);

        void SelectItem(Genre genre);

        void Refresh();

        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    public interface ITagsListView : IView
    {
        void Refresh();

        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    /// <summary>
    /// The drives the library's files and covers are on.
    /// </summary>
    public interface IDriveListView : IView
    {
        void Refresh();

        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }
}
