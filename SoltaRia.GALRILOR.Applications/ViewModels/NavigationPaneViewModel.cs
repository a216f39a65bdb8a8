using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The outlook-style pane that chooses the facet pane the dock shows; the chosen pane is kept
    /// in the settings and shown again at the next start.
    /// </summary>
    [Export]
    public class NavigationPaneViewModel : ViewModel<INavigationPaneView>
    {
        private readonly IUserSettingsService settings;
        private object selectedFacetPaneItem;
        private FacetPaneViewModel activePane;

        [ImportingConstructor]
        public NavigationPaneViewModel(INavigationPaneView view, IUserSettingsService settings, [ImportMany] IEnumerable<FacetPaneViewModel> panes)
            : base(view)
        {
            this.settings = settings;
            Panes = panes.OrderBy(p => p.Number).ToList();
        }

        /// <summary>
        /// The facet panes in the order of the navigation pane.
        /// </summary>
        public IReadOnlyList<FacetPaneViewModel> Panes { get; }

        /// <summary>
        /// The item of the navigation pane chosen last.
        /// </summary>
        public object SelectedFacetPaneItem
        {
            get { return selectedFacetPaneItem; }
            set { SetProperty(ref selectedFacetPaneItem, value); }
        }

        /// <summary>
        /// The facet pane the dock shows.
        /// </summary>
        public FacetPaneViewModel ActivePane
        {
            get { return activePane; }
            private set { SetProperty(ref activePane, value); }
        }

        /// <summary>
        /// Shows the pane kept in the settings, or the first pane when none is kept.
        /// </summary>
        public void ShowSavedPane()
        {
            int number = settings.PaneActivated;
            ActivePane = Panes[number >= 1 && number <= Panes.Count ? number - 1 : 0];
        }

        /// <summary>
        /// Shows the pane of this title and keeps it as the active pane.
        /// </summary>
        public void ShowAnchorableView(string title)
        {
            var pane = Panes.FirstOrDefault(p => p.Title == title);
            if (pane != null)
            {
                settings.PaneActivated = pane.Number;
                ActivePane = pane;
            }
        }

        public void SaveState()
        {
            ViewCore.SaveState();
            settings.Save();
        }
    }
}
