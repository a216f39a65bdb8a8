/*
 * A WPF pane that lists file extensions from a collection view source. Its filter event drops
 * entries with no extension name. Enter in the list pushes the current selection to the list's
 * bound source. Both Refresh and ClearSelection just clear the list's selection.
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
    [Export(typeof(IExtensionPaneView))]
    public partial class ExtensionPaneView : UserControl, IExtensionPaneView
    {
        public ExtensionPaneView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs for each item when the collection view source filters, so exceptions are caught
        /// here to keep one item from stopping the whole pass.
        /// </summary>
        private void cvsExt_Filter(object sender, FilterEventArgs e)
        {
            try
            {
                // Entries that are not FacetEntry get a null extension, so they are filtered out
                // along with entries whose extension is null.
                string extension = e.Item is FacetEntry ? (e.Item as FacetEntry).Name : null;

                e.Accepted = !extension.IsNull();
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, and the item keeps its default acceptance.
                if (LogHelper.Log.IsErrorEnabled)
                    LogHelper.Log.Error(ex);
            }
        }

        /// <summary>
        /// Refreshing has the same effect as clearing the selection; the filter is not re-run here.
        /// </summary>
        public void Refresh()
        {
            try
            {
                // Index -1 means no item is selected.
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

        private void listview_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                if (this.listview.SelectedItem != null)
                {
                    // Commits the selected item to the bound property on demand; if SelectedItem
                    // has no binding, the expression is null and nothing is pushed.
                    BindingExpression be =
                        BindingOperations.GetBindingExpression(this.listview, ListView.SelectedItemProperty);

                    if (be != null) be.UpdateSource();

                    // Once an item is selected, the key is consumed whether or not a binding was
                    // updated.
                    e.Handled = true;
                }
            }
        }
    }
}
