/*
 * View models of the dialogs that work on book files and duplicate books: reading title and author
 * from file names, opening, copying or finding a book's file, merging books and removing
 * duplicates. MEF builds each dialog anew for every use (NonShared), and the dialog takes its
 * books from SelectionService when it is created, so it works on the selection of that moment.
 * Dialogs that change books save through the shared entity context and then reload the selection
 * so the main list shows the change. SelectBookFileViewModel hands a missing file to
 * FileFinderViewModel, which stores the new path.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data.Entity;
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
    /// A book and the title and author found in the name of its first file.
    /// </summary>
    public class FileParserItem : IDataGridBookItemView
    {
        public FileParserItem(Book book)
        {
            Book = book;
            // Only the first file's name, without extension, is parsed; First throws for a book
            // without files, so callers pass only books that have some.
            FileName = book.BookFiles.First().FileNameWithoutExtension;
            (Author, Title) = FileNameParser.Parse(FileName);
        }

        public Book Book { get; }

        public string FileName { get; }

        public string Title { get; }

        public string Author { get; }

        /// <summary>
        /// A null Author means nothing was found in the file name; this text is what the item shows
        /// for that.
        /// </summary>
        public string CheckBook => Author != null ? "Encontrado" : "No encontrado";
    }

    /// <summary>
    /// Finds title and author in the file names of the selected books (all books when none is
    /// selected) and gives them to the books where both were found.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class FileParserViewModel : ModalDialogViewModel<IFileParserView>
    {
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;

        [ImportingConstructor]
        public FileParserViewModel(IFileParserView view, IEntityService entityService, SelectionService selectionService) : base(view)
        {
            this.entityService = entityService;
            this.selectionService = selectionService;
            // Falls back to every book when nothing is selected.
            var books = selectionService.SelectedBooks.Any() ? selectionService.SelectedBooks : selectionService.Books;
            // Books without files are left out, since FileParserItem reads its first file's name.
            Items = books.Where(b => b.BookFiles.Any()).Select(b => new FileParserItem(b)).ToList();
            ApplyCommand = new DelegateCommand(Apply);
        }

        public IList<FileParserItem> Items { get; }

        public ICommand ApplyCommand { get; }

        private void Apply()
        {
            var importer = new BookImporter(entityService.Entities);
            // Only items whose author was found are changed, and their title and authors are
            // replaced, not merged.
            foreach (FileParserItem item in Items.Where(i => i.Author != null))
            {
                item.Book.Title = item.Title;
                item.Book.Authors.Clear();
                // The author from the file name becomes the book's only author, looked up by name
                // through the importer.
                item.Book.Authors.Add(importer.FindAuthor(item.Author));
                item.Book.UpdateAuthors();
            }
            // One save covers all books, then the selection is reloaded so the main list shows the
            // new titles and authors.
            importer.Save();
            selectionService.Reload();
            ViewCore.Close();
        }
    }

    /// <summary>
    /// The files of the selected book: one is opened, copied to a folder with the progress shown,
    /// or, when it is missing, looked for.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class SelectBookFileViewModel : ModalDialogViewModel<ISelectBookFileView>
    {
        private readonly IQuestionService questionService;
        private readonly ExportFactory<FileFinderViewModel> fileFinderFactory;

        [ImportingConstructor]
        public SelectBookFileViewModel(ISelectBookFileView view, SelectionService selectionService, IQuestionService questionService,
            ExportFactory<FileFinderViewModel> fileFinderFactory) : base(view)
        {
            this.questionService = questionService;
            this.fileFinderFactory = fileFinderFactory;
            // With no selected book the list is empty, and then every command does nothing.
            Files = selectionService.SelectedBook?.BookFiles.ToList() ?? new List<BookFile>();
            SelectedFile = Files.FirstOrDefault();
            OpenCommand = new DelegateCommand(Open);
            CopyCommand = new DelegateCommand(Copy);
            FindCommand = new DelegateCommand(Find);
        }

        public IList<BookFile> Files { get; }

        public BookFile SelectedFile { get; set; }

        public ICommand OpenCommand { get; }

        public ICommand CopyCommand { get; }

        public ICommand FindCommand { get; }

        private void Open()
        {
            // A file that is not where the book says opens the finder instead.
            if (SelectedFile?.BookLocationExist == true)
            {
                BookExporter.Open(SelectedFile.BookLocation);
                ViewCore.Close();
            }
            else
            {
                Find();
            }
        }

        private void Copy()
        {
            if (SelectedFile?.BookLocationExist != true)
            {
                return;
            }
            // A null or empty folder copies nothing.
            string folder = questionService.CopyMoveFile(true, SelectedFile.BookLocation, View);
            if (!string.IsNullOrEmpty(folder))
            {
                // The copy keeps the file's own name in the chosen folder.
                questionService.CopyFile(SelectedFile.BookLocation, Path.Combine(folder, SelectedFile.FileName), View);
            }
        }

        /// <summary>
        /// The file finder takes the place of this window.
        /// </summary>
        private void Find()
        {
            if (SelectedFile == null)
            {
                return;
            }
            // Each export is a new finder that is disposed once its dialog has closed; this window
            // is passed as its owner.
            using (var export = fileFinderFactory.CreateExport())
            {
                export.Value.Find(SelectedFile);
                export.Value.ShowDialog(View);
            }
        }
    }

    /// <summary>
    /// Looks for a book's missing file, and its backups (.bck), under the nearest folder of its
    /// path that still exists; the file chosen becomes the book's file.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class FileFinderViewModel : ModalDialogViewModel<IFileFinderView>
    {
        private readonly IEntityService entityService;

        [ImportingConstructor]
        public FileFinderViewModel(IFileFinderView view, IEntityService entityService) : base(view)
        {
            this.entityService = entityService;
            SelectCommand = new DelegateCommand(Select);
        }

        public BookFile File { get; private set; }

        public IList<FileInfo> Files { get; private set; } = new List<FileInfo>();

        public FileInfo SelectedFile { get; set; }

        public ICommand SelectCommand { get; }

        /// <summary>
        /// Must run before the dialog is shown, since Select writes to File.
        /// </summary>
        public void Find(BookFile file)
        {
            File = file;
            string folder = Path.GetDirectoryName(file.BookLocation);
            // Climbs up the path until a folder exists; for D:\Books\Old\a.epub with Old gone, the
            // search starts at D:\Books.
            while (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                folder = Path.GetDirectoryName(folder);
            }
            // When no folder of the path exists, Files stays empty and nothing is preselected.
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }
            var options = new EnumerationOptions { RecurseSubdirectories = true, IgnoreInaccessible = true };
            // The wildcard also matches longer names such as a.epub.old, so the Where keeps only
            // the exact name and the name plus .bck, ignoring case.
            Files = new DirectoryInfo(folder).EnumerateFiles(file.FileName + "*", options)
                .Where(f => string.Equals(f.Name, file.FileName, StringComparison.OrdinalIgnoreCase) || string.Equals(f.Name, file.FileName + ".bck", StringComparison.OrdinalIgnoreCase))
                .OrderBy(f => f.Extension == ".bck").ThenBy(f => f.FullName).ToList();
            // False sorts before true, so files that are not .bck come first, then by full path;
            // the first of them is preselected.
            SelectedFile = Files.FirstOrDefault();
        }

        private void Select()
        {
            if (SelectedFile != null)
            {
                // The size is taken from the found file, and the change is saved at once.
                File.SetPath(SelectedFile.FullName);
                File.Size = SelectedFile.Length;
                entityService.Entities.SaveChanges();
            }
            // Closes even when nothing was chosen, leaving the book's path as it was.
            ViewCore.Close();
        }
    }

    /// <summary>
    /// Merges the files of the selected books into the one chosen to be kept; the others are
    /// deleted.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class MergeBookFilesViewModel : ModalDialogViewModel<IMergeBookFiles>
    {
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;

        [ImportingConstructor]
        public MergeBookFilesViewModel(IMergeBookFiles view, IEntityService entityService, SelectionService selectionService) : base(view)
        {
            this.entityService = entityService;
            this.selectionService = selectionService;
            // The first selected book is the one kept unless another is chosen; with no selection,
            // Kept is null and Merge only closes.
            Books = selectionService.SelectedBooks.ToList();
            Kept = Books.FirstOrDefault();
            MergeCommand = new DelegateCommand(Merge);
        }

        public IList<Book> Books { get; }

        public Book Kept { get; set; }

        public ICommand MergeCommand { get; }

        private void Merge()
        {
            if (Kept != null)
            {
                BookMerger.Merge(entityService.Entities, Kept, Books);
                entityService.Entities.SaveChanges();
                selectionService.Reload();
            }
            ViewCore.Close();
        }
    }

    /// <summary>
    /// A book of a group of duplicates.
    /// </summary>
    public class DuplicateItem
    {
        public DuplicateItem(int group, Book book)
        {
            Group = group;
            Book = book;
        }

        public int Group { get; }

        public Book Book { get; }
    }

    /// <summary>
    /// The library's books that are there twice or more (same title and authors, or same ISBN):
    /// the group of the selected book is merged into it, or the selected book is deleted.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class DuplicateBooksViewModel : ModalDialogViewModel<IDuplicateBooksView>
    {
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;
        private readonly IQuestionService questionService;
        private IList<DuplicateItem> duplicates;

        [ImportingConstructor]
        public DuplicateBooksViewModel(IDuplicateBooksView view, IEntityService entityService, SelectionService selectionService, IQuestionService questionService) : base(view)
        {
            this.entityService = entityService;
            this.selectionService = selectionService;
            this.questionService = questionService;
            MergeCommand = new DelegateCommand(Merge);
            DeleteCommand = new DelegateCommand(Delete);
            Find();
        }

        public IList<DuplicateItem> Duplicates
        {
            get { return duplicates; }
            private set { SetProperty(ref duplicates, value); }
        }

        public DuplicateItem SelectedItem { get; set; }

        public ICommand MergeCommand { get; }

        public ICommand DeleteCommand { get; }

        private void Find()
        {
            // Authors and files are loaded with the books in the same query, so they are in memory
            // when the duplicates are looked for.
            var books = entityService.Entities.Books.Include(b => b.Authors).Include(b => b.BookFiles).ToList();
            // Groups are numbered from 1 in the order FindDuplicates returns them, and every book
            // of a group carries that number.
            Duplicates = BookMerger.FindDuplicates(books).SelectMany((g, i) => g.Select(b => new DuplicateItem(i + 1, b))).ToList();
        }

        private void Merge()
        {
            if (SelectedItem != null)
            {
                // The selected book is the one kept, and its whole group, itself included, is
                // passed to be merged into it.
                BookMerger.Merge(entityService.Entities, SelectedItem.Book, Duplicates.Where(d => d.Group == SelectedItem.Group).Select(d => d.Book));
                Save();
            }
        }

        private void Delete()
        {
            // Asks before deleting; nothing happens without a selected item or when the answer is
            // no.
            if (SelectedItem != null && questionService.ShowYesNoQuestion(string.Format(Properties.Resources.DeleteBook, SelectedItem.Book.Title)))
            {
                BookMerger.Remove(entityService.Entities, SelectedItem.Book);
                Save();
            }
        }

        /// <summary>
        /// After each change the list is rebuilt from the database, so groups that no longer have
        /// duplicates drop out and the group numbers can change.
        /// </summary>
        private void Save()
        {
            entityService.Entities.SaveChanges();
            selectionService.Reload();
            Find();
        }
    }
}
