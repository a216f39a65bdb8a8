namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IWebUpdateView : IShowDialogView
    {
        void FocusFirstControl();

        void Close();
    }
}
