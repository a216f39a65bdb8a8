using System.Waf.Applications;

namespace SoltaRia.GALRILOR.Applications.Views
{
    /// <summary>
    /// The outlook-style pane that chooses which facet pane the dock shows.
    /// </summary>
    public interface INavigationPaneView : IView
    {
        void LoadState();

        void SaveState();

        void DetachContent();

        void Refresh();

        void SetPane();
    }
}
