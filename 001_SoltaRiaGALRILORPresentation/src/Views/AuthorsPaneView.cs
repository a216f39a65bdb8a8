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
    using SoltaRia.GALRILOR.Applications.Constants;
    using SoltaRia.GALRILOR.Applications.Services;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Domain.Core;
    using SoltaRia.GALRILOR.Presentation.Views.Controls;
    using SoltaRia.GALRILOR.Resources.Constants;
    using SoltaRia.GALRILOR.Resources.Properties;
    using SoltaRia.Controls;

    using NLog;

    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IAuthorsPaneView))]
    public partial class AuthorsPaneView : UserControl, IAuthorsPaneView
    {
        private readonly Lazy<AuthorsPaneViewModel> viewModel;

        public AuthorsPaneView()
        {
            this.InitializeComponent();

            // The view model is resolved on first use, after the view is built, so the DataContext
            // can be set before it is read.
            this.viewModel = new Lazy<AuthorsPaneViewModel>(() => this.GetViewModel<AuthorsPaneViewModel>());

            this.Loaded += AuthorsPaneView_Loaded;
        }

        private void AuthorsPaneView_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself so reloading the control, for example when it is
            // re-docked, does not rebuild the tree again.
            this.Loaded -= AuthorsPaneView_Loaded;
            this.filter.Refresh();
            this.RefreshCVS();
            this.SetItemsSource();
        }

        private void rootAuthors_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            FacetEvents.RaiseFacetAuthorSelected(this, EventArgs.Empty);
        }

        public void SetItemsSource()
        {
            try
            {
                // The tree fills only once the view model has been created elsewhere; until then,
                // or with no authors, the tree is left empty.
                if (this.viewModel.IsValueCreated && this.viewModel.Value.Authors != null)
                {
                    // Change notifications are held back while the children lists and the entry
                    // are changed, so bound views do not update after each change.
                    using (this.viewModel.Value.Entry.SuppressChangeNotifications())
                    {
                        // Top-level authors are those with no child info or zero child rows; only
                        // these become tree roots.
                        List<GALRILORAuthor> authors1 = this.viewModel.Value.Authors.Where(s => s.ChildrenInfo == null || s.ChildrenInfo.Rows == 0).ToList();

                        foreach (GALRILORAuthor author1 in authors1)
                        {
                            try
                            {
                                GALRILORAuthor author = author1;
                                // Children are authors with child info whose ParentID matches the
                                // root's AuthorID. Contains keeps a repeated refresh from adding
                                // the same child twice.
                                List<GALRILORAuthor> authors2 = this.viewModel.Value.Authors.Where(s => s.ChildrenInfo != null && s.ParentID == author.AuthorID).ToList(); 

                                if (authors2.Count > 0)
                                {
                                    foreach (GALRILORAuthor author2 in authors2)
                                    {
                                        if (!author.Children.Contains(author2))
                                            author.Children.Add(author2);
                                    }
                                }

                                if (author.Children.Count > 0)
                                {
                                    // Each root's children are sorted by name, ascending.
                                    author.Children.Sort(MetadataInfo.NamePropertyName, System.ComponentModel.ListSortDirection.Ascending);
                                }

                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Roots are ordered by name before they go to the entry and to the tree.
                        IQueryable<GALRILORAuthor> authors = authors1.OrderBy(s => s.Name).AsQueryable();

                        // With no roots, neither the entry nor the tree is updated, so the
                        // previous items stay on show.
                        if (authors1.Count > 0)
                        {
                            this.viewModel.Value.Entry.SetCountAndItems(authors, authors.Count(), MetadataInfo.NamePropertyName, System.ComponentModel.ListSortDirection.Ascending);
                            this.tvAuthors.ItemsSource = authors1;
                        }
                    }
                }
                else
                {
                    this.tvAuthors.ItemsSource = null;
                }

            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsDebugEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        public void Refresh()
        {
            this.SetItemsSource();
        }

        public void ClearSelection()
        {
            try
            {
                this.tvAuthors.Focus();
                // With nothing selected, or with the container not yet made, the cast or the
                // IsSelected call throws and the exception ends in the log handler.
                TreeViewItem currentItem = (TreeViewItem)this.tvAuthors.ItemContainerGenerator.ContainerFromItem(tvAuthors.SelectedItem);
                currentItem.IsSelected = false;
                // The refresh redraws the items so the cleared selection shows.
                this.tvAuthors.Items.Refresh();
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
                ListCollectionView view = listview.Items as ListCollectionView;
                if (view != null) view.Refresh();
            }
            catch (Exception ex)
            {
                if (LogHelper.Log.IsDebugEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        private void tbGroup_Click(object sender, RoutedEventArgs e)
        {
            this.RefreshCVS();
        }

        private void filter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only typing by the user refreshes the view; setting the text from code while the box
            // has no focus does not.
            if (this.filter.HasFocus)
                this.RefreshCVS();
        }

        private void tbSort_Click(object sender, RoutedEventArgs e)
        {
            this.RefreshCVS();
        }

        private void listview_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (this.listview.SelectedItem != null)
                {
                    var selectedFacet = this.listview.SelectedItem as GALRILORAuthor;

                    if (selectedFacet != null)
                    {
                        // Enter runs the navigation plan for the selected author, and the key is
                        // consumed only when the plan reports success.
                        bool planDone = AppHost.GALRILORHelper.Plan.Perform(GALRILORConstants.GALRILORPlan.NavigationPlan, selectedFacet, MetadataInfo.AuthorPropertyName);
                        if (planDone)
                        {
                            e.Handled = true;
                        }
                    }
                }
            }
        }
    }
}
