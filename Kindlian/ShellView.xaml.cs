/*
 * Code-behind for the shell window: releasing the left mouse button anywhere in the grid closes
 * the options panel by unchecking its toggle, unless a scrollbar holds the mouse.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;

using MahApps.Metro.Controls;
using Kindlian.Helpers;

namespace Kindlian
{
    /// <summary>
    /// Interaction logic for ShellView.xaml
    /// </summary>
    public partial class ShellView : MetroWindow
    {
        #region Constructors

        public ShellView()
        {
            InitializeComponent();
        }

        #endregion


        #region Actions

        private void Grid_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Walks up from the element holding mouse capture; if a scrollbar is found, as when
            // dragging its thumb, the options stay open.
            var dependencyObject = Mouse.Captured as DependencyObject;
            while (dependencyObject != null)
            {
                if (dependencyObject is ScrollBar) return;
                dependencyObject = VisualTreeHelper.GetParent(dependencyObject);
            }

            OptionsToggleButton.IsChecked = false;
        }

        #endregion //Actions
    }
}
