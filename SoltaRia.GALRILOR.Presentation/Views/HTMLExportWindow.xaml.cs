using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;
using System.Windows.Controls;
using System;
using SoltaRia.GALRILOR.Presentation;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for HTMLExportWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IHTMLExportView))]
    public partial class HTMLExportWindow : IHTMLExportView
    {
        private readonly Lazy<HTMLExportViewModel> viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="HTMLExportWindow"/> class.
        /// </summary>
        public HTMLExportWindow()
        {
            // Theming runs once, at construction, so it is already applied on every later
            // ShowDialog call.
            InitializeComponent();
            ThemeHelper.SelectComponents(this);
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
            ShowDialog();
        }

        void IHTMLExportView.Close()
        {
            Close();
        }

        /// <summary>
        /// The WPF DataContext, which the XAML binds to.
        /// </summary>
        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }

        /// <summary>
        /// Throws if read, because the Lazy field is never assigned in this class.
        /// </summary>
        private HTMLExportViewModel ViewModel
        {
            get { return viewModel.Value; }
        }
    }
}
