using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// A view that shows the book list: table, list, thumbnails or wall. Its DataContext is the
    /// BookListViewModel.
    /// </summary>
    public interface IBooksPresenter : IView
    {
        void FocusFirstControl();

        void SelectBook(object selecteditem);

        void SelectAll();

        void UpdateSort();
    }

    /// <summary>
    /// The book list with its zoom bar; it hosts the active presenter.
    /// </summary>
    public interface IBookListView : IView
    {
    }

    public interface IDataGridPresenter : IBooksPresenter
    {
        void OpenColumnsView();
    }

    public interface IListViewPresenter : IBooksPresenter
    {
        void RefreshItems();
    }

    public interface IWrapViewPresenter : IBooksPresenter
    {
        void RefreshItems();

        void SetViewportSize();
    }

    public interface IWallPresenter : IBooksPresenter
    {
        void InitWallPresenter();

        void Refresh();
    }

    /// <summary>
    /// The start page of the details pane, shown while no book is selected.
    /// </summary>
    public interface IStartView : IView
    {
    }

    /// <summary>
    /// The details pane while several books are selected.
    /// </summary>
    public interface ISelectedBooksView : IView
    {
    }
}
