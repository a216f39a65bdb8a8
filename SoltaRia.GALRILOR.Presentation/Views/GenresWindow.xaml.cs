/*
 * Genre tree picker whose code-behind keeps the tree's selection and the GenreListViewModel's
 * SelectedItem in step. Selections made in the tree are written to the view model. Genres found by
 * the view model, on a new DataContext, through the filter box or through SelectItem, are revealed
 * by setting IsExpanded on their ancestors and IsSelected on the genre. Double click or Enter runs
 * SelectItemCommand once a genre is selected, and toolbar buttons expand or collapse the tree by
 * walking its item containers.
 */
using System;
using System.Windows;
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Views;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications;
using SoltaRia.GALRILOR.Applications.ViewModels;
using System.Windows.Input;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [Export(typeof(IGenreTreeView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class GenresWindow : Window, IGenreTreeView
    {

        private GenreListViewModel ViewModel
        {
            // Read from DataContext on every access, so it is null until a GenreListViewModel is
            // set and follows any later replacement.
            get { return DataContext as GenreListViewModel; }
        }
        public GenresWindow()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Shows the genre the view model has selected.
        /// </summary>
        private void GenresWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // With no view model, or no genre selected, Search gets null and changes nothing.
            Genre selectedGenre = ViewModel?.SelectedItem;

            Search(selectedGenre);
        }

        private void Tv_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (ViewModel != null)
                ViewModel.SelectedItem = e.NewValue as Genre;
        }


        private void GenresWindow_Selected(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Enter picks the selected genre and is swallowed so the TreeView does not act on it;
        /// other keys pass through.
        /// </summary>
        private void lv_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                lv_MouseDoubleClick(sender, e);
            }
            else
            {
                e.Handled = false;
            }
        }

        #region Genres
        private void txtFilter_TextChanged(object sender, TextChangedEventArgs e)
        {
            // When FilterGenre returns null, Search leaves the current selection unchanged.
            Genre genre = ViewModel?.FilterGenre(txtFilter.txtMain.Text);
            Search(genre);
        }
        /// <summary>
        /// Opens the genre's parents and selects it; the tree items are bound to the genres'
        /// IsExpanded and IsSelected.
        /// </summary>
        public void Search(SoltaRia.GALRILOR.Domain.Genre genre)
        {
            if (genre == null)
                return;
            // Walks up to the root; for a genre C under B under A, A and B are expanded and C is
            // selected.
            for (Genre parent = genre.ParentGenre; parent != null; parent = parent.ParentGenre)
                parent.IsExpanded = true;
            genre.IsSelected = true;
        }

        public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }
        #endregion


        /// <summary>
        /// Picks the selected genre and closes the list.
        /// </summary>
        private void lv_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            // The command gets a null parameter, and nothing runs while no genre is selected.
            if (ViewModel?.SelectedItem != null)
                ViewModel.SelectItemCommand.Execute(null);
        }

        public void Refresh()
        {
            tv.Items.Refresh();
        }

        public void SelectItem(SoltaRia.GALRILOR.Domain.Genre genre)
        {
            Search(genre);
        }

        private void tv_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
        }

        #region Expand & collapse
        private void tsbtnExpandAll_Click(object sender, RoutedEventArgs e)
        {
            ExpandAll();
        }

        private void tsbtnCollapseAll_Click(object sender, RoutedEventArgs e)
        {
            CollapseAll();
        }

        private void tsbtnCollapseRoot_Click(object sender, RoutedEventArgs e)
        {
            CollapseTopLevel();
        }

        private void ExpandAll()
        {
            ApplyActionToAllTreeViewItems(itemsControl => itemsControl.IsExpanded = true, tv);
        }

        private void CollapseAll()
        {
            ApplyActionToAllTreeViewItems(itemsControl => itemsControl.IsExpanded = false, tv);
        }

        private void CollapseTopLevel()
        {
            foreach (object item in tv.Items)
            {
                // Items may be TreeViewItems themselves or data items whose container comes from
                // the generator; items with no generated container yet are skipped.
                TreeViewItem treeViewItem = item as TreeViewItem ?? tv.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (treeViewItem != null)
                    treeViewItem.IsExpanded = false;
            }
        }

        private void ApplyActionToAllTreeViewItems(Action<TreeViewItem> itemAction, ItemsControl itemsControl)
        {
            foreach (object item in itemsControl.Items)
            {
                TreeViewItem treeViewItem = item as TreeViewItem ?? itemsControl.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (treeViewItem == null)
                    continue;

                itemAction(treeViewItem);
                // UpdateLayout after the action lets an item that was just expanded generate its
                // child containers, so the recursive call can find them; children never generated
                // are skipped.
                treeViewItem.UpdateLayout();
                // Recursion goes depth first through every generated level of the tree.
                ApplyActionToAllTreeViewItems(itemAction, treeViewItem);
            }
        }
        #endregion

        private void Export_Click(object sender, RoutedEventArgs e)
        {
        }






    }
}
