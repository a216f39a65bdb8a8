namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.ComponentModel.Composition;
    using System.Waf.Applications;
    using System.Windows;
    using System.Windows.Controls;
    using Applications.Views;

    /// <summary>
    /// Interaction logic for BookCoverSelectorWindow.xaml
    /// </summary>
    [Export(typeof(IBookCoverSelectorView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class BookCoverSelectorWindow : Window, IBookCoverSelectorView
    {
        /// <summary>
        /// NonShared export: each request builds a fresh window.
        /// </summary>
        public BookCoverSelectorWindow()
        {
            this.InitializeComponent();
        }

        public void FocusFirstControl()
        {
        }

        /// <summary>
        /// Shows the window as a dialog of its owner
        /// </summary>
        /// <param name="owner">the owner is the parent window</param>
        public void ShowDialog(object owner)
        {
            // Owner must be set before ShowDialog; a non-Window owner makes the cast throw.
            Owner = (Window)owner;
            ShowDialog();
        }
    }
}
