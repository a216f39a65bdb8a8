/*
 * A modal PDF properties window, exported to MEF as IPDFPropertiesView with a new instance per
 * import. Its view model is taken lazily from the DataContext. ShowDialog(owner) attaches the
 * owner only when the window starts centered on it, and restores the startup location afterwards.
 */
using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation
{
    /// <summary>
    /// Interaction logic for PDFProperties.xaml
    /// </summary>
    [Export(typeof(IPDFPropertiesView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class PDFProperties : Window, IPDFPropertiesView
    {
        private readonly Lazy<PDFPropertiesViewModel> viewModel;

        public PDFProperties()
        {
            // In the designer neither the controls nor the lazy view model are set up, so
            // viewModel stays null.
            if (!App.IsInDesignMode)
            {
                this.InitializeComponent();

                // The DataContext is read on first access to Value and cached; a later change of
                // DataContext is not seen.
                this.viewModel = new Lazy<PDFPropertiesViewModel>(() => this.GetViewModel());
            }
        }

        public void FocusFirstControl()
        {
        }

        object IView.DataContext
        {
            get { return base.DataContext; }
            set { base.DataContext = value; }
        }

        public void ShowDialog(object owner)
        {
            var window = (Window) owner;
            WindowStartupLocation startupLocation = this.WindowStartupLocation;

            try
            {
                if (startupLocation == WindowStartupLocation.CenterOwner)
                {
                    this.Owner = window;
                }

                // base.ShowDialog names Window's parameterless overload so it cannot be confused
                // with ShowDialog(object).
                base.ShowDialog();
            }
            finally
            {
                this.WindowStartupLocation = startupLocation;
            }
        }

        private PDFPropertiesViewModel GetViewModel()
        {
            // The cast throws if DataContext holds another type, and returns null if it is empty.
            return ((PDFPropertiesViewModel) base.DataContext);
        }

        void IPDFPropertiesView.Close()
        {
            base.Close();
        }
    }
}
