using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using SoltaRia.GALRILOR.Applications.Presenters;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for TextExportWindow.xaml
    /// </summary>
    [Export(typeof(ITextExportView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TextExportWindow : Window, ITextExportView
    {
        readonly Lazy<TextExportViewModel> viewModel;
        int pos;


        public TextExportWindow()
        {
            InitializeComponent();
            viewModel = new Lazy<TextExportViewModel>(() => (TextExportViewModel)DataContext);
        }


        private void TextExportWindowLoaded(object sender, RoutedEventArgs e)
        {
            lbExport.Focus();
            MainViewPresenter.ApplyRtl(this);
            // The saved templates, then "None", which is selected.
            foreach (string template in viewModel.Value.Templates) cmbPattern.Items.Add(template);
            cmbPattern.Items.Add("None");
            cmbPattern.Text = "None";
        }

        public void FocusFirstControl()
        {
            lbExport.Focus();
        }

        private void TextExportWindowClosing(object sender, CancelEventArgs e)
        {
            // The pattern is read before SaveTemplate puts "None" back into the combo.
            string template = cmbPattern.Text;
            // The typed pattern is stored only when the dialog was accepted and the text is not
            // the "None" entry.
            if (DialogResult ?? false)
            {
                if (template != "None")
                    SaveTemplate();
            }
            // The chosen pattern is passed on whether the dialog was accepted or cancelled; "None"
            // becomes null, meaning no file-name template.
            viewModel.Value.FilenameTemplate = template == "None" ? null : template;
        }
        /// <summary>
        /// Keeps "None" as the last combo item (the Loaded handler puts it there): it is taken
        /// off, the current text is added and saved to settings, and then "None" is appended and
        /// selected again.
        /// </summary>
        private void SaveTemplate()
        {
            // "None" and a pattern already in the list are not saved again.
            if (cmbPattern.Items.Contains(cmbPattern.Text)) return;
            cmbPattern.Items.RemoveAt(cmbPattern.Items.Count - 1);
            cmbPattern.Items.Add(cmbPattern.Text);
            cmbPattern.SelectedItem = cmbPattern.Text;
            viewModel.Value.SaveTemplate(cmbPattern.SelectedItem as String);
            cmbPattern.Items.Add("None");
            cmbPattern.Text = "None";
        }
        private void CmbPatternLostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void ButtonClick(object sender, RoutedEventArgs e)
        {
            SaveTemplate();
            // Places the caret one character past the end of the current selection.
            lbExport.SelectionStart = lbExport.SelectionStart + lbExport.SelectionLength + 1;
        }


        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }



    }
}
