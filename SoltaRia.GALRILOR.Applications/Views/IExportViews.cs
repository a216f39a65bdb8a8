namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface ICVSExportView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IHTMLExportView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    /// <summary>
    /// The dialog result tells whether the export was accepted; the file-name template is handed
    /// to the view model when the window closes.
    /// </summary>
    public interface ITextExportView : IDialogView
    {
        bool? DialogResult { get; }

        void FocusFirstControl();
    }

    public interface IXMLExportView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }
}
