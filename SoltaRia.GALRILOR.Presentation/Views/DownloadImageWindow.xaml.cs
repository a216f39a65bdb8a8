/*
 * Code-behind for a dialog that MEF exports as IDownloadImageView, with a new window for each
 * import. ShowDialog(owner) only sets the owner and then blocks until the window closes. The theme
 * is applied later, in the Loaded handler. Left-button presses anywhere on the window drag it.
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
using SoltaRia.GALRILOR.Applications;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    /// <summary>
    /// Interaction logic for DownloadImageWindow.xaml
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IDownloadImageView))]
    public partial class DownloadImageWindow : IDownloadImageView
    {
        private readonly Lazy<DownloadImageViewModel> viewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadImageWindow"/> class.
        /// </summary>
        public DownloadImageWindow()
        {
            InitializeComponent();    
        }

        void DownloadImageWindow_Closed(object sender, EventArgs e)
        {

        }

        void DownloadImageWindow_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Theming here instead of in ShowDialog means it happens after the XAML content has
            // loaded.
            ThemeHelper.SelectComponents(this);            
        }

        /// <summary>
        /// Opens the dialog over its owner while the view model downloads.
        /// </summary>
        public void ShowDialog(object owner)
        {
            // An owner that is not a Window becomes null, which leaves the dialog without an
            // owner.
            Owner = owner as System.Windows.Window;
            ShowDialog();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove only works while the left button is pressed, so this check comes first.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                DragMove();
        }

        void IDownloadImageView.Close()
        {
            Close();
        }

object IView.DataContext { get { return DataContext; } set { DataContext = value; } }

       
    }
}
