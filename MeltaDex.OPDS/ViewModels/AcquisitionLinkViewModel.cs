/*
 * Represents one acquisition link of a catalog entry and downloads the file it points to into the
 * configured download folder. The constructor wires three commands, and Download runs
 * DownloadAsync. The IsBusy, IsDownloading and IsDownloaded flags drive the commands' can-execute
 * checks, so DownloadAsync invalidates those checks before and after a transfer. Once a file is
 * downloaded, another call publishes a ViewBook message for the saved path instead of fetching the
 * file again. A successful transfer fills BookLocation, FileName and Size and publishes
 * DownloadedBook; a failed one publishes an error message and leaves IsDownloaded false.
 */
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.ServiceModel.Syndication;
using System.Threading.Tasks;
using MeltaDex.Core;
using MeltaDex.Core.Helpers;
using MeltaDex.Helper;
using MeltaDex.OPDS.Core;
using MeltaDex.OPDS.Models;
using Caliburn.Micro;
using Action = System.Action;

namespace MeltaDex.OPDS.ViewModels
{
    public class AcquisitionLinkViewModel :  LinkViewModel
    {
        public AcquisitionLinkViewModel(SyndicationLink link, Uri rootUri) : base(link, rootUri)
        {
            // FileName starts as the link's full address and is replaced by the saved file's bare
            // name once a download completes.
            FileName = Uri?.AbsoluteUri;
            Download = new DelegateCommand(DownloadMethod, CanDownload);
            OpenBookLocation = new DelegateCommand(OpenBookLocationMethod, CanOpenBookLocation);
            OpenAcquisitionLink = new DelegateCommand(NavigateMethod, CanNavigate);
        }

        private bool CanOpenBookLocation(object obj)
        {
            // Both checks are needed: IsDownloaded stays true even if the saved file has since
            // been removed from disk.
            return IsDownloaded && File.Exists(BookLocation);
        }

        private void OpenBookLocationMethod(object obj)
        {
        }

        public DelegateCommand Download { get; set; }
        public DelegateCommand OpenBookLocation { get; set; }
        public DelegateCommand OpenAcquisitionLink { get; set; }

        private int progress;
        public int Progress
        {
            get => progress;
            set
            {
                progress = value;
                NotifyOfPropertyChange();
            }
        }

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

        private bool isDownloaded;
        public bool IsDownloaded
        {
            get => isDownloaded;
            set
            {
                isDownloaded = value;
                NotifyOfPropertyChange();
            }
        }

        private string fileName;
        public string FileName
        {
            get => fileName;
            set
            {
                fileName = value;
                NotifyOfPropertyChange();
            }
        }

        private string bookLocation;
        public string BookLocation
        {
            get => bookLocation;
            set
            {
                bookLocation = value;
                NotifyOfPropertyChange();
            }
        }

        private long size;
        public long Size
        {
            get => size;
            set
            {
                size = value;
                NotifyOfPropertyChange();
            }
        }

        private bool isDownloading;
        public bool IsDownloading
        {
            get => isDownloading;
            set
            {
                isDownloading = value;
                NotifyOfPropertyChange(() => IsDownloading);
            }
        }

        /// <summary>
        /// The extension comes from the link's media type; DisplayExtension upper-cases it and
        /// drops the leading dot, so ".epub" is shown as "EPUB".
        /// </summary>
        public string Extension => FileHelper.GetFileExtensionByMime(MediaType);
        public string DisplayExtension => Extension?.ToUpper().TrimStart('.');

        private bool CanDownload(object obj)
        {
            // A link without an address can never be downloaded, and a transfer in progress blocks
            // a second one until IsDownloading is reset.
            return Uri != null && !IsDownloading;
        }

        private string GetSavedFileName()
        {
            // The name is the sanitized book title plus the media-type extension, so links with
            // the same title and media type resolve to the same path in DownloadPath.
            var file = StringHelper.SanitizeFileName(BookTitle) + Extension;
            return Path.Combine(IoC.Get<IOPDSSettings>().DownloadPath, file);
        }

        /// <summary>
        /// This async void wrapper lets the command start the task; DownloadAsync catches errors
        /// from the transfer itself.
        /// </summary>
        public async void DownloadMethod(object obj) => await DownloadAsync();

        public async Task<bool> DownloadAsync()
        {
            // A second request for a finished download opens the saved book instead. It returns
            // false because nothing new was fetched.
            if (IsDownloaded)
            {
                IoC.Get<IEventAggregator>().PublishOnUIThread(new FileMessage(OPDSMessages.ViewBook, BookLocation));
                return false;
            }

            var filename = GetSavedFileName();

            if (string.IsNullOrEmpty(filename))
                return false;

            // The flags are set before the transfer, and Download is invalidated so its button is
            // disabled while IsDownloading is true.
            IsBusy = true;
            IsDownloaded = false;
            IsDownloading = true;
            Download.InvalidateCanExecute();
            try
            {
                using (var client = new WebClient())
                {
                    client.UseDefaultCredentials = true;
                    // Progress receives the client's 0–100 percentage for binding to a progress
                    // display.
                    client.DownloadProgressChanged +=
                        (s, e) => { Progress = e.ProgressPercentage; };

                    // This handler also runs when the transfer fails or is cancelled; then the
                    // await below throws and the catch block reports the error.
                    client.DownloadFileCompleted += (s, e) =>
                    {
                        if (e.Error != null || e.Cancelled)
                            return;
                        // These steps run only on success, so BookLocation and Size always
                        // describe a file that was fully written.
                        IsBusy = false;
                         IsDownloaded = true;
                        BookLocation = filename;
                        FileName = Path.GetFileName(filename);
                        // Size is read from the saved file on disk, not taken from the response.
                        Size = new FileInfo(BookLocation).Length;
                        IoC.Get<IEventAggregator>().PublishOnUIThread(new FileMessage(OPDSMessages.DownloadedBook, BookLocation));
                    };

                    await client.DownloadFileTaskAsync(Uri, filename);
                }       
            }
            catch (Exception ex)
            {
                // The error goes out as a message, and the method falls through to reset the busy
                // flags like a successful run.
                IoC.Get<IEventAggregator>().PublishOnUIThread(new ErrorMessage(Messages.ViewReader, ex.Message));
                IsDownloaded = false;
            }

            // OpenBookLocation depends on IsDownloaded and the file existing, so it is invalidated
            // after either outcome.
            OpenBookLocation.InvalidateCanExecute();
            IsBusy = false;
            IsDownloading = false;
            Download.InvalidateCanExecute();

            // Callers get true only when this call finished a new download.
            return IsDownloaded;
        }
    }
}
