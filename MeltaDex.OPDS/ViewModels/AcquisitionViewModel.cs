/*
 * Backs the detail screen for one catalog entry, built from an AcquisitionItemViewModel and the
 * owning OPDSClientViewModel. The constructor collects the entry's optional metadata as
 * label/value rows and converts its HTML description to RTF on a background task. Save-all
 * downloads every link not yet downloaded in parallel, then runs the save step, which marks the
 * client busy and navigates it back. Related links navigate inside the client. Alternate and buy
 * links are handed to the system's default handler, but only when they are absolute http or https
 * addresses.
 */
using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using MeltaDex.Core.Data;
using MeltaDex.OPDS.Models;
using MeltaDex.ReaderService.Models.RTF;
using Caliburn.Micro;

    namespace MeltaDex.OPDS.ViewModels
{
    public class AcquisitionViewModel : Screen
    {
        /// <summary>
        /// Rows appear in a fixed order: published, language, categories, last updated; a missing
        /// or empty value gets no row.
        /// </summary>
        public List<Tuple<string, string>> Parametres { get; set; } = new List<Tuple<string, string>>();
        private readonly OPDSClientViewModel clientViewModel;

        public AcquisitionViewModel(AcquisitionItemViewModel itemViewModel, OPDSClientViewModel clientViewModel)
        {
            ItemViewModel = itemViewModel;
            this.clientViewModel = clientViewModel;
            SaveBook = new DelegateCommand(o => SaveBookMethod());
            SaveAllBooks = new DelegateCommand(o => SaveAllBooksMethod());
            OpenRelatedLink = new DelegateCommand(o => OpenRelatedLinkMethod(o as ILinkViewModel));

            if (!string.IsNullOrEmpty(itemViewModel.Issued))
            {
                Parametres.Add(new Tuple<string, string>(Strings.Strings.Publisheddd, itemViewModel.Issued));
            }
            if (!string.IsNullOrEmpty(itemViewModel.Language))
            {
                Parametres.Add(new Tuple<string, string>(Strings.Strings.Languagedd, itemViewModel.Language));
            }
            if (!string.IsNullOrEmpty(itemViewModel.Categories))
            {
                Parametres.Add(new Tuple<string, string>(Strings.Strings.Categoriesdd, itemViewModel.Categories));
            }
            if (itemViewModel.LastUpdatedTime.HasValue)
            {
                // The timestamp is formatted by the value's own ToString, so its layout follows
                // the current culture.
                Parametres.Add(new Tuple<string, string>(Strings.Strings.LastUpdateddd, itemViewModel.LastUpdatedTime.ToString()));
            }
            if (!string.IsNullOrEmpty(itemViewModel.HtmlContent))
            {
                // The conversion runs off the calling thread; HtmlContent stays null until it
                // finishes and then raises its change notification.
                Task.Run(() => HtmlContent = new RtfConverter().ConvertHTMLtoRTF(itemViewModel.HtmlContent));
            }
          
        }

        private string htmlContent;
        public string HtmlContent
        {
            get => htmlContent;
            set
            {
                htmlContent = value; 
                NotifyOfPropertyChange();
            }
        }

       private void OpenRelatedLinkMethod(ILinkViewModel link)
        {
            // A command parameter that is not an ILinkViewModel arrives here as null and does
            // nothing.
            if (link != null)
            {
                if (link is RelatedLinkViewModel)
                {
                    var uri = link.Uri;
                    // Related links stay inside the client and are loaded as another catalog page
                    // rather than opened in a browser; a link without an address opens nothing.
                    if (uri != null)
                        clientViewModel.Navigate(uri.ToString());
                    return;
                }

                // Any exception from launching the address is swallowed, so a failed launch leaves
                // the screen as it was.
                if (link is AlternateLinkViewModel || link is BuyLinkViewModel)
                {
                    try
                    {
                        var uri = link.Uri;
                        // Relative addresses and schemes other than http and https, such as mailto
                        // or file, are ignored and never launched.
                        if (uri == null || !uri.IsAbsoluteUri ||
                            (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                            return;

                        Process.Start(new ProcessStartInfo(uri.ToString()) { UseShellExecute = true });
                    }
                    catch (Exception)
                    { 
                    }
                }
            }
        }
 
        private async void SaveAllBooksMethod()
        {
            // Links that are already downloaded are filtered out, so DownloadAsync does not
            // publish a ViewBook message for them. WhenAll waits until every started download has
            // finished.
            await Task.WhenAll(AcquisitionLinks.Where(acquisitionLinkViewModel => !acquisitionLinkViewModel.IsDownloaded)
                .Select(acquisitionLinkViewModel => acquisitionLinkViewModel.DownloadAsync()));

            // The save step runs only after all downloads have ended, whether they succeeded or
            // not.
            SaveBookMethod();
        }

        public ICommand SaveBook { get; set; }
        public ICommand SaveAllBooks { get; set; }
        public ICommand OpenRelatedLink { get; set; }

        private async void SaveBookMethod()
        {
            string cover = string.Empty;
            // The client's busy flag is set here, and this method does not reset it.
            clientViewModel.IsBusy = true;
            await Task.Run(() => ConvertBook(cover));

            // Back runs only after the background ConvertBook task has completed.
            clientViewModel.Back();
        }

        private bool ConvertBook(string coverPath)
        {
           
            return true;
        }

        
        public AcquisitionItemViewModel ItemViewModel { get; set; }

        /// <summary>
        /// An entry without a large image falls back to a relative placeholder image.
        /// </summary>
        public Uri LargeImageUri => ItemViewModel.LargeImageUri ?? new Uri("/Images/nocover.jpg", UriKind.Relative);

        public string Title => ItemViewModel.Title;
        public string Authors => ItemViewModel.Authors;
        
        private bool isBusy;
        public bool IsBusy
        {
            get => isBusy;
            set
            {
                isBusy = value;
                NotifyOfPropertyChange();
            }
        }

        /// <summary>
        /// These collections pass straight through to the item view model.
        /// </summary>
        public IEnumerable<AcquisitionLinkViewModel> AcquisitionLinks => ItemViewModel.AcquisitionLinks;
        public IEnumerable<ILinkViewModel> RelatedLinks => ItemViewModel.RelatedLinks;
        public IEnumerable<ILinkViewModel> BuyLinks => ItemViewModel.BuyLinks;

    }
}
