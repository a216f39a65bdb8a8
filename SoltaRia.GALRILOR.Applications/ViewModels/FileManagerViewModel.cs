/*
 * A file manager dialog that renames the selected books' files by template and moves them into a
 * target folder. Its options pass straight through to the Renamer, and the target and book-folder
 * options call OnOptionChanged when they change. The rename runs inside a new progress view model
 * for each command.
 */
using System.ComponentModel.Composition;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The tabs of the file manager, in their order.
    /// </summary>
    public enum SelectedTabView
    {
        Rename,
        Move
    }

    /// <summary>
    /// Renames the selected books' files by a name template and moves them to a target folder,
    /// each book's in a folder of its own if asked; the preview shows where each file goes.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class FileManagerViewModel : RenameViewModelBase<IFileManagerView>
    {
        private readonly IQuestionService questionService;
        private readonly ExportFactory<ProgressViewModel> progressViewModel;

        [ImportingConstructor]
        public FileManagerViewModel(IFileManagerView view, IEntityService entityService, SelectionService selectionService, RenameTemplate template,
            IQuestionService questionService, ExportFactory<ProgressViewModel> progressViewModel)
            : base(view, entityService, selectionService, template)
        {
            this.questionService = questionService;
            this.progressViewModel = progressViewModel;
            IsActive = true;
            SelectFolderCommand = new DelegateCommand(SelectFolder);
            RenameCommand = new DelegateCommand(RenameWithProgress);
        }

        /// <summary>
        /// The tab index is read from Utility's value on each get: Rename is 0 and Move is 1.
        /// </summary>
        public int SelectedTab => (int)Utility.SelectedTabView;

        public ICommand SelectFolderCommand { get; }

        public ICommand RenameCommand { get; }

        public string TargetFolder
        {
            get { return Renamer.TargetFolder; }
            set
            {
                Renamer.TargetFolder = value;
                RaisePropertyChanged();
                // OnOptionChanged runs after the change is raised, for the folder and book-folder
                // options but not for IsCreateFolder.
                OnOptionChanged();
            }
        }

        public bool IsBookFolder
        {
            get { return Renamer.IsBookFolder; }
            set
            {
                Renamer.IsBookFolder = value;
                OnOptionChanged();
            }
        }

        public bool IsCreateFolder
        {
            get { return Renamer.IsCreateFolder; }
            set { Renamer.IsCreateFolder = value; }
        }

        private void SelectFolder()
        {
            // A cancelled dialog returns null and keeps the current target folder.
            string folder = questionService.SelectFolder(TargetFolder);
            if (folder != null)
            {
                TargetFolder = folder;
            }
        }

        private void RenameWithProgress()
        {
            // Each run gets its own progress view model from the ExportFactory. It is disposed
            // when Run returns.
            using (var progress = progressViewModel.CreateExport())
            {
                progress.Value.Message = Properties.Resources.Renaming;
                progress.Value.Run(View, () => Rename(progress.Value));
            }
        }
    }
}
