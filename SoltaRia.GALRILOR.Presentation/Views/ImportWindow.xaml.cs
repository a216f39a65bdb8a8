/*
 * Provides a modal WPF window that MEF exports as IImportView, with a new instance for each
 * import, for choosing which books to import. When the window loads, it clears the genre, series
 * and publisher combo boxes and unticks their matching "all" check boxes. Any failure during that
 * reset is logged and shown to the user. Selection changes in lvCurrent are copied to the
 * ImportViewModel, focus starts on txtfileDB, and rows are numbered from 1.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Waf.Applications;

    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;

    using SoltaRia.GALRILOR.Domain;
    using SoltaRia.GALRILOR.Applications.Properties;
    using NLog;
    using SoltaRia.Controls;

    /// <summary>
    /// Interaction logic for ImportWindow.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IImportView)), System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class ImportWindow : Window, IImportView
    {
        private readonly Lazy<ImportViewModel> viewModel;
        public ImportWindow()
        {
            InitializeComponent();
        }

        private  void GalrilorImportWindowLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Setting both the index to -1 and the item to null leaves each combo box with
                // nothing chosen, so the filters start empty.
                cmbGenre.SelectedIndex = -1;
                cmbGenre.SelectedItem = null;

                cmbSeries.SelectedIndex = -1;
                cmbSeries.SelectedItem = null;

                cmbPublisher.SelectedIndex = -1;
                cmbPublisher.SelectedItem = null;

                chbAllGenre.IsChecked = false;
                chbAllSeries.IsChecked = false;
                chbAllPublishers.IsChecked = false;
            }
            catch (Exception exception)
            {
                // The error is logged with a message taken from the resources and then shown to
                // the user. The window still stays open.
                LogManager.GetCurrentClassLogger().Error(exception, SoltaRia.GALRILOR.Applications.Properties.Resources.GalrilorImportWindowLoaded);
                MessageBox.Show(this, exception.Message);
            }
        }
        #region Implementation of IView

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
        void IImportView.Close()
        {
            Close();
        }

        #endregion

        public void FocusFirstControl()
        {
            txtfileDB.Focus();
        }
        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        /// <summary>
        /// The rows selected are the books the import adds.
        /// </summary>
        private void LvCurrentSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The pattern match skips the update when the DataContext is null or of another type,
            // where a plain cast would throw.
            if (DataContext is ImportViewModel importViewModel)
            {
                // Each change hands the view model a fresh copy of the whole selection.
                importViewModel.SelectedBooks = new System.Collections.ArrayList(lvCurrent.SelectedItems);
            }
        }

        public void SelectAll()
        {
            lvCurrent.SelectAll();
        }

        private void LvCurrent_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the header numbers start at 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
    }
}
