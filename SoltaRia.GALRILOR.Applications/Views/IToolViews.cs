/*
 * View contracts for the tool and start-up windows, nearly all closable and focusable. The trial
 * and format converter views also extend IWindow, and the start view raises Loaded and shows step
 * messages.
 */
using System.Waf.Applications;
using System.Windows;

namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface ICheckISBNView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IStatisticsView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IFileManagerView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IRenameFileView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface IOptionsView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    /// <summary>
    /// The progress view offers only Close, with no focusing.
    /// </summary>
    public interface IProgressView : IDialogView
    {
        void Close();
    }

    public interface IAboutView : IDialogView
    {
        void Close();

        void FocusFirstControl();
    }

    public interface ITrialView : IWindow, IDialogView
    {
        void FocusFirstControl();
    }

    /// <summary>
    /// Declares no Close, unlike the other views here.
    /// </summary>
    public interface IBuyNowView : IDialogView
    {
        void FocusFirstControl();
    }

    public interface IBooksFormatConverterView : IWindow, IDialogView
    {
        /// <summary>
        /// IsActive and Topmost let callers check whether the converter window is active and keep
        /// it above other windows.
        /// </summary>
        bool IsActive { get; }

        bool Topmost { get; set; }

        void ShowTopMost();

        void FocusFirstControl();
    }

    /// <summary>
    /// The splash window of the start, with the message of the step that runs.
    /// </summary>
    public interface IStartRootView : IDialogView
    {
        event RoutedEventHandler Loaded;

        void Close();

        void Show();

        void FocusFirstControl();

        void SetMessage(string message, bool isAnimated);
    }
}
