/*
 * Provides the series list pane as a MEF-exported view, with a new instance made for each import.
 * Its view model is looked up only when a handler first needs it. On load, the list selects the
 * series of the currently selected book, or its first row when there is no such series. Callers
 * can clear the selection or reapply the sort, and each edit of the filter text refreshes the
 * list's default collection view. Arrow keys are swallowed before the list can act on them.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;
using SoltaRia.GALRILOR.Applications.ViewModels;
using System.Windows.Data;
using SoltaRia.GALRILOR.Presentation.Services;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for SeriesPaneView.xaml
    /// </summary>
    [Export(typeof(ISeriesPaneView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class SeriesPaneView : UserControl, ISeriesPaneView
    {
        #region Attributes
        /// <summary>
        /// Lazy, so the WAF view helper lookup happens at first use rather than during
        /// construction; every member below reaches the view model through Value.
        /// </summary>
        private readonly Lazy<SeriesPaneViewModel> viewModel;
        #endregion
        #region Constructor
        public SeriesPaneView()
        {
            InitializeComponent();
            this.viewModel = new Lazy<SeriesPaneViewModel>(() => this.GetViewModel<SeriesPaneViewModel>());
        }

        #endregion

        #region event-trigger methodss

        private void SeriesPaneView_Loaded(object sender, RoutedEventArgs e)
        {
            // A book with a null SeriesId is treated like no book at all, so the first row is
            // selected. Otherwise SelectedValue matches the id against the values of the list's
            // items.
            if (this.viewModel.Value.SelectedBook == null || this.viewModel.Value.SelectedBook.SeriesId == null)
                this.listview.SelectedIndex = 0;
            else
                this.listview.SelectedValue = this.viewModel.Value.SelectedBook.SeriesId;
        }

        public void Refresh()
        {
        }
        #endregion
        #region publish methods
        
        public void ClearSelection()
        {
            // The null check lets callers clear the selection without knowing whether the named
            // list has been created yet.
            if(listview != null)
                listview.UnselectAll();
        }
        public void RefreshCVS()
        {
            // The sort goes through Items, so it applies to the list's own view and is keyed on
            // the list's DisplaySortMemberPath.
            if(this.listview != null)
            {
                this.listview.Items.SortDescriptions.Clear();
                // Any existing sort is cleared first so that only one sort key stays active. The
                // direction is descending only when the sort button says so.
                this.listview.Items.SortDescriptions.Add(new SortDescription(listview.DisplaySortMemberPath, this.viewModel.Value.SortDescending == false ? ListSortDirection.Ascending : ListSortDirection.Descending));
            }
        }
        #endregion

        /// <summary>
        /// Filtra la vista en pantalla de acuerdo al término buscado
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // GetDefaultView returns the shared view the list displays, so refreshing it reruns
            // that view's filter over every item.
            System.ComponentModel.ICollectionView itemsViewOriginal = System.Windows.Data.CollectionViewSource.GetDefaultView(this.listview.ItemsSource);
            //Refreshing the filter on each text change.
            itemsViewOriginal.Refresh();
        }

        private void tbSort_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Marking the four arrow keys handled in the preview phase stops the list from moving its
        /// selection by keyboard. Other keys pass through unchanged.
        /// </summary>
        private void listview_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Down:
                case Key.Up:
                case Key.Left:
                case Key.Right:
                    e.Handled = true;
                    break;
            }
        } 
    }
}
