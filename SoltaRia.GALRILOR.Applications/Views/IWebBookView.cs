using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IWebBookView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }
}
