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
    using SoltaRia.GALRILOR.Applications.Constants;
    using SoltaRia.GALRILOR.Applications.Services;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Domain.Core;
    using SoltaRia.GALRILOR.Presentation.Views.Controls;
    using SoltaRia.GALRILOR.Resources.Constants;
    using SoltaRia.Controls;

    using NLog;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IGenresPaneView))]
    public partial class GenresPaneView : UserControl, IGenresPaneView
    {
        private readonly Lazy<GenresPaneViewModel> viewModel;

        private CollectionViewSource cvs;

        public GenresPaneView()
        {
            this.InitializeComponent();

            this.viewModel = new Lazy<GenresPaneViewModel>(() => this.GetViewModel<GenresPaneViewModel>());

            this.Loaded += GenresPaneViewLoaded;
        }

        private void GenresPaneViewLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= GenresPaneViewLoaded;
            this.filter.Refresh();

            // The collection view source lives in the tree's resources and exists only after load,
            // so RefreshCVS must not run before this line.
            this.cvs = this.nodeGenre.Resources["cvsGenre"] as CollectionViewSource;
            this.RefreshCVS();
        }

        private void NodeGenreSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            FacetEvents.RaiseFacetGenreSelected(this, EventArgs.Empty);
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
                TreeViewItem currentItem = (TreeViewItem)this.nodeGenre.ItemContainerGenerator.ContainerFromItem(nodeGenre.SelectedItem);
                currentItem.IsSelected = false;
                this.nodeGenre.Items.Refresh();
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsDebugEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        public void RefreshCVS()
        {
            try
            {
                // The filter always requires a source and the Genre category; the text term is
                // added only when the filter box has text.
                Expression<Func<GALRILORFacet, bool>> expr = f => !f.Source.IsNull();
                expr = expr.And(f => f.Category == GALRILORCategoryFacet.Genre);

                if (this.filter.Text.HasText())
                    expr = expr.And(f => f.TermNameContains(this.filter.Text));

                ICollection items = this.viewModel.Value.Facets;
                // The source is reassigned only when it changed, so the view is not rebuilt on
                // each refresh.
                if (cvs.Source != items)
                    cvs.Source = items;

                ListCollectionView view = cvs.View as ListCollectionView;
                // The expression filter can be applied only to a FlatObservableCollection; for any
                // other source the view keeps its current filter.
                if (view != null && items is FlatObservableCollection<GALRILORFacet> && expr != null)
                    view.Filter = (items as FlatObservableCollection<GALRILORFacet>).ApplyFilter(expr);

                if (cvs.View != null)
                    cvs.View.Refresh();
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsDebugEnabled)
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
            FacetEvents.FilterPaneFacetRefresh(this, EventArgs.Empty);
        }

        private void EventSetter_OnHandler(object sender, RequestBringIntoViewEventArgs e)
        {
            // Handling RequestBringIntoView keeps the tree from scrolling sideways when an item is
            // selected.
            e.Handled = true;//cancel horizontal scrolling on TreeView
        }
    }
}
