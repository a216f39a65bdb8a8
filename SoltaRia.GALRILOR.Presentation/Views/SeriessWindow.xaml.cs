/*
 * Hosts the series list window, made fresh for each import, and keeps txtFilter in step with a
 * SeriesListViewModel. A new DataContext seeds the filter from SeriesName. A DataContext swap or a
 * selection change reruns UpdateCollections with the filter text while a Load window is open,
 * unless the model reports IsBusy. A double-click or Enter on lv closes the window, and Refresh
 * reloads lv with GetAllSeries from the model's repository.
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
    /// Interaction logic for SeriessWindow.xaml
    /// </summary>
     [Export(typeof(ISeriesListView))]
      [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class SeriessWindow : Window, ISeriesListView
    {
        /// <summary>
        /// This is null when DataContext is absent or of another type, and each handler checks for
        /// that.
        /// </summary>
        SeriesListViewModel ViewModel
        {
            get { return DataContext as SeriesListViewModel;
            }
        }
        public SeriessWindow()
        {
            InitializeComponent();
            this.DataContextChanged += new DependencyPropertyChangedEventHandler(SeriessWindow_DataContextChanged);
        }
        void SeriessWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                // A new value that is not a SeriesListViewModel leaves the filter text null.
                txtFilter.SearchTextContent = (this.DataContext as SeriesListViewModel)?.SeriesName;
            }
            // This applies only when one list model replaces another. IsBusy is read from the
            // outgoing model, but the reload runs on the incoming one.
            if (e.OldValue is SeriesListViewModel oldViewModel && ViewModel != null)
            {
                if (oldViewModel.IsBusy == false)
                {
                    Load load = new Load();
                    load.Show();
                    load.Refresh();
                    // The filter passed here is the new model's SeriesName that was set just
                    // above.
                    ViewModel.UpdateCollections(txtFilter.SearchTextContent);
                    load.Close();
                }
            }
        }
        private void lv_MouseDoubleClick(object sender, RoutedEventArgs e)
        {
            ((ISeriesListView)this).Close();
        }
        #region IItemsView Members
        public void FocusFirstControl()
        {
           lv.Focus();
        }
        #endregion

        private void DataGridSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ViewModel == null)
                return;
            // Changes raised while IsBusy is true are ignored. Any other change reloads the
            // collections with the current filter text.
            if (ViewModel != null && ViewModel.IsBusy == false)
            {
                Load load = new Load();
                load.Show();
                load.Refresh();
                ViewModel.UpdateCollections(txtFilter.SearchTextContent);
                load.Close();
            }
        }
        /// <summary>
        /// Opens modally over the calling window.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            this.ShowDialog();
        }

        #region ISeriesListView Members

        /// <summary>
        /// Precondition: DataContext must be a SeriesListViewModel, since ViewModel is used without
        /// a null check.
        /// </summary>
        public void Refresh()
        {
            lv.ItemsSource = ViewModel.SeriesRepos.GetAllSeries();
            lv.Items.Refresh();
        }

        #endregion
        private void lv_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Handling Enter in the preview phase keeps the following KeyDown from reaching
                // lv. The key then acts like a double-click and closes the window.
                e.Handled = true;
                lv_MouseDoubleClick(sender, e);
            }
        }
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
        /// Direct pass-through, so setting DataContext via IView runs
        /// SeriessWindow_DataContextChanged.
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
