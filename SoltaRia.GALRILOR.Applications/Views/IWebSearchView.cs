/*
 * Web search dialog view, which can also select its first list item.
 */
namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IWebSearchView : IDialogView
    {
        void FocusFirstControl();

        void SelectFirstItem();

        void Close();
    }
}
