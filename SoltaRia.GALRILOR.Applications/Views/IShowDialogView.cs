using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// A view shown as a modal window over its owner.
    /// </summary>
    public interface IShowDialogView : IView
    {
        void ShowDialog(object owner);
    }
}
