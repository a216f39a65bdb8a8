/*
 * Registers the Tools and Help commands with the shell in Run, and each command builds its window
 * from a new export when it is invoked. Dialogs are modal and owned by the shell's view, and their
 * exports are disposed once they close, so each opening starts afresh. The plain ShowDialog
 * overload needs each view model's View to implement IDialogView.
 */
using System;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// The main menu's Tools and Help: the ISBN check, the statistics, the file manager and the
    /// renaming, the format converter, the options, the help, About, the licence and the
    /// automatic update check.
    /// </summary>
    [Export(typeof(IModuleController))]
    internal class ToolsController : IModuleController
    {
        private readonly ShellService shellService;
        private readonly Lazy<ShellViewModel> shellViewModel;
        private readonly IUserSettingsService settings;
        private readonly IHelpService helpService;
        private readonly ExportFactory<CheckISBNViewModel> checkISBNViewModel;
        private readonly ExportFactory<StatisticsViewModel> statisticsViewModel;
        private readonly ExportFactory<FileManagerViewModel> fileManagerViewModel;
        private readonly ExportFactory<RenameFileViewModel> renameFileViewModel;
        private readonly ExportFactory<BooksFormatConverterViewModel> booksFormatConverterViewModel;
        private readonly ExportFactory<OptionsViewModel> optionsViewModel;
        private readonly ExportFactory<TrialViewModel> trialViewModel;
        private readonly ExportFactory<IAboutView> aboutView;

        [ImportingConstructor]
        public ToolsController(ShellService shellService, Lazy<ShellViewModel> shellViewModel, IUserSettingsService settings, IHelpService helpService,
            ExportFactory<CheckISBNViewModel> checkISBNViewModel, ExportFactory<StatisticsViewModel> statisticsViewModel,
            ExportFactory<FileManagerViewModel> fileManagerViewModel, ExportFactory<RenameFileViewModel> renameFileViewModel,
            ExportFactory<BooksFormatConverterViewModel> booksFormatConverterViewModel, ExportFactory<OptionsViewModel> optionsViewModel,
            ExportFactory<TrialViewModel> trialViewModel, ExportFactory<IAboutView> aboutView)
        {
            this.shellService = shellService;
            this.shellViewModel = shellViewModel;
            this.settings = settings;
            this.helpService = helpService;
            this.checkISBNViewModel = checkISBNViewModel;
            this.statisticsViewModel = statisticsViewModel;
            this.fileManagerViewModel = fileManagerViewModel;
            this.renameFileViewModel = renameFileViewModel;
            this.booksFormatConverterViewModel = booksFormatConverterViewModel;
            this.optionsViewModel = optionsViewModel;
            this.trialViewModel = trialViewModel;
            this.aboutView = aboutView;
        }

        /// <summary>
        /// Reading the lazy value here rather than in the constructor defers creating the shell
        /// view model until a command first runs.
        /// </summary>
        private object Owner => shellViewModel.Value.View;

        public void Initialize()
        {
        }

        public void Run()
        {
            var commands = shellService.Commands;
            commands["CheckISBN"] = new DelegateCommand(CheckISBN);
            commands["Statistics"] = new DelegateCommand(() => ShowDialog(statisticsViewModel));
            commands["FileManager"] = new DelegateCommand(() => ShowDialog(fileManagerViewModel));
            commands["RenameFiles"] = new DelegateCommand(() => ShowDialog(renameFileViewModel));
            // The converter alone is not a modal dialog: it is shown with ShowTopMost and has no
            // owner.
            commands["ConvertFormat"] = new DelegateCommand(() => booksFormatConverterViewModel.CreateExport().Value.ShowTopMost());
            commands["Options"] = new DelegateCommand(() => ShowDialog(optionsViewModel));
            // The owner is cast to IView for the help service, and the cast throws if the shell's
            // view is not one.
            commands["Help"] = new DelegateCommand(() => helpService.OpenHelp((IView)Owner));
            // IAboutView is the dialog itself, so the selector returns it unchanged.
            commands["About"] = new DelegateCommand(() => ShowDialog(aboutView, view => view));
            commands["Licence"] = new DelegateCommand(() => ShowDialog(trialViewModel));
            // The toggle reads the current setting for its state and saves every change at once.
            commands["CheckAutoUpdate"] = new ToggleSettingCommand(() => settings.IsAutoUpdate, value =>
            {
                settings.IsAutoUpdate = value;
                settings.Save();
            });
        }

        public void Shutdown()
        {
        }

        private void CheckISBN()
        {
            using (var export = checkISBNViewModel.CreateExport())
            {
                // The check is started, and not awaited, before the modal dialog opens, so it runs
                // while the dialog is shown.
                export.Value.CheckAsync();
                ((IDialogView)export.Value.View).ShowDialog(Owner);
            }
        }

        private void ShowDialog<T>(ExportFactory<T> factory) where T : ViewModel
        {
            // Casts each view model's View to IDialogView; a view that is not one makes the cast
            // throw.
            ShowDialog(factory, viewModel => (IDialogView)viewModel.View);
        }

        private void ShowDialog<T>(ExportFactory<T> factory, Func<T, IDialogView> view)
        {
            // The export is disposed only after ShowDialog returns, because the dialog is modal.
            using (var export = factory.CreateExport())
            {
                view(export.Value).ShowDialog(Owner);
            }
        }
    }
}
