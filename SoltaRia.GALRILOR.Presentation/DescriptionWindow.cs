/*
 * A modal window that shows a description as a flow document, exported to MEF as IDescriptionView
 * with a new instance per import. When the window loads, it takes the text from a
 * DescriptionViewModel in its DataContext and formats it into a new FlowDocument for the page
 * viewer. ShowDialog(owner) attaches the owner only for centered startup.
 */
using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Documents;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Presentation.Views.Controls.EditableRichTextBox;

namespace SoltaRia.GALRILOR.Presentation
{
    /// <summary>
    /// Interaction logic for DescriptionWindow.xaml
    /// </summary>
    [Export(typeof(IDescriptionView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DescriptionWindow : Window, IDescriptionView
    {
        private readonly Lazy<DescriptionViewModel> viewModel;

        public DescriptionWindow()
        {
            // In the designer it returns before InitializeComponent, so Loaded is never hooked and
            // no document is built.
            if (App.IsInDesignMode) return;
            InitializeComponent();
            Loaded += DescriptionWindow_Loaded;
        }

        /// <summary>
        /// The description is shown as a document of its own.
        /// </summary>
        private void DescriptionWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The text is read when the window loads, so DataContext must be set before the window
            // is shown. If DataContext is null or is not a DescriptionViewModel, the viewer gets
            // an empty document.
            var document = new FlowDocument();
            new PlainTextFormatter().SetText(document, (DataContext as DescriptionViewModel)?.Text ?? string.Empty);
            flowDocumentpageviewer.Document = document;
        }

		public void ShowDialog(object owner)
        {
            // The cast happens first, so an owner that is not a Window throws.
            var window = (Window)owner;

            var startupLocation = WindowStartupLocation;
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

        object IView.DataContext
        {
            get { return base.DataContext; }
            set { base.DataContext = value; }
        }

        void IDescriptionView.Close()
        {
            base.Close();
        }
    }
}
