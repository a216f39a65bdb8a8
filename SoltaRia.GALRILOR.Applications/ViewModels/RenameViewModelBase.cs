using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The files of the selected books, renamed by a name template: the preview of their new
    /// paths and the rename itself.
    /// </summary>
    public abstract class RenameViewModelBase<TView> : ViewModel<TView> where TView : IView
    {
        private readonly IEntityService entityService;
        private bool isActive;

        protected RenameViewModelBase(TView view, IEntityService entityService, SelectionService selectionService, RenameTemplate template) : base(view)
        {
            this.entityService = entityService;
            // A file's place is known through its drive.
            entityService.Entities.Drives.Load();
            Files = selectionService.SelectedBooks.SelectMany(b => b.BookFiles).Select(f => new RenameItem(f)).ToList();
            Template = template;
            Renamer.Template = template.Template;
            NotifyUpdate();
        }

        public IReadOnlyList<RenameItem> Files { get; }

        /// <summary>
        /// The saved templates; the window saves the pattern among them when it closes.
        /// </summary>
        public RenameTemplate Template { get; }

        /// <summary>
        /// The name template the files are renamed by.
        /// </summary>
        public string Pattern
        {
            get { return Renamer.Template; }
            set
            {
                Renamer.Template = value;
                OnOptionChanged();
            }
        }

        protected FileRenamer Renamer { get; } = new FileRenamer();

        public int AuthorsCount
        {
            get { return Renamer.AuthorsCount; }
            set
            {
                Renamer.AuthorsCount = value;
                OnOptionChanged();
            }
        }

        /// <summary>
        /// While the view model is active, the preview follows each change of the template and
        /// of the options.
        /// </summary>
        public bool IsActive
        {
            get { return isActive; }
            set { SetProperty(ref isActive, value); }
        }

        /// <summary>
        /// Shows the new path of each file by the template and options as they are now.
        /// </summary>
        public void NotifyUpdate()
        {
            foreach (RenameItem item in Files)
            {
                item.NewPath = Renamer.GetNewPath(item.File);
            }
        }

        public void Rename()
        {
            NotifyUpdate();
            Renamer.Rename(Files, entityService.Entities, null);
        }

        protected void Rename(ProgressViewModel progress)
        {
            NotifyUpdate();
            progress.Maximum = Files.Count;
            Renamer.Rename(Files, entityService.Entities, done => progress.Value = done);
        }

        protected void OnOptionChanged()
        {
            if (IsActive)
            {
                NotifyUpdate();
            }
        }
    }
}
