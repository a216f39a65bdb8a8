namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System;
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Input;
    using Applications.ViewModels;
    using Applications.Views;

    /// <summary>
    /// Interaction logic for ProgressWindow.xaml
    /// </summary>
    [Export(typeof(IProgressView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ProgressWindow : Window, IProgressView
    {
        private ProgressViewModel viewModel;

        /// <summary>
        /// MEF creates a new instance per import because of the NonShared policy, so progress state
        /// never carries over between runs.
        /// </summary>
        public ProgressWindow()
        {
            this.InitializeComponent();
        }
        private void ProgressWindow_Closed(object sender, EventArgs e)
        {
        }

        private void ProgressWindow_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Shows the window as a dialog of its owner
        /// </summary>
        /// <param name="owner">the owner is the parent window</param>
        public void ShowDialog(object owner)
        {
            // The owner must be a Window, otherwise the cast throws; the call then blocks until
            // the window closes.
            Owner = (Window)owner;
            ShowDialog();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
          
        }
    }
}
