using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// The fields set at once on all the selected books.
    /// </summary>
    public interface IEditBooksParametersView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    /// <summary>
    /// A book's description shown as pages.
    /// </summary>
    public interface IDescriptionView : IView
    {
        void ShowDialog(object owner);

        void Close();
    }

    /// <summary>
    /// A text edited in a rich text box; DialogResult tells whether it was accepted.
    /// </summary>
    public interface IRichTextEditor : IView
    {
        bool? DialogResult { get; set; }

        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    /// <summary>
    /// A text edited in a plain text box.
    /// </summary>
    public interface ITextEditorView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    /// <summary>
    /// A cover shown large, zoomed by the mouse wheel.
    /// </summary>
    public interface ICoverViewerView : IView
    {
        void SetSize(double width, double height);

        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    /// <summary>
    /// Picks a book's cover among the images beside its files, a file or an address.
    /// </summary>
    public interface IBookCoverSelectorView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }

    /// <summary>
    /// The progress of an image download.
    /// </summary>
    public interface IDownloadImageView : IView
    {
        void ShowDialog(object owner);

        void Close();
    }

    /// <summary>
    /// Makes the stored thumbnails of the selected books again at another height.
    /// </summary>
    public interface IResizeThumbView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }
}
