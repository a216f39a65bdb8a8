using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Resources;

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
            Owner = (Window)owner;
            ShowDialog();
        }
        
        /// <summary>
        /// Copies every checkbox into the view model; a checkbox whose IsChecked is null makes the
        /// bool cast throw.
        /// </summary>
        private TransferOptionsViewModel ApplyOptions()
        {
            TransferOptionsViewModel viewmodel = this.DataContext as TransferOptionsViewModel;
            viewmodel.Transfer_ratetitle = (bool)this.chbTitle.IsChecked;
            viewmodel.Transfer_Split = (bool)this.chbSplit.IsChecked;
            viewmodel.Transfer_Binding = (bool)this.chbBinding.IsChecked; ;
            viewmodel.Transfer_Weight = (bool)this.chbWeight.IsChecked; ;
            viewmodel.Transfer_Price = (bool)this.chbPrice.IsChecked; ;
            viewmodel.Transfer_Size = (bool)this.chbDimension.IsChecked; ;
            viewmodel.Transfer_Snapshot = (bool)this.chbSynopsis.IsChecked; ;
            viewmodel.Transfer_ratecontents = (bool)this.chbTOC.IsChecked; ;
            viewmodel.Transfer_WebLinks = (bool)this.chbWebLinks.IsChecked; ;
            viewmodel.Transfer_Thumbs = (bool)this.chbThumbs.IsChecked; ;
            viewmodel.Transfer_Authors = (bool)this.chbAuthors.IsChecked; ;
            viewmodel.Transfer_Genres = (bool)this.chbGenres.IsChecked; ;
            viewmodel.Transfer_Publisher = (bool)this.chbPublisher.IsChecked; ;
            viewmodel.Transfer_Series = (bool)this.chbSeries.IsChecked; ;
            viewmodel.Transfer_Publish_Date = (bool)this.chbDate.IsChecked; ;
            viewmodel.Transfer_ISBN = (bool)this.chbISBN_10.IsChecked; ;
            viewmodel.Transfer_EAN13 = (bool)this.chbISBN_13.IsChecked; ;
            viewmodel.Transfer_Pages = (bool)this.chbPages.IsChecked; ;
            viewmodel.Transfer_Edition = (bool)this.chbEdition.IsChecked; ;
            viewmodel.Transfer_Cover_Front = (bool)this.chbFront.IsChecked; ;
            viewmodel.Transfer_Cover_Back = (bool)this.chbBack.IsChecked; ;

            // Settings are saved right after the checkbox values, and before the cover folders are
            // split.
            Settings.Default.Save();

            // One folder per line; blank lines are dropped, and empty text gives an empty array
            // instead of null.
            viewmodel.TransferFrontCoverFolder = string.IsNullOrEmpty(txtFrontCoverFolder.Text) ? new string[] { } : txtFrontCoverFolder.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);


            return viewmodel;
        }
        /// <summary>
        /// Each flag is true when the field is set to transfer in settings or the book's own value
        /// is empty, so Check All only ticks fields worth taking over.
        /// </summary>
        private void btnCheckAll_Click(object sender, RoutedEventArgs e)
        {
            ApplyOptions();
            var b = DataContext as TransferOptionsViewModel;
            bool titlePress = (bool)Settings.Default.Transfer_ratetitle || string.IsNullOrEmpty(b.Title), splitPress = (bool)Settings.Default.Transfer_Split || string.IsNullOrEmpty(b.BookData.Split), bindingPress = (bool)Settings.Default.Transfer_Binding || string.IsNullOrEmpty(b.Binding.Name),
            weightPress = (bool)Settings.Default.Transfer_Weight || b.BookData.Weight == 0, pricePress = (bool)Settings.Default.Transfer_Price || b.BookExtension.Price == 0, dimensionPress = (bool)Settings.Default.Transfer_Size || b.BookData.Dimension == null,
            snapshotPress = (bool)Settings.Default.Transfer_Snapshot || string.IsNullOrEmpty(b.Synopsis), tocPress = (bool)Settings.Default.Transfer_ratecontents || string.IsNullOrEmpty(b.TableOfContents),
            webLinksPress = (bool)Settings.Default.Transfer_WebLinks, thumbsPress = (bool)Settings.Default.Transfer_Thumbs || b.PictureExtensions == null || b.PictureExtensions.Count == 0,
            auhorsPress = (bool)Settings.Default.Transfer_Authors || b.BookExtension.Author == null || b.BookExtension.Author.Author.Count == 0, genresPress = (bool)Settings.Default.Transfer_Genres || b.Genres == null || b.Genres.Count == 0,
            publisherPress = (bool)Settings.Default.Transfer_Publisher || string.IsNullOrEmpty(b.Publisher.PublisherName), seriesPress = (bool)Settings.Default.Transfer_Series || b.Series == null || b.Series.Count == 0,
            datePress = (bool)Settings.Default.Transfer_Publish_Date || string.IsNullOrEmpty(b.Published), isbnPress = (bool)Settings.Default.Transfer_ISBN || b.ShortISBN == null, eanPress = (bool)Settings.Default.Transfer_EAN13 || b.ISBN == null,
            pagesPress = (bool)Settings.Default.Transfer_Pages || b.Pages == 0, editionPress = (bool)Settings.Default.Transfer_Edition, frontPress = (bool)Settings.Default.Transfer_Cover_Front || File.Exists(b.FrontCover),
            backPress = (bool)Settings.Default.Transfer_Cover_Back || File.Exists(b.BackCover);

            // Front and back covers and thumbnails only count toward checking when their checkbox
            // is enabled.
            CheckAllInetOptions(titlePress || splitPress || bindingPress || weightPress || pricePress || dimensionPress || snapshotPress || tocPress
                || webLinksPress || thumbsPress && (bool)chbThumbs.IsEnabled || auhorsPress || genresPress || publisherPress || seriesPress || datePress || isbnPress
                || eanPress || pagesPress || editionPress || frontPress && (bool)chbFront.IsEnabled || backPress && (bool)chbBack.IsEnabled);


            // The button stays enabled unless every field is already covered and no disabled
            // checkbox is both ticked and wanted.
            btnCheckAll.IsEnabled = !(titlePress && splitPress && bindingPress && weightPress && pricePress && dimensionPress && snapshotPress && tocPress && webLinksPress
                && thumbsPress && auhorsPress && genresPress && publisherPress && seriesPress && datePress && isbnPress && eanPress && pagesPress && editionPress
                && /*EACH Checkbox is enabled and shows True OR EACH Checkbox is disabled*/(frontPress || !((CheckBox)chbFront).IsEnabled) && (backPress || !((CheckBox)chbBack).IsEnabled)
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
            CheckAllInetOptions(false);
        }

        /// <summary>
        /// Passing false unticks every enabled option; disabled checkboxes always keep their state.
        /// </summary>
        private void CheckAllInetOptions(bool check)
        {

            var b = DataContext as TransferOptionsViewModel;
            if (chbTitle.IsEnabled) chbTitle.IsChecked = check && (Settings.Default.Transfer_ratetitle || string.IsNullOrEmpty(b.Title));
            if ((bool)chbSplit.IsEnabled) chbSplit.IsChecked = check && (Settings.Default.Transfer_Split || string.IsNullOrEmpty(b.BookData.Split));
            if ((bool)chbBinding.IsEnabled) chbBinding.IsChecked = check && (Settings.Default.Transfer_Binding || string.IsNullOrEmpty(b.Binding.Name));
            if ((bool)chbWeight.IsEnabled) chbWeight.IsChecked = check && (Settings.Default.Transfer_Weight || b.BookData.Weight == 0);
            if ((bool)chbPrice.IsEnabled) chbPrice.IsChecked = check && (Settings.Default.Transfer_Price || b.BookExtension.Price == 0);
            if ((bool)chbDimension.IsEnabled) chbDimension.IsChecked = check && (Settings.Default.Transfer_Size || b.BookData.Dimension == null);
            if ((bool)chbSynopsis.IsEnabled) chbSynopsis.IsChecked = check && (Settings.Default.Transfer_Snapshot || string.IsNullOrEmpty(b.Synopsis));
            if ((bool)chbTOC.IsEnabled) chbTOC.IsChecked = check && (Settings.Default.Transfer_ratecontents || string.IsNullOrEmpty(b.TableOfContents));
            if ((bool)chbWebLinks.IsEnabled) chbWebLinks.IsChecked = check && Settings.Default.Transfer_WebLinks;
            if ((bool)chbThumbs.IsEnabled) chbThumbs.IsChecked = check && (Settings.Default.Transfer_Thumbs || b.PictureExtensions == null || b.PictureExtensions.Count == 0);
            if ((bool)chbAuthors.IsEnabled) chbAuthors.IsChecked = check && (Settings.Default.Transfer_Authors || b.BookExtension.Author == null || b.BookExtension.Author.Author.Count == 0);
            if ((bool)chbGenres.IsEnabled) chbGenres.IsChecked = check && (Settings.Default.Transfer_Genres || b.Genres == null || b.Genres.Count == 0);
            if ((bool)chbPublisher.IsEnabled) chbPublisher.IsChecked = check && (Settings.Default.Transfer_Publisher || string.IsNullOrEmpty(b.Publisher.PublisherName));
            if ((bool)chbSeries.IsEnabled) chbSeries.IsChecked = check && (Settings.Default.Transfer_Series || b.Series == null || b.Series.Count == 0);
            if ((bool)chbDate.IsEnabled) chbDate.IsChecked = check && (Settings.Default.Transfer_Publish_Date || string.IsNullOrEmpty(b.Published));
            if ((bool)chbISBN_10.IsEnabled) chbISBN_10.IsChecked = check && (Settings.Default.Transfer_ISBN || b.ShortISBN == null);
            if ((bool)chbISBN_13.IsEnabled) chbISBN_13.IsChecked = check && (Settings.Default.Transfer_EAN13 || b.ISBN == null);
            if ((bool)chbPages.IsEnabled) chbPages.IsChecked = check && (Settings.Default.Transfer_Pages || b.Pages == 0);
            // Edition is always unticked here, whatever the value of check.
            if ((bool)chbEdition.IsEnabled) chbEdition.IsChecked = false;
            // Front and back covers count as wanted when the stored path is non-blank but the file
            // does not exist.
            if ((bool)chbFront.IsEnabled) chbFront.IsChecked = check && (Settings.Default.Transfer_Cover_Front || b.FrontCover != null && !string.IsNullOrWhiteSpace(b.FrontCover) && !File.Exists(b.FrontCover));
            if ((bool)chbBack.IsEnabled) chbBack.IsChecked = check && (Settings.Default.Transfer_Cover_Back || b.BackCover != null && !string.IsNullOrWhiteSpace(b.BackCover) && !File.Exists(b.BackCover));
        }

        void ITransferOptionsView.Close() { Close(); }
    }
}
