using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// A view shown as a modal window over its owner.
    /// </summary>
    public interface IDialogView : IView
    {
        void ShowDialog(object owner);
    }
}
