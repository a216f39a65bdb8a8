using System.ComponentModel.Composition;
using System;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.Commands;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Domain.DTO;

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
        }

        /// <summary>
        /// Saves the selected tab and the current pattern text when the window closes; a failure
        /// while saving is ignored so the close still goes ahead.
        /// </summary>
        void FileManagerWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The cast relies on the tab order in the XAML matching the SelectedTabView values.
            Applications.Utility.SelectedTabView = (SelectedTabView)tcOperation.SelectedIndex;
            try
            {
                var typeDTO = (from sqa in Data.Contexts.Domain.Current.DBContext.Setting
                               where sqa.KeyString == "FileManagerNameTemplate"
                               select sqa).FirstOrDefault();


                // The pattern is saved only when a FileManagerNameTemplate row already exists; no
                // new row is created.
                if (typeDTO != null)
                {
                    typeDTO.ValueString = cmbPattern.Text;
                    Data.Contexts.Domain.Current.DBContext.SaveChanges();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Normalises the typed pattern through the list form and back, then puts the caret back
        /// where it was.
        /// </summary>
        private void cmbPattern_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            pos = cmbPattern.SelectionStart;
            cmbPattern.ItemsSource = Applications.Utility.ConvertStringToList(cmbPattern.Text);
            cmbPattern.Text = Applications.Utility.CvsToString((string[])cmbPattern.ItemsSource);

            // Setting Text moves the caret, so the position saved before the rewrite is restored
            // here.
            cmbPattern.SelectionStart = pos;
        }

        /// <summary>
        /// Puts the clicked button's caption in front of the current pattern, not at the caret.
        /// </summary>
        private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
           System.Windows.Controls.Button button = (System.Windows.Controls.Button)sender;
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
                // SelectedValue must be a BookProject; any other value leaves this null and the
                // next line throws.
                BookProject bookProject = cmbPattern.SelectedValue as BookProject;

                int id = bookProject.ID;
                if (id >= 0)
                {
                    try
                    {
                        Data.Contexts.Domain.Current.DBContext.BookProjects.Remove(bookProject);
                        Data.Contexts.Domain.Current.DBContext.SaveChanges();
                        // Reloads the list from the database after the delete and selects its
                        // first entry.
                        cmbPattern.ItemsSource = Data.Contexts.Domain.Current.DBContext.BookProjects.ToList(); ;
                        cmbPattern.SelectedIndex = 0;
                        System.Windows.MessageBox.Show(Localization.MessageBoxTemplateDeleted,
                           Localization.MessageBoxProjectCaption, System.Windows.MessageBoxButton.OK);
                    }
                    catch (Exception ex)
                    {
                        Service.ServiceManager.Log(ex);
                    }

                }
            }
           
        }

        void IFileManagerView.Close()
        {
            Close();
        }

        object IView.DataContext { get; set; }
    }
}
