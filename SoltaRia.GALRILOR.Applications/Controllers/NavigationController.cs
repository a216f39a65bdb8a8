/*
 * Fills the dock with the navigation pane and swaps the facet pane's content to whichever pane is
 * active. Run wires everything. It places the navigation view, follows ActivePane changes,
 * restores the saved pane, adds the "TitleLetter" command that shows the filter pane, and resets
 * the filter when another library is loaded. shownPane holds the pane last put in the dock, so a
 * library change refreshes that pane. Shutdown saves the navigation state only if Run created it.
 */
using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// Puts the navigation pane into the dock, and the facet pane it chooses (or the letters of
    /// the main menu) into the dock's facet pane; a library opened reads the shown pane again and
    /// drops the filter of the library before.
    /// </summary>
    [Export, Export(typeof(IModuleController))]
    internal class NavigationController : IModuleController
    {
        private const string FacetPaneId = "FacetPane";

        private readonly Lazy<NavigationPaneViewModel> navigationPaneViewModel;
        private readonly Lazy<FilterViewModel> filterViewModel;
        private readonly Lazy<IDockManagerView> dockManagerView;
        private readonly ShellService shellService;
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;
        /// <summary>
        /// The pane last passed to Show; it is null until the first pane is shown.
        /// </summary>
        private FacetPaneViewModel shownPane;

        [ImportingConstructor]
        public NavigationController(Lazy<NavigationPaneViewModel> navigationPaneViewModel, Lazy<FilterViewModel> filterViewModel, Lazy<IDockManagerView> dockManagerView,
            ShellService shellService, IEntityService entityService, SelectionService selectionService)
        {
            this.navigationPaneViewModel = navigationPaneViewModel;
            this.filterViewModel = filterViewModel;
            this.dockManagerView = dockManagerView;
            this.shellService = shellService;
            this.entityService = entityService;
            this.selectionService = selectionService;
        }

        public void Initialize()
        {
        }

        public void Run()
        {
            var navigation = navigationPaneViewModel.Value;
            dockManagerView.Value.FindLayoutAnchorable("NavigationPane").Content = navigation.View;
            // Subscribed before ShowSavedPane, so a restored ActivePane also reaches Show.
            navigation.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(NavigationPaneViewModel.ActivePane))
                {
                    Show(navigation.ActivePane);
                }
            };
            navigation.ShowSavedPane();

            shellService.Commands["TitleLetter"] = new DelegateCommand(letter =>
            {
                Show(filterViewModel.Value);
                // Shows the filter pane first, then selects the letter. A null parameter passes
                // null to SelectLetter.
                filterViewModel.Value.SelectLetter(letter?.ToString());
            });

            entityService.PropertyChanged += (sender, e) =>
            {
                // Any change of Entities clears the filter of the library loaded before, and
                // refreshes the pane now shown against the new data.
                if (e.PropertyName == nameof(IEntityService.Entities))
                {
                    selectionService.Filter = null;
                    shownPane?.Refresh();
                }
            };
        }

        public void Shutdown()
        {
            // Checking IsValueCreated avoids creating the view model during shutdown only to save
            // it.
            if (navigationPaneViewModel.IsValueCreated)
            {
                navigationPaneViewModel.Value.SaveState();
            }
        }

        private void Show(FacetPaneViewModel pane)
        {
            // The facet pane may be hidden if the user closed it, so it is looked up in both the
            // visible and the hidden anchorables, then shown again.
            var anchorable = dockManagerView.Value.FindLayoutAnchorable(FacetPaneId) ?? dockManagerView.Value.FindLayoutAnchorableHidden(FacetPaneId);
            anchorable.Show();
            anchorable.Title = pane.Title;
            anchorable.Content = pane.View;
            shownPane = pane;
            // Refreshed on every show, so a pane switched back to shows current data.
            pane.Refresh();
        }
    }
}
