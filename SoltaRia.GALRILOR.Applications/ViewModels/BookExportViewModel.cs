using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// An export of all the books of the list or of the selected ones.
    /// </summary>
    public abstract class BookExportViewModel<TView> : ModalDialogViewModel<TView> where TView : IShowDialogView
    {
        private bool isSelectedBooks;

        protected BookExportViewModel(TView view, SelectionService selectionService, IQuestionService questionService) : base(view)
        {
            SelectionService = selectionService;
            QuestionService = questionService;
            ExportCommand = new DelegateCommand(TryExport);
        }

        protected SelectionService SelectionService { get; }

        protected IQuestionService QuestionService { get; }

        public ICommand ExportCommand { get; }

        public bool IsSelectedBooks
        {
            get { return isSelectedBooks; }
            set
            {
                if (SetProperty(ref isSelectedBooks, value))
                {
                    RaisePropertyChanged(nameof(IsAllBooks));
                }
            }
        }

        public bool IsAllBooks
        {
            get { return !IsSelectedBooks; }
            set { IsSelectedBooks = !value; }
        }

        protected IList<Book> Books => (IsSelectedBooks ? SelectionService.SelectedBooks : SelectionService.Books).ToList();

        /// <summary>
        /// Writes the file(s); a file that can't be written is reported.
        /// </summary>
        protected abstract void Export();

        /// <summary>
        /// The folder the user chooses for the file, kept in the settings as the export folder;
        /// null when none was chosen.
        /// </summary>
        protected string SelectFolder(IUserSettingsService settings)
        {
            string folder = QuestionService.SelectFolder(settings.HTMLExportFolder);
            if (folder != null)
            {
                settings.HTMLExportFolder = folder;
                settings.Save();
            }
            return folder;
        }

        protected void TryExport()
        {
            try
            {
                Export();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                QuestionService.ShowError(string.Format(Properties.Resources.ExportFailed, e.Message));
            }
        }
    }
}
