using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// A pane of the navigation pane: it lists one facet of the library (authors, genres ...),
    /// and its entry selected filters the book list.
    /// </summary>
    public interface IFacetPaneView : IView
    {
        void Refresh();

        void ClearSelection();
    }

    public interface IAuthorsPaneView : IFacetPaneView
    {
        void SetItemsSource();

        void RefreshCVS();
    }

    public interface IGenresPaneView : IFacetPaneView
    {
        void RefreshCVS();
    }

    public interface IPublishersPaneView : IFacetPaneView
    {
        void RefreshCVS();
    }

    public interface ISeriesPaneView : IFacetPaneView
    {
        void RefreshCVS();
    }

    public interface ITagsPaneView : IFacetPaneView
    {
        void RefreshCVS();
    }

    public interface ITitlesPaneView : IFacetPaneView
    {
    }

    public interface IYearsPaneView : IFacetPaneView
    {
    }

    public interface IExtensionPaneView : IFacetPaneView
    {
    }

    public interface IHistoryPaneView : IFacetPaneView
    {
    }

    public interface ILocationPaneView : IFacetPaneView
    {
    }

    public interface IQueriesPaneView : IFacetPaneView
    {
    }

    public interface IRatingPaneView : IFacetPaneView
    {
    }
}
