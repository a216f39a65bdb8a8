/*
 * Provides a modal WPF window that MEF exports as IImportGoogleLibraryView, with a new instance
 * for each import. Its DataContext is expected to be an ImportGoogleLibraryViewModel. Each time
 * the selection in lvCurrent changes, the selected rows are copied to the view model as the books
 * to import. SelectAll selects every row.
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
    /// Interaction logic for ImportGoogleWindow.xaml
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IImportGoogleLibraryView)), System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
    public partial class ImportGoogleWindow : Window, IImportGoogleLibraryView
    {
        private readonly Lazy<ImportGoogleLibraryViewModel> viewModel;
        public ImportGoogleWindow()
        {
            InitializeComponent();
        }


        #region Implementation of IView

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
        void IImportGoogleLibraryView.Close()
        {
            Close();
        }

        public void FocusFirstControl()
        {
            
        }

        #endregion

        /// <summary>
        /// A null DataContext yields null. A DataContext of any other type makes the cast throw.
        /// </summary>
        private ImportGoogleLibraryViewModel ViewModel
        {
            get { return (ImportGoogleLibraryViewModel)DataContext; }
        }

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        /// <summary>
        /// The rows selected are the books the import adds.
        /// </summary>
        private void lvCurrent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Selection changes that happen before a view model is attached are ignored.
            if (ViewModel != null)
            {
                // The view model receives a new snapshot list rather than the grid's live
                // SelectedItems, and each change replaces the whole list.
                ViewModel.SelectedBooks = new System.Collections.ArrayList(lvCurrent.SelectedItems);
            }
        }

        /// <summary>
        /// Selecting every row raises SelectionChanged, which passes all rows to the view model.
        /// </summary>
        public void SelectAll()
        {
            lvCurrent.SelectAll();
        }
    }
}
