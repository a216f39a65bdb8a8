/*
 * Shows the book list in a DataGrid named listview; MEF exports it as IDataGridPresenter, and the
 * BookListViewModel is resolved lazily from the control. It takes over column sorting: the control
 * sorts Title itself, blocks sorting on the authors and publisher columns, and leaves every other
 * column to the grid's default sort. Keyboard handling swallows F11, sends Alt+F4 to the
 * application's close command, and changes the selection on Ctrl+Up and Right. Row headers show
 * 1-based row numbers. A popup shows or hides columns by setting their width to 80 or 0.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.IO;
    using System.Xaml;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Waf.Applications;
    using System.Windows.Media.Effects;

    using NLog;

    using SoltaRia.GALRILOR.Applications.Properties;
    using SoltaRia.GALRILOR.Resources;
    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Domain;
    using SoltaRia.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using System.ComponentModel;

    /// <summary>
    /// Interaction logic for DataGrid.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IDataGridPresenter))]
    public partial class DataGridPresenter : UserControl, IDataGridPresenter
    {
        private readonly Lazy<BookListViewModel> viewModel;

        public DataGridPresenter()
        {
            InitializeComponent();
            // The view model is looked up only on first use, which here means the Alt+F4 handling.
            viewModel = new Lazy<BookListViewModel>(() => ViewHelper.GetViewModel<BookListViewModel>(this));
            // The handler is attached in the constructor, so it is in place before the user can
            // click any column header.
            listview.Sorting += listview_Sorting;
        }

        #region Implementation of IView

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
        #endregion
        #region IDataGridView Members
        private void DataGrid_Loaded(object sender, RoutedEventArgs e)
        {
        }

        public void UpdateSort()
        {
        }


        /// <summary>
        /// Occurs when this listview's items' container generator changes status
        /// </summary>
        private void ItemContainerGeneratorStatusChanged(object sender, EventArgs e)
        {
        }
        public void FocusFirstControl()
        {
            listview.Focus();
        }

        public void SelectBook(object selecteditem)
        {
            // The item must be one of the grid's items. ScrollIntoView then brings its row on
            // screen.
            listview.SelectedItem = selecteditem;
            listview.ScrollIntoView(selecteditem);
        }

        public void SelectAll()
        {
            listview.SelectAll();
        }



        #endregion
        private void listview_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // The direction toggles. An unsorted or descending column becomes ascending, and an
            // ascending column becomes descending.
            ListSortDirection direction = (e.Column.SortDirection != ListSortDirection.Ascending) ? ListSortDirection.Ascending : ListSortDirection.Descending;
           
            // Only bound columns with a Binding yield a path. Template columns get a null path and
            // fall to the default case.
            DataGridBoundColumn boundColumn = e.Column as DataGridBoundColumn;
            Binding binding = boundColumn != null ? boundColumn.Binding as Binding : null;
            string s = (binding != null && binding.Path != null) ? binding.Path.Path : null;
            
            switch (s)
            {
                case "Title":
                    // Clearing first makes Title the only sort key, instead of adding it on top of
                    // earlier keys.
                    listview.Items.SortDescriptions.Clear();
                    listview.Items.SortDescriptions.Add(new SortDescription("Title", direction));
                    e.Column.SortDirection = direction;
                    // Marking the event handled stops the grid from applying its own sort as well.
                    e.Handled = true;
                    break;

                // These columns are marked handled without sorting, so clicking their headers
                // changes nothing.
                case "AuthorsLine": e.Handled = true; break;
                case "Publisher.Name": e.Handled = true; break;
                // Columns not named above keep the grid's built-in sort.
                default: e.Handled = false; break;
            }
        }

        private void lvFindedItems_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }
        private void MenuItem_Click(Object sender, RoutedEventArgs e)
        {

        }

        public void OpenColumnsView()
        {
            // The popup opens below the grid and stays open when the user clicks elsewhere. Each
            // call toggles it.
            popColumns.PlacementTarget = listview;
            popColumns.Placement = PlacementMode.Bottom;
            popColumns.StaysOpen = true;
            popColumns.IsOpen = !popColumns.IsOpen;
        }     
        #region Display Columns

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            popColumns.IsOpen = false;
        }
        private void btnShow_Click(object sender, RoutedEventArgs e)
        {
            if (icColumnList.SelectedItem != null)
            {
                // Only a hidden, zero-width column gets the width 80. A column that is already
                // visible keeps its width.
                if (((DataGridColumn)icColumnList.SelectedItem).Width == 0.0)
                    ((DataGridColumn)icColumnList.SelectedItem).Width = 80;
            }
        }
        private void btnHide_Click(object sender, RoutedEventArgs e)
        {
            // Width 0 hides the column while it stays in the grid's Columns list.
            if (icColumnList.SelectedItem != null)
            {
                ((DataGridColumn)icColumnList.SelectedItem).Width = 0.0;
            }
        }

        private bool HasAnyDisplayed(DataGridColumn c)
        {
            // A column counts as displayed when its width is non-zero, the same rule the show and
            // hide buttons use.
            return c.Width != 0.0;
        }

        #endregion

        private void listview_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // F11 is marked handled, so the grid takes no action on it.
            if (e.Key == Key.F11)
            {
                e.Handled = true;
            }
            else if (e.KeyboardDevice.Modifiers == ModifierKeys.Alt && e.Key == Key.F4)
            {
                // The close command runs only when its CanExecute allows it, and only when Alt is
                // the sole modifier held.
                if (((IApplicationCommands)viewModel.Value.ApplicationCommands).CloseCommand.CanExecute(sender))
                {
                    ((IApplicationCommands)viewModel.Value.ApplicationCommands).CloseCommand.Execute(null);
                }
            }

            else if (e.Key == Key.Up && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
            {
                if (listview.SelectedItems.Count >= 1)
                {
                    listview.UnselectAll();
                    // Ctrl+Up clears the selection and selects the first row.
                    listview.SelectedIndex = 0;
                }
            }
            // The Left and Right checks sit outside the else-if chain above, so they run after it.
            // Neither one marks the key as handled.
            if (e.Key == Key.Left)
            {
                if (listview.SelectedItems.Count >= 1)
                {
                    var selitem = listview.SelectedItem;
                    listview.SelectedItem = selitem;
                }


            } 
            if (e.Key == Key.Right)
            {
                if (listview.SelectedItems.Count >= 1)
                {
                    // SelectedIndex is the first selected row. For example, with 10 rows and index
                    // 9 the test is 10 < 10, which fails, so the last row stays selected.
                    int index = listview.SelectedIndex;
                    if (index + 1 < listview.Items.Count)
                    {
                        listview.UnselectAll();
                        var item = listview.Items[index + 1];
                        listview.SelectedItem = item;
                    }
                }


            }
        }
        private void listview_LoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the headers start at 1. LoadingRow also fires when a row
            // is reused, so reused rows get their new number.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

    }
}
