/*
 * View of the web-update dialog that WebUpdateViewModel focuses and closes.
 */
namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IWebUpdateView : IDialogView
    {
        void FocusFirstControl();

        void Close();
    }
}
