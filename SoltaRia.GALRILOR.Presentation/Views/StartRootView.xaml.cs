/*
 * A WPF startup window exported through MEF as a non-shared IStartRootView. It shows a status
 * message through a custom status bar control, closes when a button is clicked, and can be dragged
 * by pressing the left mouse button anywhere on it. The interface's Loaded event is forwarded to
 * the window's own Loaded event, so presenters can react once the window has loaded.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.DataVisualization.Charting;
using System.Windows.Input;
using System.Windows.Media.Effects;

using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IStartRootView))]
    public partial class StartRootView : Window, IStartRootView
    {
        public StartRootView()
        {
            InitializeComponent();
        }                      

        #region IStartView members

        public void FocusFirstControl()
        {
           
        }

        #endregion
                

        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            ShowDialog();
        }

        public void SetMessage(string message, bool isAnimated)
        {
            // Both values go straight to the status bar control's properties, with no checks.
            customStatusBar.StatusBarMessage = message;
            customStatusBar.StatusBarIsAnimated = isAnimated;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Lets the user drag the window by clicking anywhere on it with the left button; DragMove
        /// throws for any other button.
        /// </summary>
        private void Window_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();
        }

        void IStartRootView.Close()
        {      
           Close();
        }

        event RoutedEventHandler IStartRootView.Loaded
        {
            add
            {
                // Handlers are attached directly to Window.Loaded, so removing one through the
                // interface detaches that same delegate.
                Loaded += value;
            }
            remove
            {
                Loaded -= value;
            }
        }
    }
}
