/*
 * Exports a window to MEF under IImportTextFileView, with a new one for each import, that collects
 * options for importing a text file. The delimiter comes from whichever radio button is checked in
 * the delimiters panel, and a Checked event reaching StackPanelChecked makes the view model
 * reload. A caller reads the options through GetDelimiter and GetTextQualifier.
 */
using SoltaRia.GALRILOR.Applications.ViewModels;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation.Views.Windows
{
    /// <summary>
    /// Interaction logic for ImportTextFileWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IImportTextFileView))]

    public partial class ImportTextFileWindow : Window, IImportTextFileView
    {
        private readonly Lazy<ImportTextFileViewModel> viewModel;
       
        public ImportTextFileWindow()
        {
            InitializeComponent();
        }

        private void TextExportWindowLoaded(object sender, RoutedEventArgs e)
        {
           
        }

        /// <summary>
        /// Only Focus the first control since the binding will be updated only on LostFocus.
        /// </summary>
        public void FocusFirstControl()
        {            
        }

        public void ShowDialog(object owner)
        {
            Owner = owner as Window;
            ShowDialog();
        }

        private void LvFindedItemsColumnDisplayIndexChanged(object sender, DataGridColumnEventArgs e)
        {
        }
        
        private void CreateTemplate()
        {
        }

        /// <summary>
        /// The delimiter of the radio button checked.
        /// </summary>
        public string GetDelimiter()
        {
            // The foreach casts each child to RadioButton, so any other kind of child in the panel
            // throws InvalidCastException.
            foreach (RadioButton radioButton in delimiters.Children)
            {
                // IsChecked is bool?, so comparing with true skips both unchecked and
                // indeterminate buttons. The first checked button wins: if the second button is
                // checked and its Tag is ",", the method returns ",". A Tag that is not a string
                // throws, and a null Tag returns null.
                if (radioButton.IsChecked == true) return (string)radioButton.Tag;
            }
            // Reached when no button is checked or the panel is empty.
            return null;
        }
        
       public string GetTextQualifier()
        {
            // The qualifier is fixed at a double quote, whatever the user selects.
            return "\"";
        }
       
        /// <summary>
        /// Calls Load only when DataContext is an ImportTextFileViewModel; when it is null or of
        /// another type, the null-conditional call does nothing.
        /// </summary>
        private void StackPanelChecked(object sender, RoutedEventArgs e)
        {
            (DataContext as ImportTextFileViewModel)?.Load();
        }

        #region IImportTextFileView Members

        void IImportTextFileView.Close()
        {
            Close();
        }

        #endregion

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
