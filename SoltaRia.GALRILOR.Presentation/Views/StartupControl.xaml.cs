namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.Windows.Controls;
    using System.Windows.Input;

    /// <summary>
    /// Interaction logic for StartupControl.xaml
    /// </summary>
    public partial class StartupControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StartupControl" /> class.
        /// </summary>
        public StartupControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Handles the OnMouseDown event of the UIElement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs" /> instance containing the event data.</param>
        private void UIElement_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Border comes from the XAML and is null only if the call has not run or the element
            // is removed.
            if (this.Border != null)
            {
                // Toggles on every mouse down, so a double click shows and hides again; Collapsed,
                // unlike Hidden, frees the layout space.
                if (this.Border.Visibility == System.Windows.Visibility.Visible)
                {
                    this.Border.Visibility = System.Windows.Visibility.Collapsed;
                }
                else
                {
                    this.Border.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }
    }
}
