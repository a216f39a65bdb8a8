using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IWebSearchView : IView
    {
        void FocusFirstControl();

        void SelectFirstItem();

        void ShowDialog(object owner);

        void Close();
    }
}
