/*
 * Lets the user pick which book fields a transfer should take over, through a modal window of
 * checkboxes bound to a TransferOptionsViewModel held in DataContext. ApplyOptions copies every
 * checkbox into the view model's Transfer_ flags, saves settings and splits the front-cover folder
 * text into lines. Check All calls ApplyOptions first, then works out per field whether it is
 * wanted, passes that to CheckAllInetOptions to tick the enabled boxes, and disables itself once
 * nothing is left to tick. Uncheck All clears the enabled boxes. Both handlers read and write the
 * same DataContext instance.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Presentation.Properties;

namespace SoltaRia.GALRILOR.Presentation.Views
{
    [Export(typeof(ITransferOptionsView)), PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TransferOptionsWindow : Window, ITransferOptionsView
    {
        readonly Lazy<TransferOptionsViewModel> viewModel;

        public TransferOptionsWindow()
        {
            InitializeComponent();
        }

        public void FocusFirstControl()
        { }


        public void ShowDialog(object owner)
        {
            // The cast throws for any owner that is not a WPF Window, before the dialog appears.
            Owner = (Window)owner;
            // With no argument this resolves to the parameterless Window.ShowDialog, not this
            // overload, and blocks until the window closes.
            ShowDialog();
        }
        
        /// <summary>
        /// Copies every checkbox into the view model; a checkbox whose IsChecked is null makes the
        /// bool cast throw.
        /// </summary>
        private TransferOptionsViewModel ApplyOptions()
        {
            // The method writes into the DataContext instance itself and returns that same object,
            // so code reading DataContext afterwards sees the copied values.
            TransferOptionsViewModel viewmodel = this.DataContext as TransferOptionsViewModel;
            // Checkbox and property names do not always match (chbSplit to Transfer_Split,
            // chbDimension to Transfer_Size, chbSynopsis to Transfer_Snapshot, chbTOC to
            // Transfer_ratecontents, chbISBN_10 to Transfer_ISBN, chbISBN_13 to Transfer_EAN13);
            // keep these pairings when adding or renaming a field.
            viewmodel.Transfer_ratetitle = (bool)this.chbTitle.IsChecked;
            viewmodel.Transfer_Split = (bool)this.chbSplit.IsChecked;
            viewmodel.Transfer_Binding = (bool)this.chbBinding.IsChecked;
            viewmodel.Transfer_Weight = (bool)this.chbWeight.IsChecked;
            viewmodel.Transfer_Price = (bool)this.chbPrice.IsChecked;
            viewmodel.Transfer_Size = (bool)this.chbDimension.IsChecked;
            viewmodel.Transfer_Snapshot = (bool)this.chbSynopsis.IsChecked;
            viewmodel.Transfer_ratecontents = (bool)this.chbTOC.IsChecked;
            viewmodel.Transfer_WebLinks = (bool)this.chbWebLinks.IsChecked;
            viewmodel.Transfer_Thumbs = (bool)this.chbThumbs.IsChecked;
            viewmodel.Transfer_Authors = (bool)this.chbAuthors.IsChecked;
            viewmodel.Transfer_Genres = (bool)this.chbGenres.IsChecked;
            viewmodel.Transfer_Publisher = (bool)this.chbPublisher.IsChecked;
            viewmodel.Transfer_Series = (bool)this.chbSeries.IsChecked;
            viewmodel.Transfer_Publish_Date = (bool)this.chbDate.IsChecked;
            viewmodel.Transfer_ISBN = (bool)this.chbISBN_10.IsChecked;
            viewmodel.Transfer_EAN13 = (bool)this.chbISBN_13.IsChecked;
            viewmodel.Transfer_Pages = (bool)this.chbPages.IsChecked;
            viewmodel.Transfer_Edition = (bool)this.chbEdition.IsChecked;
            viewmodel.Transfer_Cover_Front = (bool)this.chbFront.IsChecked;
            viewmodel.Transfer_Cover_Back = (bool)this.chbBack.IsChecked;

            // Settings are saved right after the checkbox values, and before the cover folders are
            // split.
            Settings.Default.Save();

            // One folder per line; blank lines are dropped, and empty text gives an empty array
            // instead of null.
            viewmodel.TransferFrontCoverFolder = string.IsNullOrEmpty(txtFrontCoverFolder.Text) ? new string[] { } : txtFrontCoverFolder.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);


            // btnCheckAll_Click ignores this return value and reads DataContext instead, which is
            // the same object.
            return viewmodel;
        }
        /// <summary>
        /// Each flag is true when the field is set to transfer in settings or the book's own value
        /// is empty, so Check All only ticks fields worth taking over.
        /// </summary>
        private void btnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            // ApplyOptions runs first so the Transfer_ flags read below match the checkboxes as
            // they are at the moment of the click.
            ApplyOptions();
            var b = DataContext as TransferOptionsViewModel;
            // Example: with chbTitle unticked (Transfer_ratetitle false) and a book title of
            // "Dune", titlePress is false; with an empty title it is true. Web links and edition
            // depend on their flag alone, and dimension only tests Height.
            bool titlePress = b.Transfer_ratetitle || string.IsNullOrEmpty(b.Book.Title), splitPress = b.Transfer_Split || string.IsNullOrEmpty(b.Book.SubTitle), bindingPress = b.Transfer_Binding || string.IsNullOrEmpty(b.Book.Format),
            weightPress = b.Transfer_Weight || string.IsNullOrEmpty(b.Book.Weight), pricePress = b.Transfer_Price || string.IsNullOrEmpty(b.Book.Price), dimensionPress = b.Transfer_Size || b.Book.Height == null,
            snapshotPress = b.Transfer_Snapshot || string.IsNullOrEmpty(b.Book.Description), tocPress = b.Transfer_ratecontents || string.IsNullOrEmpty(b.Book.TOC),
            webLinksPress = b.Transfer_WebLinks, thumbsPress = b.Transfer_Thumbs || b.Book.Thumb == null,
            auhorsPress = b.Transfer_Authors || b.Book.Authors.Count == 0, genresPress = b.Transfer_Genres || b.Book.Genres.Count == 0,
            publisherPress = b.Transfer_Publisher || b.Book.Publisher == null, seriesPress = b.Transfer_Series || b.Book.Series == null,
            datePress = b.Transfer_Publish_Date || b.Book.PublishDate == null, isbnPress = b.Transfer_ISBN || string.IsNullOrEmpty(b.Book.ISBN10), eanPress = b.Transfer_EAN13 || string.IsNullOrEmpty(b.Book.ISBN13),
            pagesPress = b.Transfer_Pages || b.Book.Pages == 0, editionPress = b.Transfer_Edition, frontPress = b.Transfer_Cover_Front || !File.Exists(b.Book.FrontCoverLocation),
            backPress = b.Transfer_Cover_Back || !File.Exists(b.Book.BackCoverLocation);

            // Front and back covers and thumbnails only count toward checking when their checkbox
            // is enabled.
            CheckAllInetOptions(titlePress || splitPress || bindingPress || weightPress || pricePress || dimensionPress || snapshotPress || tocPress
                || webLinksPress || thumbsPress && chbThumbs.IsEnabled || auhorsPress || genresPress || publisherPress || seriesPress || datePress || isbnPress
                || eanPress || pagesPress || editionPress || frontPress && chbFront.IsEnabled || backPress && chbBack.IsEnabled);


            // The button stays enabled unless every field is already covered and no disabled
            // checkbox is both ticked and wanted.
            btnCheckAll.IsEnabled = !(titlePress && splitPress && bindingPress && weightPress && pricePress && dimensionPress && snapshotPress && tocPress && webLinksPress
                && thumbsPress && auhorsPress && genresPress && publisherPress && seriesPress && datePress && isbnPress && eanPress && pagesPress && editionPress
                && /*EACH Checkbox is enabled and shows True OR EACH Checkbox is disabled*/(frontPress || !chbFront.IsEnabled) && (backPress || !chbBack.IsEnabled)
                && (chbTitle.IsEnabled || !((bool)chbTitle.IsChecked && titlePress)) && (chbSplit.IsEnabled || !((bool)chbSplit.IsChecked && splitPress)) && (chbBinding.IsEnabled || !((bool)chbBinding.IsChecked && bindingPress))
                && (chbWeight.IsEnabled || !((bool)chbWeight.IsChecked && weightPress)) && (chbPrice.IsEnabled || !((bool)chbPrice.IsChecked && pricePress)) && (chbDimension.IsEnabled || !((bool)chbDimension.IsChecked && dimensionPress))
                && (chbSynopsis.IsEnabled || !((bool)chbSynopsis.IsChecked && snapshotPress)) && (chbTOC.IsEnabled || !((bool)chbTOC.IsChecked && tocPress)) && (chbWebLinks.IsEnabled || !((bool)chbWebLinks.IsChecked && webLinksPress))
                && (chbThumbs.IsEnabled || !((bool)chbThumbs.IsChecked && thumbsPress)) && (chbAuthors.IsEnabled || !((bool)chbAuthors.IsChecked && auhorsPress)) && (chbGenres.IsEnabled || !((bool)chbGenres.IsChecked && genresPress))
                && (chbPublisher.IsEnabled || !((bool)chbPublisher.IsChecked && publisherPress)) && (chbSeries.IsEnabled || !((bool)chbSeries.IsChecked && seriesPress)) && (chbDate.IsEnabled || !((bool)chbDate.IsChecked && datePress))
                && (chbISBN_10.IsEnabled || !((bool)chbISBN_10.IsChecked && isbnPress)) && (chbISBN_13.IsEnabled || !((bool)chbISBN_13.IsChecked && eanPress)) && (chbPages.IsEnabled || !((bool)chbPages.IsChecked && pagesPress))
                && (chbEdition.IsEnabled || !((bool)chbEdition.IsChecked && editionPress)) && (chbFront.IsEnabled || !((bool)chbFront.IsChecked && frontPress)) && (chbBack.IsEnabled || !((bool)chbBack.IsChecked && backPress)));

        }

        private void btnUnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            // Every enabled checkbox becomes false regardless of the book; the view model flags
            // stay unchanged until ApplyOptions runs again.
            CheckAllInetOptions(false);
        }

        /// <summary>
        /// Passing false unticks every enabled option; disabled checkboxes always keep their state.
        /// </summary>
        private void CheckAllInetOptions(bool check)
        {

            // These conditions mirror the ones computed in btnCheckAll_Click, except the cover
            // rules here also require a non-blank stored cover value; a change to one side should
            // be matched on the other so the button state agrees with the ticks.
            var b = DataContext as TransferOptionsViewModel;
            // With check true an enabled box is set to whether the field is wanted, so a ticked
            // box whose field is not wanted is unticked. Example: Transfer_ratetitle false and
            // title "Dune" gives false; an empty title gives true.
            if (chbTitle.IsEnabled) chbTitle.IsChecked = check && (b.Transfer_ratetitle || string.IsNullOrEmpty(b.Book.Title));
            if (chbSplit.IsEnabled) chbSplit.IsChecked = check && (b.Transfer_Split || string.IsNullOrEmpty(b.Book.SubTitle));
            if (chbBinding.IsEnabled) chbBinding.IsChecked = check && (b.Transfer_Binding || string.IsNullOrEmpty(b.Book.Format));
            if (chbWeight.IsEnabled) chbWeight.IsChecked = check && (b.Transfer_Weight || string.IsNullOrEmpty(b.Book.Weight));
            if (chbPrice.IsEnabled) chbPrice.IsChecked = check && (b.Transfer_Price || string.IsNullOrEmpty(b.Book.Price));
            if (chbDimension.IsEnabled) chbDimension.IsChecked = check && (b.Transfer_Size || b.Book.Height == null);
            if (chbSynopsis.IsEnabled) chbSynopsis.IsChecked = check && (b.Transfer_Snapshot || string.IsNullOrEmpty(b.Book.Description));
            if (chbTOC.IsEnabled) chbTOC.IsChecked = check && (b.Transfer_ratecontents || string.IsNullOrEmpty(b.Book.TOC));
            // Web links have no book value to test, so only the flag decides.
            if (chbWebLinks.IsEnabled) chbWebLinks.IsChecked = check && b.Transfer_WebLinks;
            if (chbThumbs.IsEnabled) chbThumbs.IsChecked = check && (b.Transfer_Thumbs || b.Book.Thumb == null);
            if (chbAuthors.IsEnabled) chbAuthors.IsChecked = check && (b.Transfer_Authors || b.Book.Authors.Count == 0);
            if (chbGenres.IsEnabled) chbGenres.IsChecked = check && (b.Transfer_Genres || b.Book.Genres.Count == 0);
            if (chbPublisher.IsEnabled) chbPublisher.IsChecked = check && (b.Transfer_Publisher || b.Book.Publisher == null);
            if (chbSeries.IsEnabled) chbSeries.IsChecked = check && (b.Transfer_Series || b.Book.Series == null);
            if (chbDate.IsEnabled) chbDate.IsChecked = check && (b.Transfer_Publish_Date || b.Book.PublishDate == null);
            if (chbISBN_10.IsEnabled) chbISBN_10.IsChecked = check && (b.Transfer_ISBN || string.IsNullOrEmpty(b.Book.ISBN10));
            if (chbISBN_13.IsEnabled) chbISBN_13.IsChecked = check && (b.Transfer_EAN13 || string.IsNullOrEmpty(b.Book.ISBN13));
            if (chbPages.IsEnabled) chbPages.IsChecked = check && (b.Transfer_Pages || b.Book.Pages == 0);
            // Edition, like web links, follows the flag alone.
            if (chbEdition.IsEnabled) chbEdition.IsChecked = check && b.Transfer_Edition;
            // Front and back covers count as wanted when the stored path is non-blank but the file
            // does not exist.
            if (chbFront.IsEnabled) chbFront.IsChecked = check && (b.Transfer_Cover_Front || !string.IsNullOrWhiteSpace(b.Book.FrontCover) && !File.Exists(b.Book.FrontCoverLocation));
            if (chbBack.IsEnabled) chbBack.IsChecked = check && (b.Transfer_Cover_Back || !string.IsNullOrWhiteSpace(b.Book.BackCover) && !File.Exists(b.Book.BackCoverLocation));
        }

        /// <summary>
        /// The interface's Close is routed to Window.Close through this explicit implementation.
        /// </summary>
        void ITransferOptionsView.Close() { Close(); }
    }
}
