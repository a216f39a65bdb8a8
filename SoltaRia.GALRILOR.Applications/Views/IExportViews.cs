namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface ICVSExportView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IHTMLExportView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    /// <summary>
    /// The dialog result tells whether the export was accepted; the file-name template is handed
    /// to the view model when the window closes.
    /// </summary>
    public interface ITextExportView : IShowDialogView
    {
        bool? DialogResult { get; }

        void FocusFirstControl();
    }

    public interface IXMLExportView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();
    }
}
