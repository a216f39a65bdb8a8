/*
 * Provides a modal WPF window that MEF exports as IAuthorView, with a new instance for each
 * import. Its DataContext is an AuthorViewModel. Whenever that DataContext changes, the window
 * shows or hides a placeholder depending on whether the author has a photo. ShowDialog does
 * nothing when no DataContext has been set.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.Windows;
    using System.Waf.Applications;

    using SoltaRia.GALRILOR.Applications.ViewModels;
    using SoltaRia.GALRILOR.Applications.Views;

    [System.ComponentModel.Composition.PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared), System.ComponentModel.Composition.Export(typeof(IAuthorView))]
    public partial class AuthorWindow : Window, IAuthorView
    {
        public AuthorWindow()
        {
            InitializeComponent();
        }


        #region Implementation of IView

        object IView.DataContext
        {
            get { return DataContext; }
            set { DataContext = value; }
        }
        void IWindow.Close()
        {
            Close();
        }

        /// <summary>
        /// Expects the DataContext to be an AuthorViewModel. The photo is the author's Image,
        /// which iAuthorImage is bound to; the author is set after the DataContext.
        /// </summary>
        private void AuthorWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            AuthorViewModel viewModel = (AuthorViewModel)DataContext;
            // The null-conditional means a view model with no Author is treated the same as an
            // author without a photo.
            byte[] image = viewModel.Author?.Image;
            // nullImage appears only when there is no photo. Hidden, unlike Collapsed, keeps the
            // placeholder's layout space while it is invisible.
            if (image == null)
                nullImage.Visibility = Visibility.Visible;
            else
                nullImage.Visibility = Visibility.Hidden;
        }

        public void FocusFirstControl()
        {
        }

        /// <summary>
        /// The Owner is assigned even when the window then returns without showing.
        /// </summary>
        public void ShowDialog(object owner)
        {
            Owner = (Window)owner;
            // With no view model there is nothing to display, so the call returns at once without
            // opening the dialog.
            if (DataContext == null)
            {
                return;
            }
            ShowDialog();
        }
        #endregion
    }
}
