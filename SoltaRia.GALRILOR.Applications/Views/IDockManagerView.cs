using System.Waf.Applications;
using Xceed.Wpf.AvalonDock.Layout;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// The docking layout of the main window; its panes are found by ContentId.
    /// </summary>
    public interface IDockManagerView : IView
    {
        LayoutAnchorable FindLayoutAnchorable(string contentId);

        LayoutAnchorable FindLayoutAnchorableHidden(string contentId);

        void SaveLayout();

        void LoadLayout();

        void SetTitle3DBook(string title);
    }
}
