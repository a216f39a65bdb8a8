/*
 * Shows books in a list named listview; MEF exports it as IListViewPresenter. It lets the caller
 * select one book or all of them. It also changes mouse-wheel scrolling to move one line per wheel
 * event.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.Waf.Applications;
    using System.Windows.Input;
    using System.Windows.Media.Effects;
    using System.Windows;
    using System.Windows.Controls;
    using System.Xaml;

    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Properties;
    using SoltaRia.GALRILOR.Applications.Views;
    using SoltaRia.GALRILOR.Resources;

    /// <summary>
    /// Interaction logic for ListViewPresenter.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IListViewPresenter))]
    public partial class ListViewPresenter : UserControl, IListViewPresenter
    {
        public ListViewPresenter()
        {
            this.InitializeComponent();
        }

        private void ListViewPresenterLoaded(object sender, RoutedEventArgs e)
        {
        }
        #region Implementation of IView

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
        #endregion Implementation of IView
        #region IListViewPresenter Members

        /// <summary>
        /// Occurs when this listview's items' container generator changes status
        /// </summary>
        private void ItemContainerGeneratorStatusChanged(object sender, EventArgs e)
        {
        }
        public void FocusFirstControl()
        {
        }

        public void SelectBook(object selecteditem)
        {
            // The item must be in the list. ScrollIntoView then brings it on screen.
            listview.SelectedItem = selecteditem;
            listview.ScrollIntoView(selecteditem);
        }

        public void SelectAll()
        {
            listview.SelectAll();
        }

        public void UpdateSort()
        {
        }
        #endregion


        private void ListviewContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }
        public void RefreshItems()
        {
        }
        private void ListView_PreviewMouseWheel(Object sender, MouseWheelEventArgs e)
        {
            // If the list has no inner ScrollViewer yet, for example before its template is
            // applied, the wheel event passes on unhandled.
            var scrollViewer = this.listview.GetVisualChild<ScrollViewer>();
            if (scrollViewer == null) return;

            // A negative Delta means the wheel turned toward the user. Only one line is scrolled
            // whatever the size, so a Delta of -240 still moves a single line down.
            if (e.Delta < 0)
            {
                scrollViewer.LineDown();
            }
            else
            {
                scrollViewer.LineUp();
            }
            // Handling the preview event stops the list's built-in wheel scrolling from running as
            // well.
            e.Handled = true;
        }

    }
}
