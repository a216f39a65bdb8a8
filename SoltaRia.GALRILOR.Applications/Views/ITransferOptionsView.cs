using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface ITransferOptionsView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }
}
