// Stand-in for MahApps.Metro's dialogs: the message dialog, shown here as a plain message box over
// the window.
using System.Threading.Tasks;
using System.Windows;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle
    {
        Affirmative,
        AffirmativeAndNegative
    }

    public enum MessageDialogResult
    {
        Negative,
        Affirmative
    }

    public class MetroDialogSettings
    {
        /// <summary>
        /// The looks of the dialog; the message box keeps the system's.
        /// </summary>
        public ResourceDictionary CustomResourceDictionary { get; set; }
    }

    public static class DialogManager
    {
        public static Task<MessageDialogResult> ShowMessageAsync(MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            var buttons = style == MessageDialogStyle.Affirmative ? MessageBoxButton.OK : MessageBoxButton.OKCancel;
            var result = window != null ? MessageBox.Show(window, message, title, buttons) : MessageBox.Show(message, title, buttons);
            return Task.FromResult(result == MessageBoxResult.OK ? MessageDialogResult.Affirmative : MessageDialogResult.Negative);
        }
    }
}
