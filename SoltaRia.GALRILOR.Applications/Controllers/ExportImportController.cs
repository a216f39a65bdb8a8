/*
 * Registers named commands in shellService.Commands for export, import and library tools, and each
 * command opens its dialog owned by the main window. Each dialog's view model comes from an
 * ExportFactory, so every opening gets a fresh instance, which is disposed after the dialog
 * closes. Some commands check the selection first: merging needs at least two books, the file list
 * needs a selected book, and a folder scan needs a chosen folder.
 */
using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// The main menu's exports (miExport), imports (miOpen) and the tools that add, scan and
    /// tidy the library's books and files (miTools); each opens its window over the main window.
    /// </summary>
    [Export(typeof(IModuleController)), Export]
    internal class ExportImportController : IModuleController
    {
        [Import]
        private ShellService shellService;

        [Import]
        private SelectionService selectionService;

        [Import]
        private IQuestionService questionService;

        /// <summary>
        /// AllowDefault lets composition succeed without a shell view model. Owner is then null and
        /// dialogs open without an owner.
        /// </summary>
        [Import(AllowDefault = true)]
        private Lazy<ShellViewModel> shellViewModel;

        [Import]
        private ExportFactory<CVSExportViewModel> cvsExport;

        [Import]
        private ExportFactory<HTMLExportViewModel> htmlExport;

        [Import]
        private ExportFactory<TextExportViewModel> textExport;

        [Import]
        private ExportFactory<XMLExportViewModel> xmlExport;

        [Import]
        private ExportFactory<ImportViewModel> import;

        [Import]
        private ExportFactory<ImportGoogleLibraryViewModel> importGoogleLibrary;

        [Import]
        private ExportFactory<ImportTextFileViewModel> importTextFile;

        [Import]
        private ExportFactory<AddISBNViewModel> addISBN;

        [Import]
        private ExportFactory<ScanListViewModel> scanList;

        [Import]
        private ExportFactory<FileParserViewModel> fileParser;

        [Import]
        private ExportFactory<DuplicateBooksViewModel> duplicateBooks;

        [Import]
        private ExportFactory<MergeBookFilesViewModel> mergeBookFiles;

        [Import]
        private ExportFactory<SelectBookFileViewModel> selectBookFile;

        /// <summary>
        /// Read each time a dialog opens, which creates the shell view model on first use.
        /// </summary>
        private object Owner => shellViewModel?.Value.View;

        public void Initialize()
        {
        }

        public void Run()
        {
            Add("ExportCSV", cvsExport);
            Add("ExportHTML", htmlExport);
            Add("ExportText", textExport);
            Add("ExportXML", xmlExport);
            Add("ImportLibrary", import);
            Add("ImportGoogleLibrary", importGoogleLibrary);
            Add("ImportTextFile", importTextFile);
            Add("AddISBN", addISBN);
            Add("FindDuplicates", duplicateBooks);
            Add("ParseFileNames", fileParser);
            shellService.Commands["ScanFolder"] = new DelegateCommand(ScanFolder);
            shellService.Commands["MergeBookFiles"] = new DelegateCommand(() =>
            {
                // Merging needs at least two books; with fewer, the user sees a message and no
                // dialog opens.
                if (selectionService.SelectedBooks.Count < 2)
                {
                    questionService.ShowMessage(Properties.Resources.SelectBooksToMerge);
                    return;
                }
                Show(mergeBookFiles);
            });
            shellService.Commands["BookFiles"] = new DelegateCommand(() =>
            {
                // With no selected book the command does nothing, and no message is shown.
                if (selectionService.SelectedBook != null)
                {
                    Show(selectBookFile);
                }
            });
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Scans the folder the user picks and shows the books found.
        /// </summary>
        private void ScanFolder()
        {
            string folder = questionService.SelectFolder(null);
            // A cancelled picker gives null or empty, and then nothing opens.
            if (!string.IsNullOrEmpty(folder))
            {
                // Folder is set before Scan, and the scan runs before the dialog is shown.
                Show(scanList, vm => { vm.Folder = folder; vm.Scan(); });
            }
        }

        private void Add<T>(string name, ExportFactory<T> factory) where T : IModalDialogViewModel
        {
            shellService.Commands[name] = new DelegateCommand(() => Show(factory));
        }

        private void Show<T>(ExportFactory<T> factory, Action<T> prepare = null) where T : IModalDialogViewModel
        {
            // The export is disposed when ShowDialog returns, so the view model lasts for only one
            // opening.
            using (var export = factory.CreateExport())
            {
                // prepare runs before the dialog is shown, so the view model is ready when its
                // window opens.
                prepare?.Invoke(export.Value);
                export.Value.ShowDialog(Owner);
            }
        }
    }
}
