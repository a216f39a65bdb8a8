/*
 * Registers the "FileProperties" command, which opens the metadata window for a BookFile's format.
 * The constructor builds a case-insensitive table from extension to a delegate that opens the
 * matching properties view model owned by the main window. The mobi family shares one delegate.
 * ShowProperties looks up the file's extension and returns the delegate's bool. For an unknown
 * format it shows an error and returns false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// Gives the named command "FileProperties" (parameter: the BookFile), which opens the
    /// properties window of the file's format.
    /// </summary>
    [Export(typeof(IModuleController)), Export]
    internal class FilePropertiesController : IModuleController
    {
        private readonly ShellService shellService;
        private readonly IQuestionService questionService;
        /// <summary>
        /// Keys include the leading dot, and the comparer makes ".EPUB" match ".epub".
        /// </summary>
        private readonly Dictionary<string, Func<object, BookFile, bool>> windows;

        [Import(AllowDefault = true)]
        private Lazy<ShellViewModel> shellViewModel;

        [ImportingConstructor]
        public FilePropertiesController(ShellService shellService, IQuestionService questionService, ExportFactory<PDFPropertiesViewModel> pdf,
            ExportFactory<EpubPropertiesViewModel> epub, ExportFactory<FB2PropertiesViewModel> fb2, ExportFactory<MobiPropertiesViewModel> mobi)
        {
            this.shellService = shellService;
            this.questionService = questionService;
            // One delegate serves .mobi, .azw, .azw3 and .prc, so all four open the same window.
            Func<object, BookFile, bool> mobiWindow = (owner, file) => MetadataEditors.Show(mobi, v => v.ShowDialog(owner, file));
            windows = new Dictionary<string, Func<object, BookFile, bool>>(StringComparer.OrdinalIgnoreCase)
            {
                [".pdf"] = (owner, file) => MetadataEditors.Show(pdf, v => v.ShowDialog(owner, file)),
                [".epub"] = (owner, file) => MetadataEditors.Show(epub, v => v.ShowDialog(owner, file)),
                [".fb2"] = (owner, file) => MetadataEditors.Show(fb2, v => v.ShowDialog(owner, file)),
                [".mobi"] = mobiWindow,
                [".azw"] = mobiWindow,
                [".azw3"] = mobiWindow,
                [".prc"] = mobiWindow
            };
        }

        public void Initialize()
        {
        }

        public void Run()
        {
            // A parameter that is not a BookFile becomes null, and ShowProperties then returns
            // false without showing anything.
            shellService.Commands["FileProperties"] = new DelegateCommand(p => ShowProperties(p as BookFile));
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// True when the file's metadata were edited and written; a file of another format is
        /// told.
        /// </summary>
        public bool ShowProperties(BookFile bookFile)
        {
            if (bookFile == null)
            {
                return false;
            }
            // Matches on bookFile.Extension, so a file with an extension not in the table is
            // rejected here.
            if (!windows.TryGetValue(bookFile.Extension, out var window))
            {
                // The message names the format through ExtensionUpper.
                questionService.ShowError(string.Format(Properties.Resources.NoFileProperties, bookFile.ExtensionUpper));
                return false;
            }
            // Owner is null when no shell view model was composed.
            return window(shellViewModel?.Value.View, bookFile);
        }
    }
}
