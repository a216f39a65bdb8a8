/*
 * A modal dialog that MEF exports as IWebBookView, creating a new instance for each import. The
 * constructor builds the XAML tree and prepares a lazy, typed view of DataContext that is cast
 * only on first use. ShowDialog(owner) parents the window and blocks until it closes, and
 * FocusFirstControl re-reads the title box from its binding. Two buttons set or clear every
 * internet-option check box through one shared helper.
 */
namespace SoltaRia.GALRILOR.Presentation.Views
{
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Windows.Controls;
    using Applications.ViewModels;
    using Applications.Views;

    /// <summary>
    ///     Interaction logic for EditWebBook.xaml
    /// </summary>
    [Export(typeof(IWebBookView))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class EditWebBookView : Window, IWebBookView
    {
        private readonly System.Lazy<EidtWebBookViewModel> viewModel;

        /// <summary>
        ///     Initializes the viewModel field.
        /// </summary>
        [ImportingConstructor]
        public EditWebBookView()
        {
            this.InitializeComponent();
            // The cast runs on first Value access, so it sees whatever DataContext holds by then;
            // a DataContext of another type throws InvalidCastException at that point.
            this.viewModel = new System.Lazy<EidtWebBookViewModel>(() => (EidtWebBookViewModel)this.DataContext);
        }

        public void FocusFirstControl()
        {
            var eb = this.txtTitle.GetBindingExpression(TextBox.TextProperty);
            // UpdateTarget copies the bound source value into the title box, replacing any typed
            // text not yet written back to the source.
            eb.UpdateTarget();
        }

        public void ShowDialog(object owner)
        {
            // Set the owner.
            this.Owner = (Window) owner;
            // Show the dialog as modal dialog.
            this.ShowDialog();
        }

        private void btnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            this.CheckAllInetOptions(true);
        }

        private void btnUnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            this.CheckAllInetOptions(false);
        }

        private void CheckAllInetOptions(bool check)
        {
            this.chbISBN_10.IsChecked = check;
            this.chbISBN_13.IsChecked = check;
            this.chbPages.IsChecked = check;
            this.chbEdition.IsChecked = check;
            this.chbWeight.IsChecked = check;
            this.chbHeight.IsChecked = check;
            this.chbWidth.IsChecked = check;
            this.chbLength.IsChecked = check;
            this.chbLCCN.IsChecked = check;
            this.chbLCCall.IsChecked = check;
            this.chbDewey.IsChecked = check;
            this.chbSynopsis.IsChecked = check;
            this.chbFront.IsChecked = check;
            this.chbBack.IsChecked = check;
            this.chbTOC.IsChecked = check;
            this.chbAuthors.IsChecked = check;
            this.chbGenres.IsChecked = check;
            this.chbPublisher.IsChecked = check;
            this.chbSeries.IsChecked = check;
            this.chbDate.IsChecked = check;
            this.chbBinding.IsChecked = check;
            this.chbPrice.IsChecked = check;
        }
    }
}
