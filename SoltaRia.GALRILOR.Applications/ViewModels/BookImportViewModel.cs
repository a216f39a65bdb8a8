using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using System.Waf.Foundation;
using System.Windows.Input;
using System.Xml;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// An import of books read from a file: the list shows them all chosen, the user may choose
    /// fewer, and the chosen ones are added to the open library.
    /// </summary>
    public abstract class BookImportViewModel<TView> : ModalDialogViewModel<TView> where TView : IShowDialogView
    {
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;
        private string filePath;
        private IList<Book> books = new List<Book>();
        private IList selectedBooks = new List<Book>();

        protected BookImportViewModel(TView view, IEntityService entityService, SelectionService selectionService, IQuestionService questionService) : base(view)
        {
            this.entityService = entityService;
            this.selectionService = selectionService;
            QuestionService = questionService;
            ImportCommand = new DelegateCommand(Import);
        }

        protected IQuestionService QuestionService { get; }

        public ICommand ImportCommand { get; }

        public string FilePath
        {
            get { return filePath; }
            set { SetProperty(ref filePath, value); }
        }

        public IList<Book> Books
        {
            get { return books; }
            protected set
            {
                SetProperty(ref books, value);
                SelectedBooks = value.ToList();
                SelectAllInView();
            }
        }

        /// <summary>
        /// The books chosen in the list (the view hands on its selection).
        /// </summary>
        public IList SelectedBooks
        {
            get { return selectedBooks; }
            set
            {
                SetProperty(ref selectedBooks, value);
                RaisePropertyChanged(nameof(CheckedItems));
            }
        }

        public string CheckedItems => string.Format(Properties.Resources.CheckedBooks, SelectedBooks.Count, Books.Count);

        protected abstract void SelectAllInView();

        protected abstract void CloseView();

        /// <summary>
        /// Runs a read of the file; a file that can't be read is reported.
        /// </summary>
        protected void Read(Action read)
        {
            try
            {
                read();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is XmlException)
            {
                QuestionService.ShowError(string.Format(Properties.Resources.FileNotRead, FilePath, e.Message));
            }
        }

        private void Import()
        {
            var importer = new BookImporter(entityService.Entities);
            foreach (Book book in SelectedBooks.Cast<Book>().ToList())
            {
                importer.Add(book);
            }
            importer.Save();
            selectionService.Reload();
            CloseView();
        }
    }

    /// <summary>
    /// The names of a facet the books of an import are filtered by; none chosen, or All checked,
    /// keeps all books.
    /// </summary>
    public class NameFilter : Model
    {
        private readonly Action changed;
        private string selected;
        private bool isAll;

        public NameFilter(IEnumerable<string> names, Action changed)
        {
            Names = names.Distinct().OrderBy(n => n).ToList();
            this.changed = changed;
        }

        public IList<string> Names { get; }

        public string Selected
        {
            get { return selected; }
            set
            {
                if (SetProperty(ref selected, value))
                {
                    if (value != null)
                    {
                        IsAll = false;
                    }
                    changed();
                }
            }
        }

        public bool IsAll
        {
            get { return isAll; }
            set
            {
                if (SetProperty(ref isAll, value) && value)
                {
                    Selected = null;
                }
            }
        }

        public bool Matches(IEnumerable<string> names)
        {
            return Selected == null || names.Contains(Selected);
        }
    }
}
