/*
 * View contract of the web book dialog: focus and close.
 */
namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IWebBookView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }
}
