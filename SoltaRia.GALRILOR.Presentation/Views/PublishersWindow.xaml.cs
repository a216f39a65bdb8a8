/*
 * Hosts the publisher list window, created anew for each import. The window keeps txtFilter and
 * the PublisherListViewModel in step. A new DataContext seeds the filter text from PublisherName.
 * Both a DataContext swap and a selection change call UpdateCollections with the current filter
 * while a Load window is open, and both skip the call when IsBusy is set. A double-click or Enter
 * on lv closes the window, and Refresh reloads lv from the view model's repository.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SoltaRia.GALRILOR.Presentation;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Services;
using MeltaDex.ReaderService;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for PublishersWindow.xaml
    /// </summary>
     [Export(typeof(IPublisherListView))]
      [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class PublishersWindow : Window, IPublisherListView
    {
        /// <summary>
        /// This is null whenever DataContext is missing or is another type, so the handlers below
        /// test it before use.
        /// </summary>
        PublisherListViewModel ViewModel
        {
            get { return DataContext as PublisherListViewModel;
            }
        }
        public PublishersWindow()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(PublishersWindow_DataContextChanged);
        }
        void PublishersWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // If the new value is not a PublisherListViewModel, the null-conditional leaves
                // the filter text null.
                txtFilter.SearchTextContent = (this.DataContext as PublisherListViewModel)?.PublisherName;
            }
            // This runs only when one list view model replaces another. The busy check reads the
            // outgoing model, while UpdateCollections runs on the incoming one.
            if (e.OldValue is PublisherListViewModel oldViewModel && ViewModel != null)
            {
                if (oldViewModel.IsBusy == false)
                {
                    Load load = new Load();
                    load.Show();
                    load.Refresh();
                    // This uses the text just seeded from the new model's PublisherName, so the
                    // new list starts out filtered by it.
                    ViewModel.UpdateCollections(txtFilter.SearchTextContent);
                    load.Close();
                }
            }
        }
        private void lv_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            ((IPublisherListView)this).Close();
        }
        private void DataGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // While IsBusy is true, a selection change does nothing. Otherwise every change
            // reloads the collections with whatever text txtFilter holds at that moment.
            if (ViewModel != null && ViewModel.IsBusy == false)
            {
                Load load = new Load();
                load.Show();
                load.Refresh();
                ViewModel.UpdateCollections(txtFilter.SearchTextContent);
                load.Close();
            }
        }   
        #region IPublisherListView Members
        public void FocusFirstControl()
        {
           lv.Focus();
        }
        /// <summary>
        /// Shows modally over the calling window.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            this.ShowDialog();
        }
        #endregion

        private void lv_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Marking Enter handled in the preview phase keeps the KeyDown that follows from
                // reaching lv. The key then acts as a double-click.
                e.Handled = true;
                lv_MouseDoubleClick(sender, e);
            }
        }

        #region IPublisherListView Members

        public void Refresh()
        {
            // Precondition: DataContext must be a PublisherListViewModel, because ViewModel is
            // dereferenced without a check. A fresh GetPublishers result replaces the items source
            // before the item view is rebuilt.
            lv.ItemsSource = ViewModel.PublisherRepos.GetPublishers();
            lv.Items.Refresh();
        }
        #endregion

        #region IItemsView Members

        void IItemsView.Close()
        {
            this.Close();
        }

        event RoutedEventHandler IItemsView.Loaded
        {
            add { }
            remove { }
        }

        #endregion

        #region IView Members

        /// <summary>
        /// Passes straight through to the WPF DataContext, so a value set through IView fires the
        /// handler above.
        /// </summary>
        object IView.DataContext
        {
            get
            {
                return DataContext;
            }
            set
            {
                DataContext = value;
            }
        }


        #endregion
    }
}
