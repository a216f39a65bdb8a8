/*
 * Shows publishers in a list and refreshes its default collection view on first load, on sort
 * clicks and while the user types in the filter box. Enter with a selected item writes that item
 * back through the SelectedItem binding. Refresh and ClearSelection only deselect, and errors are
 * logged and swallowed.
 */
#pragma warning disable CS1591

namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.Controls;

    using NLog;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IPublishersPaneView))]
    public partial class PublisherPaneView : UserControl, IPublishersPaneView
    {
        private readonly Lazy<PublishersPaneViewModel> viewModel;

        public PublisherPaneView()
        {
            this.InitializeComponent();

            // This view model is never assigned, so the pane works only through its bindings.
            this.Loaded += PublisherPaneViewLoaded;
        }

        private void PublisherPaneViewLoaded(object sender, RoutedEventArgs e)
        {
            // Removed on first run, so later Loaded events, such as after the control is
            // re-parented, do not refresh again.
            this.Loaded -= PublisherPaneViewLoaded;

            this.RefreshCVS();
        }

        public void Refresh()
        {
            try
            {
                // Refresh only clears the selection; RefreshCVS is the method that refreshes the
                // view.
                this.listview.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        public void ClearSelection()
        {
            try
            {
                this.listview.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        public void RefreshCVS()
        {
            try
            {
                // The default view is shared by every binding to this source, so refreshing it
                // re-applies its filter and sort. With no ItemsSource, or with a view that is not
                // a ListCollectionView, nothing is refreshed.
                ListCollectionView view = CollectionViewSource.GetDefaultView(listview.ItemsSource) as ListCollectionView;
                if (view != null) view.Refresh();
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        private void FilterTextChanged(object sender, TextChangedEventArgs e)
        {
            // Text set from code while the box lacks focus does not trigger a refresh.
            if (this.filter.HasFocus)
                this.RefreshCVS();
        }

        private void TbSortClick(object sender, RoutedEventArgs e)
        {
            this.RefreshCVS();
        }

        private void ListviewPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (this.listview.SelectedItem != null)
                {
                    // UpdateSource pushes the selected item to the bound property now, whatever
                    // its update trigger. A null expression means SelectedItem is not data-bound,
                    // and the push is skipped.
                    BindingExpression be =
                        BindingOperations.GetBindingExpression(this.listview, ListView.SelectedItemProperty);

                    if (be != null) be.UpdateSource();

                    e.Handled = true;
                }
            }
        }
    }
}
