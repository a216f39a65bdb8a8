/*
 * A WPF pane that shows authors two ways: a tree of top-level entries with their child entries,
 * and a list whose collection view is re-filtered and re-sorted on demand. Both read the author
 * entries of a view model that is fetched lazily on first use. When the pane is first loaded it
 * refreshes the filter, the list view and the tree once. Choosing a tree node sets the view
 * model's selected entry, and pressing Enter in the list asks the view model to show that author's
 * books.
 */
#pragma warning disable CS1591

namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;

    using SoltaRia.GALRILOR.Applications;
    using SoltaRia.GALRILOR.Applications.Services;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Presentation.Views.Controls;
    using SoltaRia.GALRILOR.Resources.Properties;
    using SoltaRia.Controls;

    using NLog;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAuthorsPaneView))]
    public partial class AuthorsPaneView : UserControl, IAuthorsPaneView
    {
        /// <summary>
        /// Not fetched in the constructor, so the view model is only resolved on first use, after
        /// the control is built and placed.
        /// </summary>
        private readonly Lazy<AuthorsPaneViewModel> viewModel;

        public AuthorsPaneView()
        {
            this.InitializeComponent();

            this.viewModel = new Lazy<AuthorsPaneViewModel>(() => this.GetViewModel<AuthorsPaneViewModel>());

            // Loading is the first point where the list's items source and the filter are ready,
            // so the initial refreshes wait for it.
            this.Loaded += AuthorsPaneView_Loaded;
        }

        private void AuthorsPaneView_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching first makes this setup run only for the first Loaded event, even if the
            // control is unloaded and loaded again.
            this.Loaded -= AuthorsPaneView_Loaded;
            this.filter.Refresh();
            this.RefreshCVS();
            this.SetItemsSource();
        }

        private void rootAuthors_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Anything that is not a FacetEntry, such as a null new value when the selection is
            // cleared, sets the selected entry to null.
            this.viewModel.Value.SelectedEntry = e.NewValue as FacetEntry;
        }

        /// <summary>
        /// Builds a new roots list on each call, so calling it again replaces the tree's items
        /// rather than adding to them.
        /// </summary>
        public void SetItemsSource()
        {
            try
            {
                // The tree fills once the view has its view model; with no authors it is left empty.
                if (this.viewModel.Value != null && this.viewModel.Value.Authors != null)
                {
                    // Top-level entries (the letters, or the authors when they are not
                    // grouped) have no parent; only these become tree roots.
                    List<FacetEntry> roots = this.viewModel.Value.Authors.Where(s => s.Parent == null).ToList();

                    foreach (FacetEntry root in roots)
                    {
                        // A failure while gathering one root's children is logged, and the loop
                        // goes on with the next root, so one bad entry does not empty the tree.
                        try
                        {
                            // Children are the authors whose parent is the root, in the view
                            // model's order. Contains keeps a repeated refresh from adding
                            // the same child twice.
                            List<FacetEntry> children = this.viewModel.Value.Authors.Where(s => s.Parent == root).ToList(); 

                            if (children.Count > 0)
                            {
                                foreach (FacetEntry child in children)
                                {
                                    if (!root.Children.Contains(child))
                                        root.Children.Add(child);
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            if (LogHelper.Log.IsErrorEnabled)
                                LogHelper.Log.Error(ex);
                        }
                    }

                    // Children are added to each root's own collection, so the tree needs only the
                    // roots as its source.
                    this.tvAuthors.ItemsSource = roots;
                }
                else
                {
                    // Clears the tree when there are no authors.
                    this.tvAuthors.ItemsSource = null;
                }

            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        /// <summary>
        /// Refreshing only rebuilds the tree; the list is refreshed separately through RefreshCVS.
        /// </summary>
        public void Refresh()
        {
            this.SetItemsSource();
        }

        /// <summary>
        /// Deselects the item through its tree container, then refreshes the items so the tree
        /// redraws without a highlighted node.
        /// </summary>
        public void ClearSelection()
        {
            try
            {
                this.tvAuthors.Focus();
                // With nothing selected, no container is found, and setting IsSelected on the next
                // line throws; the catch below logs that.
                TreeViewItem currentItem = (TreeViewItem)this.tvAuthors.ItemContainerGenerator.ContainerFromItem(tvAuthors.SelectedItem);
                currentItem.IsSelected = false;
                this.tvAuthors.Items.Refresh();
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        /// <summary>
        /// Re-applies the filter, sort and grouping of the list's default collection view after any
        /// of them has changed; if the view is not a ListCollectionView, nothing happens.
        /// </summary>
        public void RefreshCVS()
        {
            try
            {
                ListCollectionView view = CollectionViewSource.GetDefaultView(listview.ItemsSource) as ListCollectionView;
                if (view != null) view.Refresh();
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        /// <summary>
        /// The group and sort toggles only need the view re-evaluated, since the view reads their
        /// state when it refreshes.
        /// </summary>
        private void tbGroup_Click(object sender, RoutedEventArgs e)
        {
            this.RefreshCVS();
        }

        private void filter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only text typed while the filter has focus refreshes the list; text changed from
            // code does not.
            if (this.filter.HasFocus)
                this.RefreshCVS();
        }

        private void tbSort_Click(object sender, RoutedEventArgs e)
        {
            this.RefreshCVS();
        }

        private void listview_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Enter with nothing selected, or with an item that is not a FacetEntry, leaves the
            // key unhandled.
            if (e.Key == Key.Enter)
            {
                if (this.listview.SelectedItem != null)
                {
                    var selectedFacet = this.listview.SelectedItem as FacetEntry;

                    if (selectedFacet != null)
                    {
                        // Enter shows the books of the selected author, and the key is consumed
                        // only when that is done.
                        bool shown = this.viewModel.Value.ShowBooks(selectedFacet);
                        if (shown)
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
        }
    }
}
