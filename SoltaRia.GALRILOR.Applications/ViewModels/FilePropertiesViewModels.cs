using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// A modal window of a book file's properties, or of one item of them, with OK and Cancel.
    /// </summary>
    public abstract class MetadataDialogViewModel<TView> : ViewModel<TView> where TView : IMetadataDialogView
    {
        private readonly Action close;
        private bool accepted;

        /// <summary>
        /// close is the view's Close, which each view interface declares for itself.
        /// </summary>
        protected MetadataDialogViewModel(TView view, Action close) : base(view)
        {
            this.close = close;
            OkCommand = new DelegateCommand(Ok);
            CancelCommand = new DelegateCommand(close);
        }

        public ICommand OkCommand { get; }

        public ICommand CancelCommand { get; }

        /// <summary>
        /// Shows the window until it closes; true when it closed by OK.
        /// </summary>
        protected bool ShowDialogCore(object owner)
        {
            accepted = false;
            ViewCore.ShowDialog(owner);
            return accepted;
        }

        protected virtual void Ok()
        {
            accepted = true;
            close();
        }
    }

    /// <summary>
    /// The properties window of a book file: it reads the file's metadata when it opens and
    /// writes it back on OK; Cancel leaves the file as it was. The "..." buttons take the title,
    /// the authors, the genres and the tags (as keywords) of the file's book in the library; the
    /// lists are edited one item at a time in the MetaData editors.
    /// </summary>
    public abstract class FilePropertiesViewModel<TView> : MetadataDialogViewModel<TView> where TView : IMetadataDialogView
    {
        private readonly IQuestionService questionService;
        private FileMetadata metadata;

        protected FilePropertiesViewModel(TView view, Action close, MetadataFormat format, IQuestionService questionService,
            MetadataEditors editors) : base(view, close)
        {
            Format = format;
            this.questionService = questionService;
            Editors = editors;
            GetTitleCommand = FromBook(() => Metadata.Title = Book.Title);
            GetAuthorCommand = FromBook(GetAuthor);
            GetGenresCommand = FromBook(GetGenres);
            GetKeywordsCommand = FromBook(() => Metadata.Keywords = string.Join(", ", Book.Tags.Select(t => t.Name)));
            ShowContentsCommand = new DelegateCommand(ShowContents);
        }

        public MetadataFormat Format { get; }

        protected MetadataEditors Editors { get; }

        public BookFile BookFile { get; private set; }

        public Book Book => BookFile?.Book;

        public FileMetadata Metadata
        {
            get { return metadata; }
            private set { SetProperty(ref metadata, value); }
        }

        public MetadataList Persons { get; private set; }

        public MetadataList Subjects { get; private set; }

        public MetadataList Identifiers { get; private set; }

        public MetadataList Sequences { get; private set; }

        public ICommand GetTitleCommand { get; }

        public ICommand GetAuthorCommand { get; }

        public ICommand GetGenresCommand { get; }

        public ICommand GetKeywordsCommand { get; }

        public ICommand ShowContentsCommand { get; }

        /// <summary>
        /// The editor of one subject; FB2's subjects are genres.
        /// </summary>
        protected virtual Func<object, MetadataEntry, bool> SubjectEditor => Editors.EditSubject;

        /// <summary>
        /// Reads the file's metadata and shows them; true when they were written back. A file
        /// that can't be read as of the format is told, and the window does not open.
        /// </summary>
        public bool ShowDialog(object owner, BookFile bookFile)
        {
            BookFile = bookFile;
            try
            {
                Metadata = Format.Read(bookFile.BookLocation);
            }
            catch (Exception e)
            {
                questionService.ShowError(string.Format(Properties.Resources.FileNotRead, bookFile.FileName, e.Message));
                return false;
            }
            Persons = new MetadataList(Metadata.Persons, entry => Editors.EditPerson(View, entry));
            Subjects = new MetadataList(Metadata.Subjects, entry => SubjectEditor(View, entry));
            Identifiers = new MetadataList(Metadata.Identifiers, entry => Editors.EditIdentifier(View, entry));
            Sequences = new MetadataList(Metadata.Sequences, entry => Editors.EditSequence(View, entry));
            // The window's bindings read the lists made now.
            RaisePropertyChanged(string.Empty);
            return ShowDialogCore(owner);
        }

        /// <summary>
        /// Writes the metadata into the file and closes; a file that can't be written is told,
        /// and the window stays open.
        /// </summary>
        protected override void Ok()
        {
            try
            {
                Format.Write(BookFile.BookLocation, Metadata);
            }
            catch (Exception e)
            {
                questionService.ShowError(string.Format(Properties.Resources.MetadataNotWritten, BookFile.FileName, e.Message));
                return;
            }
            base.Ok();
        }

        /// <summary>
        /// The book's authors replace the file's, the persons of other roles stay after them.
        /// </summary>
        protected virtual void GetAuthor()
        {
            var others = Metadata.Persons.Where(p => !p.IsAuthor).ToList();
            Metadata.Persons.Clear();
            foreach (var person in Book.Authors.Select(a => new MetadataEntry { Name = a.FullName, Value = MetadataEntry.AuthorRole }).Concat(others))
            {
                Metadata.Persons.Add(person);
            }
        }

        protected virtual void GetGenres()
        {
            Metadata.Subjects.Clear();
            foreach (var genre in Book.Genres)
            {
                Metadata.Subjects.Add(new MetadataEntry { Name = genre.Name });
            }
        }

        /// <summary>
        /// A "..." button's command: it does nothing for a file of no book.
        /// </summary>
        private DelegateCommand FromBook(Action action)
        {
            return new DelegateCommand(() =>
            {
                if (Book != null)
                {
                    action();
                }
            });
        }

        private void ShowContents()
        {
            try
            {
                Editors.ShowContents(View, Format.ReadContents(BookFile.BookLocation));
            }
            catch (Exception e)
            {
                questionService.ShowError(string.Format(Properties.Resources.FileNotRead, BookFile.FileName, e.Message));
            }
        }
    }

    /// <summary>
    /// A PDF's document information: six text fields.
    /// </summary>
    [Export]
    public class PDFPropertiesViewModel : FilePropertiesViewModel<IPDFPropertiesView>
    {
        [ImportingConstructor]
        public PDFPropertiesViewModel(IPDFPropertiesView view, IQuestionService questionService, MetadataEditors editors)
            : base(view, view.Close, new PdfMetadataFormat(), questionService, editors)
        {
        }

        protected override void GetAuthor()
        {
            Metadata.Author = Book.GetAuthorsLine();
        }

        protected override void GetGenres()
        {
            Metadata.Subject = Book.GenresLine;
        }
    }

    [Export]
    public class EpubPropertiesViewModel : FilePropertiesViewModel<IEpubPropertiesView>
    {
        [ImportingConstructor]
        public EpubPropertiesViewModel(IEpubPropertiesView view, IQuestionService questionService, MetadataEditors editors)
            : base(view, view.Close, new EpubMetadataFormat(), questionService, editors)
        {
        }
    }

    [Export]
    public class FB2PropertiesViewModel : FilePropertiesViewModel<IFB2PropertiesView>
    {
        [ImportingConstructor]
        public FB2PropertiesViewModel(IFB2PropertiesView view, IQuestionService questionService, MetadataEditors editors)
            : base(view, view.Close, new FB2MetadataFormat(), questionService, editors)
        {
        }

        protected override Func<object, MetadataEntry, bool> SubjectEditor => Editors.EditGenre;
    }

    [Export]
    public class MobiPropertiesViewModel : FilePropertiesViewModel<IMobiPropertiesView>
    {
        [ImportingConstructor]
        public MobiPropertiesViewModel(IMobiPropertiesView view, IQuestionService questionService, MetadataEditors editors)
            : base(view, view.Close, new MobiMetadataFormat(), questionService, editors)
        {
        }
    }
}
