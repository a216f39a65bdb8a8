/*
 * Dialog over an AuthorListViewModel that keeps a typed reference to the view model whenever the
 * DataContext changes, then forwards user actions to it. A double click or the Enter key runs
 * SelectItemCommand with the list control itself as parameter, and each selection change hands the
 * list's current SelectedItems to the view model. The export attributes give each import of
 * IAuthorListView a new window.
 */
using System.Windows;
using System.ComponentModel.Composition;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.ViewModels;
using System.Windows.Input;
using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [Export(typeof(IAuthorListView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class AuthorsWindow : Window, IAuthorListView
    {
        private AuthorListViewModel viewModel;

        public AuthorsWindow()
        {
            this.InitializeComponent();
        }

        private void AuthorsWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The as cast yields null when the new DataContext is of another type.
            viewModel = DataContext as AuthorListViewModel;
        }

        private void lv_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            if (viewModel.SelectItemCommand.CanExecute(lv))
                viewModel.SelectItemCommand.Execute(lv);
        }

        /// <summary>
        /// Handlers added through the interface are dropped, so they are never raised.
        /// </summary>
        event RoutedEventHandler IItemsView.Loaded
        {
            add { }
            remove { }
        }
        void IItemsView.Close()
        {
            Close();
        }


        public void Refresh()
        {
            lv.Items.Refresh();
        }


        private void DataGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            viewModel.UpdateSelectedItems(lv.SelectedItems);
        }
        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        private void lv_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (viewModel.SelectItemCommand.CanExecute(lv))
                    viewModel.SelectItemCommand.Execute(lv);
                // Enter is marked handled whether or not the command could run, so the list does
                // not act on it as well.
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }

        public void FocusFirstControl()
        {
            txtFilter.txtMain.Focus();
        }



    }
}
