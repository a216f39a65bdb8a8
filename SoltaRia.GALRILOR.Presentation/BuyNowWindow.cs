/*
 * A draggable buy prompt, exported to MEF as IBuyNowView with a new instance for each import. The
 * Buy button sets DialogResult to true, which ends the modal loop and closes the window.
 * ShowDialog(owner) sets the owner only when the window is meant to center on it, and restores the
 * startup location afterwards.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation
{
    /// <summary>
    /// Interaction logic for BuyNowWindow.xaml
    /// </summary>
    [Export(typeof(IBuyNowView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class BuyNowWindow : IBuyNowView, IWindow
    {
        double seconds;

        private bool IsComplete;

        public BuyNowWindow()
        {
            InitializeComponent();
        }

        private void btnBuy_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window shown modally; WPF throws if the window was not
            // opened with ShowDialog.
            this.DialogResult = true;
        }

        /// <summary>
        /// Creates a fresh window and shows it modally with no owner, blocking until it closes.
        /// </summary>
        public static void Buy()
        {
            var win = new BuyNowWindow();
            var result = win.ShowDialog();
        }

        /// <summary>
        /// The result stays the one the closing gave: true from Buy, false from Continue (which
        /// cancels through IsCancel) or from any other close.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
        }

        public void FocusFirstControl()
        {
        }

        public void ShowDialog(object owner)
        {
            // The cast runs before the startup check, so an owner that is not a Window throws even
            // when no owner would be set.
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

		private void Window_MouseDown(object sender, MouseButtonEventArgs e)
		{
			// DragMove needs the left button held down, so it is only called while that button is
			// pressed.
			if(e.LeftButton == MouseButtonState.Pressed)
			{
                DragMove();
			}
		}

        object IView.DataContext
        {
            get { return base.DataContext; }
            set { base.DataContext = value; }
        }

        void IWindow.Close()
        {
            base.Close();
        }
    }
}
