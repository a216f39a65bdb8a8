/*
 * A modal rename dialog, exported to MEF as IRenameFileView with a new instance per import. Its
 * RenameFileViewModel is taken lazily from the DataContext, and the event handlers are attached
 * only once the window has loaded. Leaving the pattern box activates and refreshes the view model.
 * The rename button renames and then closes, and every close writes the pattern name and text back
 * to the template's scheme file. A delete button removes the selected template, and validation
 * errors from the authors control are collected in a set.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation
{
    /// <summary>
    /// Interaction logic for RenameFileWindow.xaml
    /// </summary>
    [Export(typeof(IRenameFileView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class RenameFileWindow : Window, IRenameFileView
    {
        /// <summary>
        /// A set, so an error reported as added twice is stored once, and removing an error that is
        /// not stored does nothing.
        /// </summary>
        readonly HashSet<ValidationError> errors = new HashSet<ValidationError>();
        private readonly Lazy<RenameFileViewModel> viewModel;
        int pos;

        public RenameFileWindow()
        {
            if (App.IsInDesignMode) return;
            this.InitializeComponent();
            // Cast on first use and cached; if DataContext is null at that point, Value stays null
            // for the window's life, which is why every handler checks it.
            this.viewModel = new Lazy<RenameFileViewModel>(() => (RenameFileViewModel)base.DataContext);
            Loaded += RenameFileLoaded;
        }

        /// <summary>
        /// Attaching here means a window that never loaded has no Closing save and no template or
        /// validation handling.
        /// </summary>
        void RenameFileLoaded(object sender, RoutedEventArgs e)
        {
            cmbPattern.LostFocus += cmbPattern_LostFocus;
            Closing += RenameFileWindowClosing;
            btnDelTemplate.Click += BtnDelTemplateClick;
            nudAuthors.ErrorChanged += ErrorChangedHandler;
        }

        void RenameFileWindowClosing(object sender, CancelEventArgs e)
        {
            // Runs on every close, whether from the rename button or from the window's own close.
            if (viewModel.Value == null) return;
            SaveTemplate();
        }

        void SaveTemplate()
        {
            if (viewModel.Value == null) return;
            viewModel.Value.Template.Name = cmbPattern.SelectedText;
            viewModel.Value.Template.Template = cmbPattern.Text;
            viewModel.Value.Template.WriteSchemeFile();
        }

        void cmbPattern_LostFocus(object sender, RoutedEventArgs e)
        {
            if (viewModel.Value == null) return;
            viewModel.Value.IsActive = true;
            viewModel.Value.NotifyUpdate();
        }

        /// <summary>
        /// Rename runs before Close, so the Closing handler saves the template after the rename.
        /// </summary>
        void Button_Click(object sender, RoutedEventArgs e)
        {
            if (viewModel.Value != null)
            {
                viewModel.Value.Rename();
            }
            Close();
        }

        public void FocusFirstControl()
        {
        }

        private void ErrorChangedHandler(object sender, ValidationErrorEventArgs e)
        {
            // Any other action is ignored; only Added and Removed change the set.
            switch (e.Action)
            {
                case ValidationErrorEventAction.Added:
                    errors.Add(e.Error);
                    break;
                case ValidationErrorEventAction.Removed:
                    errors.Remove(e.Error);
                    break;
            }
        }

        public void ShowDialog(object owner)
        {
            // The cast happens first, so an owner that is not a Window throws.
            var window = (Window)owner;
            WindowStartupLocation startupLocation = WindowStartupLocation;
            try
            {
                if (startupLocation == WindowStartupLocation.CenterOwner)
                {
                    Owner = window;
                }
                ShowDialog();
            }
            finally
            {
                WindowStartupLocation = startupLocation;
            }
        }

        void BtnDelTemplateClick(object sender, RoutedEventArgs e)
        {
            // Nothing happens when no template is selected; otherwise the template is deleted by
            // the selected item's string form.
            if (viewModel.Value == null || cmbPattern.SelectedItem == null) return;
            viewModel.Value.Template.DeleteTemplate(cmbPattern.SelectedItem.ToString());
        }

        object IView.DataContext
        {
            get { return base.DataContext; }
            set { base.DataContext = value; }
        }

        void IRenameFileView.Close()
        {
            base.Close();
        }
    }
}
