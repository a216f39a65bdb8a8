using System.Windows.Controls;

namespace MeltaDex.Reader.IViews
{
    /// <summary>
    /// The HTML book's browser view, as its view model drives it.
    /// </summary>
    public interface IHtmlBookView
    {
        /// <summary>
        /// Runs the script in the shown page.
        /// </summary>
        void InvokeScript(string script);

        /// <summary>
        /// Reloads the shown page.
        /// </summary>
        void Refresh();

        /// <summary>
        /// Gives the keyboard to the page.
        /// </summary>
        void Focus();
    }

    /// <summary>
    /// One of the layouts of an image book's pages (slider, list, flip), as the panel's view model
    /// drives it. Page numbers are 0-based.
    /// </summary>
    public interface IImagePanelView
    {
        /// <summary>
        /// The scroller of the pages, or null when the layout has none.
        /// </summary>
        ScrollViewer ScrollViewer { get; }

        void GotoPage(int pageNumber);

        void GotoNextPage();

        void GotoPreviousPage();

        void ZoomIn();

        void ZoomOut();

        void Zoom(double zoomFactor);

        void ZoomToWidth();

        void ZoomToHeight();

        void ActualSize();
    }

    /// <summary>
    /// The image book's view around its panel.
    /// </summary>
    public interface IImageBookView
    {
    }
}
