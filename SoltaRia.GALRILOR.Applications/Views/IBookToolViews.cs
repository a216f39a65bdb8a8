namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// The fields set at once on all the selected books.
    /// </summary>
    public interface IEditBooksParametersView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }

    /// <summary>
    /// A book's description shown as pages.
    /// </summary>
    public interface IDescriptionView : IDialogView
    {

        void Close();
    }

    /// <summary>
    /// A text edited in a rich text box; DialogResult tells whether it was accepted.
    /// </summary>
    public interface IRichTextEditor : IDialogView
    {
        bool? DialogResult { get; set; }

        void FocusFirstControl();

        void Close();
    }

    /// <summary>
    /// A text edited in a plain text box.
    /// </summary>
    public interface ITextEditorView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }

    /// <summary>
    /// A cover shown large, zoomed by the mouse wheel.
    /// </summary>
    public interface ICoverViewerView : IDialogView
    {
        void SetSize(double width, double height);

        void FocusFirstControl();

        void Close();
    }

    /// <summary>
    /// Picks a book's cover among the images beside its files, a file or an address.
    /// </summary>
    public interface IBookCoverSelectorView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }

    /// <summary>
    /// The progress of an image download.
    /// </summary>
    public interface IDownloadImageView : IDialogView
    {

        void Close();
    }

    /// <summary>
    /// Makes the stored thumbnails of the selected books again at another height.
    /// </summary>
    public interface IResizeThumbView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }
}
