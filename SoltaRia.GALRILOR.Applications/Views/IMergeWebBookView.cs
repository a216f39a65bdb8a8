namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IMergeWebBookView : IShowDialogView
    {
        void FocusFirstControl();

        void Close();
    }
}
