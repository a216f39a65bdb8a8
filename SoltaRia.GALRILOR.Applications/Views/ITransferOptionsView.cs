/*
 * View contract of the transfer options dialog: focus and close.
 */
namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface ITransferOptionsView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }
}
