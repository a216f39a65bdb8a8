/*
 * A MEF-exported IResizeThumbView window, created anew per import, that shows itself modally over
 * an owner and reaches its view model through a lazily evaluated property.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using System.Windows;
    using Applications;
    using Applications.ViewModels;
    using Applications.Views;
    using Applications.Services;

    /// <summary>
    /// Interaction logic for ResizeThumbWindow.xaml.
    /// </summary>
    [Export(typeof(IResizeThumbView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]

    public partial class ResizeThumbWindow : Window, IResizeThumbView
    {
        #region Fields

        private readonly Lazy<ResizeThumbViewModel> viewModel;

        #endregion Fields

        #region Constructors

        public ResizeThumbWindow()
        {
            this.InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        public void FocusFirstControl()
        {
          
        }

        public void ShowDialog(object owner)
        {
            // A non-Window owner throws InvalidCastException.
            this.Owner = (Window)owner;
            this.ShowDialog();
        }

        /// <summary>
        /// Reads the Lazy's Value, so the view model is created on first access rather than when
        /// the window is constructed.
        /// </summary>
        private ResizeThumbViewModel ViewModel => this.viewModel.Value;

        #endregion Methods
    }
}
