using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IWebUpdateView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }
}
