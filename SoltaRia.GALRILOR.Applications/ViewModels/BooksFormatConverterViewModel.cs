using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// Converts the files of the selected books to the converter's format and shows its log;
    /// each file made is added to its book.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class BooksFormatConverterViewModel : ViewModel<IBooksFormatConverterView>
    {
        private readonly IEntityService entityService;
        private readonly StringBuilder log = new StringBuilder();
        private bool isConverting;

        [ImportingConstructor]
        public BooksFormatConverterViewModel(IBooksFormatConverterView view, IEntityService entityService, SelectionService selectionService) : base(view)
        {
            this.entityService = entityService;
            entityService.Entities.Drives.Load();
            Files = selectionService.SelectedBooks.SelectMany(b => b.BookFiles).Where(f => BookFormatConverter.CanConvert(f.BookLocation)).ToList();
            ConvertCommand = new DelegateCommand(async () => await ConvertAsync(), () => !isConverting);
        }

        public BookFormatConverter Converter { get; } = new BookFormatConverter();

        public string OutputExtension => BookFormatConverter.OutputExtension;

        /// <summary>
        /// The files of the selected books that the converter takes.
        /// </summary>
        public IReadOnlyList<BookFile> Files { get; }

        public string Log => log.ToString();

        public DelegateCommand ConvertCommand { get; }

        public void ShowTopMost()
        {
            ViewCore.ShowTopMost();
        }

        /// <summary>
        /// Converts the files one after the other, away from the caller's thread; the caller's
        /// thread adds the files made to the library.
        /// </summary>
        public async Task ConvertAsync()
        {
            isConverting = true;
            ConvertCommand.RaiseCanExecuteChanged();
            foreach (BookFile file in Files)
            {
                log.AppendLine(string.Format(Properties.Resources.Converting, file.BookLocation));
                RaisePropertyChanged(nameof(Log));
                string output = await Task.Run(() => Converter.Convert(file.BookLocation, log));
                log.AppendLine(output == null ? Properties.Resources.ConvertFailed : string.Format(Properties.Resources.Converted, output));
                if (output != null && !file.Book.BookFiles.Any(f => f.BookLocation == output))
                {
                    var bookFile = new BookFile { Drive = file.Drive, Size = new FileInfo(output).Length };
                    bookFile.SetPath(output);
                    file.Book.BookFiles.Add(bookFile);
                    entityService.Entities.SaveChanges();
                }
                RaisePropertyChanged(nameof(Log));
            }
            isConverting = false;
            ConvertCommand.RaiseCanExecuteChanged();
        }
    }
}
