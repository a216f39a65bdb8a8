namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface ITransferOptionsView : IShowDialogView
    {
        void FocusFirstControl();

        void Close();
    }
}
