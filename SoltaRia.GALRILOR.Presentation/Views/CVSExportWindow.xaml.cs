using System.ComponentModel.Composition;
using System;
using System.Waf.Applications;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Shell;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for CVSExportWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(ICVSExportView))]
    public partial class CVSExportWindow : ICVSExportView
    {
        /// <summary>
        /// Read through ViewModel; this class never assigns it, so reading the Value would fail on
        /// a null field.
        /// </summary>
        private readonly Lazy<CVSExportViewModel> viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="CVSExportWindow"/> class.
        /// </summary>
        public CVSExportWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Focuses the first control.
        /// </summary>
        public void FocusFirstControl()
        {
        }

        /// <summary>
        /// Owner becomes null when the caller passes something that is not a Window, and the dialog
        /// then opens unowned.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = owner as System.Windows.Window;
            ThemeHelper.SelectComponents(this);
            ShowDialog();
        }

        void ICVSExportView.Close()
        {
            Close();
        }

        /// <summary>
        /// The WPF DataContext, so the view model set through IView is what the XAML binds to.
        /// </summary>
        object IView.DataContext { get { return DataContext; } set { DataContext = value; } }

        private CVSExportViewModel ViewModel
        {
            get { return viewModel.Value; }
        }
    }
}
