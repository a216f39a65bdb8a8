using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Kindlian.Data;
using Kindlian.Lifecycle;
using Kindlian.Services;
using MeltaDex.OPDS.Core;
using MeltaDex.Reader.Common;
using MeltaDex.OPDS.ViewModels;
using MeltaDex.ReaderService.Models;

namespace Kindlian
{
    /// <summary>
    /// The main window: loads the library and the attached readers, shows the OPDS client, opens a
    /// reader window for a book to read and adds downloaded and given books to the library.
    /// </summary>
    public class ShellViewModel : Conductor<IScreen>, IShell, IHandle<FileMessage>, IHandle<BookMessage>
    {
        private readonly IEventAggregator events;
        private readonly IWindowManager windowManager;
        private readonly IKindlianRepository repository;
        private readonly IScanService scanService;
        private readonly IDeviceService deviceService;
        private readonly OPDSClientViewModel opdsClient;

        public ShellViewModel(IEventAggregator events, IWindowManager windowManager, IKindlianRepository repository,
            IScanService scanService, IDeviceService deviceService, OPDSClientViewModel opdsClient)
        {
            this.events = events;
            this.windowManager = windowManager;
            this.repository = repository;
            this.scanService = scanService;
            this.deviceService = deviceService;
            this.opdsClient = opdsClient;
            DisplayName = "Kindlian";
            events.Subscribe(this);
        }

        /// <summary>
        /// Loads the library, adds the books found in its folder that it does not list yet, and
        /// records which of its readers are attached (and any new reader that is).
        /// </summary>
        protected override async Task OnInitializeAsync(CancellationToken cancellationToken)
        {
            repository.Load();
            scanService.Scan();
            foreach (var device in repository.Devices)
                device.IsUnplugged = true;
            deviceService.ScanDevice();
            foreach (var disk in deviceService.UsbDisks)
                deviceService.CreateOrFindDevice(disk);
            repository.Save();
            await ActivateItemAsync(opdsClient, cancellationToken);
            await base.OnInitializeAsync(cancellationToken);
        }

        public Task HandleAsync(FileMessage message, CancellationToken cancellationToken)
        {
            switch (message.Messages)
            {
                case OPDSMessages.ViewBook:
                    OpenReader(message.FilePath);
                    break;
                case OPDSMessages.DownloadedBook:
                    AddToLibrary(message.FilePath, true);
                    repository.Save();
                    OpenReader(message.FilePath, true);
                    break;
                case OPDSMessages.AddBooks:
                    foreach (var path in message.FilePaths ?? new List<string> { message.FilePath })
                        AddToLibrary(path, false);
                    repository.Save();
                    break;
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// The reader asks for a book to be opened again (its HTML5 option changed, or a book
        /// file was dropped on it) or to be added to the library.
        /// </summary>
        public Task HandleAsync(BookMessage message, CancellationToken cancellationToken)
        {
            switch (message.Messages)
            {
                case Messages.ViewBook:
                    OpenReader(message.FilePath);
                    break;
                case Messages.AddToLibrary:
                    AddToLibrary(message.FilePath, false);
                    repository.Save();
                    break;
            }
            return Task.CompletedTask;
        }

        private void AddToLibrary(string path, bool isDownloaded)
        {
            if (repository.GetBookByPath(path) != null) return;
            var book = scanService.ScanFile(path);
            book.IsDownloaded = isDownloaded;
            repository.AddBook(book);
        }

        private void OpenReader(string path, bool isDownloaded = false)
        {
            // A PDF, MOBI, TXT ... stays in the library only: the reader opens what it can read;
            // asked to view another, the OPDS client shows the error.
            if (!Directory.Exists(path) && !BookFactory.IsReadableBook(Path.GetExtension(path).ToLowerInvariant()))
            {
                if (!isDownloaded)
                    events.PublishOnUIThread(new MeltaDex.Core.ErrorMessage(MeltaDex.Core.Messages.ViewReader, string.Format(Strings.Strings.CantReadBook, Path.GetFileName(path))));
                return;
            }
            var reader = IoC.Get<BookReaderViewModel>();
            reader.FilePath = path;
            windowManager.ShowWindow(reader);
        }

        /// <summary>
        /// Saves the library and closes it with the window.
        /// </summary>
        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            if (!close) return;
            var unitOfWork = IoC.Get<IUnitOfWork>();
            if (unitOfWork.HasChanges)
                unitOfWork.Save();
            unitOfWork.Shutdown();
        }
    }
}
