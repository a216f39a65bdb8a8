using MeltaDex.ReaderService.Common;

namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IImportView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();

        void SelectAll();
    }

    public interface IImportGoogleLibraryView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();

        void SelectAll();
    }

    /// <summary>
    /// The delimiter and the text qualifier are the ones chosen in the window.
    /// </summary>
    public interface IImportTextFileView : IShowDialogView, IParseSettings
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IAddISBNView : IShowDialogView
    {
        void Close();

        void FocusFirstControl();
    }
}
