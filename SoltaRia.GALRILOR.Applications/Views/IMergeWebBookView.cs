using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    public interface IMergeWebBookView : IView
    {
        void FocusFirstControl();

        void ShowDialog(object owner);

        void Close();
    }
}
