/*
 * Code-behind for the file manager dialog, exported through MEF as IFileManagerView with a new
 * window for each import. Its view model is read lazily from the DataContext, so the caller must
 * set DataContext before the window closes or a template is deleted. The pattern combo box can be
 * typed into or filled by buttons that prepend their caption. It is normalized when it loses
 * focus. On closing, its text and the selected tab are stored.
 */
using System.ComponentModel.Composition;
using System;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;
using System.Windows.Controls;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for FileManagerWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IFileManagerView))]
    public partial class FileManagerWindow : IFileManagerView
    {
        private readonly Lazy<FileManagerViewModel> viewModel;
        int pos;
        public FileManagerWindow()
        {            
            InitializeComponent();
            // The cast runs at the first Value access and the result is cached, so later changes
            // to DataContext are not picked up.
            viewModel = new Lazy<FileManagerViewModel>(() => (FileManagerViewModel)DataContext);
        }

        void FileManagerWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The tab index goes into shared static state before the template save, so it is kept
            // even if that save fails.
            Applications.Utility.SelectedTabView = (SelectedTabView)tcOperation.SelectedIndex;
            try
            {
                // The pattern is kept first among the saved templates.
                viewModel.Value.Template.Template = cmbPattern.Text;
                viewModel.Value.Template.WriteSchemeFile();
            }
            catch
            {

            }
        }

        private void cmbPattern_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            // Replacing the text moves the caret, so its position is saved here and restored
            // below.
            pos = cmbPattern.SelectionStart;
            cmbPattern.ItemsSource = Applications.Utility.ConvertStringToList(cmbPattern.Text);
            cmbPattern.Text = Applications.Utility.CvsToString((string[])cmbPattern.ItemsSource);

            cmbPattern.SelectionStart = pos;
        }

        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
           System.Windows.Controls.Button button = (System.Windows.Controls.Button)sender;
            // Prepends the clicked button's caption: caption "A" on text "B" gives "AB".
            cmbPattern.Text = button.Content.ToString()+cmbPattern.Text;
        }

        /// <summary>
        /// Focuses the first control.
        /// </summary>
        public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
            Owner = owner as System.Windows.Window;
            ThemeHelper.SelectComponents(this);
            ShowDialog();
        }
        
        private void btnDelTemplate_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (cmbPattern.SelectedIndex >= 0)
            {
                // The templates are strings, kept by the view model's template store.
                string template = (string)cmbPattern.SelectedItem;
                try
                {
                    viewModel.Value.Template.DeleteTemplate(template);
                    // Shows the saved templates again after the delete and selects the first.
                    cmbPattern.ItemsSource = viewModel.Value.Template.Templates;
                    cmbPattern.SelectedIndex = 0;
                    System.Windows.MessageBox.Show(Applications.Properties.Resources.TemplateDeleted,
                       Title, System.Windows.MessageBoxButton.OK);
                }
                catch (Exception ex)
                {
                    // A failed delete is only logged by its message, and no confirmation is shown.
                    LogUntil.WriteLog(ex.Message);
                }
            }
        }

        void IFileManagerView.Close()
        {
            Close();
        }

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
    }
}
