/*
 * A WPF navigation pane made of outlook-style items, where choosing an item records it in the view
 * model and asks the view model to show a view named by the item's caption. Which item is active
 * and whether the pane is expanded are kept in user settings: LoadState restores them from the
 * constructor and SaveState writes them back. Stored pane numbers count from 1, so a value of 0
 * means none has been saved yet. When the data context changes, and on Refresh, the view model's
 * recorded item is selected again.
 */
#pragma warning disable CS1591

namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Resources;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Presentation.Properties;
    using SoltaRia.GALRILOR.Presentation.Views.Controls;
    using SoltaRia.Controls;

    using Res = SoltaRia.GALRILOR.Resources.Properties.Resources;

    using NLog;

    [Export(typeof(INavigationPaneView))]
    public partial class NavigationPaneView : UserControl, INavigationPaneView
    {
        /// <summary>
        /// Null until the data context is a NavigationPaneViewModel.
        /// </summary>
        public NavigationPaneViewModel ViewModel
        {
            get
            {
                return this.DataContext as NavigationPaneViewModel;
            }
        }

        public NavigationPaneView()
        {
            this.InitializeComponent();
            // Restoring state before the selection handler is attached keeps the restored
            // selection from calling the view model, which may not exist yet.
            this.LoadState();

            this.outlookPane.SelectionChanged += this.outlookPane_SelectionChanged;
            this.DataContextChanged += this.NavigationPaneView_DataContextChanged;
            this.Loaded += NavigationPaneView_Loaded;
        }

        private void NavigationPaneView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A new view model has no item yet: the pane restored from the settings stays chosen.
            if (this.ViewModel != null && this.ViewModel.SelectedFacetPaneItem != null)
                this.outlookPane.SelectedItem = this.ViewModel.SelectedFacetPaneItem;
        }

        public void LoadState()
        {
            // A stored 0 means no pane was saved, so the first pane is opened expanded.
            if (Settings.Default.iPaneActivated == 0)
            {
                this.SetPane();
            }
            else
            {
                this.outlookPane.IsExpanded = Settings.Default.iIsExpanded;
                // Pane numbers count the items of the outlook pane from 1; each item has its own
                // caption and caption template ("caption_1", "caption_2" and so on).
                this.outlookPane.SelectedIndex = Settings.Default.iPaneActivated - 1;
            }
        }

        private void s_LayoutUpdated(object sender, EventArgs e)
        {
        }

        private void s_Loaded(object sender, RoutedEventArgs e)
        {
            // Hides the pane's header strip of tabs if a TabPanel named HeaderPanel is found, so
            // the outlook items alone are used for switching.
            var header = this.outlookPane.ParentOfType<TabPanel>("HeaderPanel");
            if (!header.IsNull())
                header.Visibility = Visibility.Collapsed;
        }

        public void SaveState()
        {
            // Example: the third item has index 2 and is stored as 3. With no selection (index
            // -1), the previously stored value is kept.
            if (this.outlookPane.SelectedIndex >= 0)
                Settings.Default.iPaneActivated = this.outlookPane.SelectedIndex + 1;

            Settings.Default.iIsExpanded = this.outlookPane.IsExpanded;
        }

        private void NavigationPaneView_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes this run only on the first load.
            this.Loaded -= NavigationPaneView_Loaded;

            this.LayoutUpdated += new EventHandler(s_LayoutUpdated);
            this.s_LayoutUpdated(null, null);
        }

        public void DetachContent()
        {
            // The cast below assumes the root content is a Grid.
            if (this.Content == null) return;

            var contentGrid = (Grid)this.Content;
            // Removing the pane from the grid frees it from its parent so it can be placed in
            // another container.
            contentGrid.Children.Remove(this.outlookPane);
        }

        private void outlookPane_SelectionChanged(object sender, EventArgs e)
        {
            var selectedItem = this.outlookPane.SelectedItem as OutlookPaneItem;
            if (selectedItem != null)
            {
                var viewModel = this.ViewModel;
                if (viewModel != null)
                {
                    string item = selectedItem.Caption;
                    // Items with an empty caption neither change the view model's selection nor
                    // open a view.
                    if (item.HasText())
                    {
                        viewModel.SelectedFacetPaneItem = selectedItem;

                        // The caption is what the view model receives to pick the view to show.
                        viewModel.ShowAnchorableView(item);
                    }
                }
            }
        }

        public void Refresh()
        {
            // If the view model has no recorded item, this clears the pane's selection.
            if (this.ViewModel != null)
                this.outlookPane.SelectedItem = this.ViewModel.SelectedFacetPaneItem;
        }

        /// <summary>
        /// The default state: the pane is expanded with its first item active.
        /// </summary>
        public void SetPane()
        {
            this.outlookPane.IsExpanded = true;
            this.outlookPane.SelectedIndex = 0;
        }
    }
}
