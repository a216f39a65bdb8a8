/*
 * Shows genre facets in a tree whose items come from a CollectionViewSource kept in the tree's
 * resources. The view model is looked up lazily. On load the source is fetched and bound to the
 * view model's Facets collection. After that, filter typing, sort clicks and outside Refresh calls
 * all go through RefreshCVS, which re-points the source if needed and refreshes the view.
 * Selecting a node hands the FacetEntry, or null, to the view model, while the refresh button asks
 * the view model itself to reload.
 */
#pragma warning disable CS1591

namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;

    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.Services;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Presentation.Views.Controls;
    using SoltaRia.Controls;

    using NLog;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IGenresPaneView))]
    public partial class GenresPaneView : UserControl, IGenresPaneView
    {
        /// <summary>
        /// Lazy, so the view model is resolved only on first read, after the constructor has
        /// finished.
        /// </summary>
        private readonly Lazy<GenresPaneViewModel> viewModel;

        /// <summary>
        /// Null until the Loaded handler sets it; a RefreshCVS before then throws on cvs.Source,
        /// and the exception is only logged.
        /// </summary>
        private CollectionViewSource cvs;

        public GenresPaneView()
        {
            this.InitializeComponent();

            this.viewModel = new Lazy<GenresPaneViewModel>(() => this.GetViewModel<GenresPaneViewModel>());

            this.Loaded += GenresPaneViewLoaded;
        }

        private void GenresPaneViewLoaded(object sender, RoutedEventArgs e)
        {
            // Detached on first run, so a later Loaded does not fetch the source and refresh
            // again.
            this.Loaded -= GenresPaneViewLoaded;
            this.filter.Refresh();

            // The collection view source lives in the tree's resources and exists only after load,
            // so RefreshCVS must not run before this line.
            this.cvs = this.nodeGenre.Resources["cvsGenre"] as CollectionViewSource;
            this.RefreshCVS();
        }

        /// <summary>
        /// A cleared selection, or an item that is not a FacetEntry, sets SelectedEntry to null.
        /// </summary>
        private void NodeGenreSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.viewModel.Value.SelectedEntry = e.NewValue as FacetEntry;
        }

        public void Refresh()
        {
            this.RefreshCVS();
        }

        public void ClearSelection()
        {
            try
            {
                this.nodeGenre.Focus();
                // When nothing is selected the container is null, so setting IsSelected throws and
                // the catch logs it instead of clearing anything.
                TreeViewItem currentItem = (TreeViewItem)this.nodeGenre.ItemContainerGenerator.ContainerFromItem(nodeGenre.SelectedItem);
                currentItem.IsSelected = false;
                this.nodeGenre.Items.Refresh();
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
                // The view model narrows the genres to the text of the filter box.
                ICollection items = this.viewModel.Value.Facets;
                // The source is reassigned only when it changed, so the view is not rebuilt on
                // each refresh.
                if (cvs.Source != items)
                    cvs.Source = items;

                // View stays null while Source is null, so a missing Facets collection skips the
                // refresh.
                if (cvs.View != null)
                    cvs.View.Refresh();
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        private void FilterTextChanged(object sender, TextChangedEventArgs e)
        {
            if (this.filter.HasFocus)
                this.RefreshCVS();
        }

        private void TbSortClick(object sender, RoutedEventArgs e)
        {
            this.RefreshCVS();
        }

        private void RefreshButton_OnClick(object sender, RoutedEventArgs e)
        {
            this.viewModel.Value.Refresh();
        }

        private void EventSetter_OnHandler(object sender, RequestBringIntoViewEventArgs e)
        {
            // Handling RequestBringIntoView keeps the tree from scrolling sideways when an item is
            // selected.
            e.Handled = true;//cancel horizontal scrolling on TreeView
        }
    }
}
