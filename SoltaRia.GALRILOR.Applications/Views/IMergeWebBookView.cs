/*
 * View contract of the web book merge dialog: focus and close.
 */
namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IMergeWebBookView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }
}
