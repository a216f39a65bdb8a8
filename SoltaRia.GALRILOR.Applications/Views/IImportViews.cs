using MeltaDex.ReaderService.Common;

namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IImportView : IDialogView
    {
        void Close();

        void FocusFirstControl();

        void SelectAll();
    }

    public interface IImportGoogleLibraryView : IDialogView
    {
        void Close();

        void FocusFirstControl();

        void SelectAll();
    }

    /// <summary>
    /// The delimiter and the text qualifier are the ones chosen in the window.
    /// </summary>
    public interface IImportTextFileView : IDialogView, IParseSettings
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IAddISBNView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }
}
