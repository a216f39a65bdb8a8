/*
 * Shows history entries in a list sorted by Key, newest first, once the control has loaded.
 * Refresh and ClearSelection both only drop the selection, and failures in the handlers are logged
 * rather than rethrown.
 */
#pragma warning disable CS1591

namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;

    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Resources.Properties;
    using SoltaRia.Controls;

    using NLog;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IHistoryPaneView))]
    public partial class HistoryPaneView : UserControl, IHistoryPaneView
    {
        private readonly Lazy<HistoryPaneViewModel> viewModel;

        public HistoryPaneView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The sort is applied to the list's item view, not to the source collection, so entries
        /// with larger keys come first without reordering the data.
        /// </summary>
        private void HistoryPaneViewLoaded(object sender, RoutedEventArgs e)
        {
            // Newest history entries come first. This adds a sort description on each Loaded, so a
            // repeated load adds another one.
            this.nodeHistory.Items.SortDescriptions.Add(nameof(FacetEntry.Key).CreateSortDescription(System.ComponentModel.ListSortDirection.Descending));
        }

        private void DtHistorySelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }

        }

        private void NodeHistorySelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        public void Refresh()
        {
            try
            {
                // Like ClearSelection, this only resets the selection to none.
                this.nodeHistory.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
                // Errors are written only when the NLog error level is enabled, and the method
                // returns normally either way.
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        /// <summary>
        /// Index -1 is the selector's value for no selection: SelectedItem becomes null, and
        /// SelectionChanged fires if an item was selected.
        /// </summary>
        public void ClearSelection()
        {
            try
            {
                this.nodeHistory.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }
    }
}
