namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IWebBookView : IShowDialogView
    {
        void FocusFirstControl();

        void Close();
    }
}
