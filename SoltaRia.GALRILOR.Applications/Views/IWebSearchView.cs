namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IWebSearchView : IShowDialogView
    {
        void FocusFirstControl();

        void SelectFirstItem();

        void Close();
    }
}
