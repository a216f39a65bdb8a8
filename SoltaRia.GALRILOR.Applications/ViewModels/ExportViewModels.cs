/*
 * Dialogs that write the library's books to a CSV file, to HTML pages in a folder, to a text file
 * or to an XML file, each by overriding Export. Each dialog asks for a path or folder, hands the
 * books and its options to BookExporter, and closes when the file has been written. The HTML and
 * text dialogs keep their options in the user settings. The text dialog builds its tab-separated
 * text up front and rebuilds it when the book choice or the author count changes, and it writes
 * after the window has been closed with OK.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// CSV export: a file of the books' fields, of the print books only (the books without a
    /// file) when ExportPrintbook is checked.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class CVSExportViewModel : BookExportViewModel<ICVSExportView>
    {
        [ImportingConstructor]
        public CVSExportViewModel(ICVSExportView view, SelectionService selectionService, IQuestionService questionService)
            : base(view, selectionService, questionService)
        {
        }

        public bool IsPrintbook { get; set; }

        protected override void Export()
        {
            // A null path means the save dialog was cancelled, so nothing is written and the
            // window stays open.
            string path = QuestionService.SaveCSVFile(Properties.Resources.ExportCSV);
            if (path == null)
            {
                return;
            }
            // When IsPrintbook is false every book passes the filter. When it is true only books
            // with no BookFiles pass, so of 10 books where 3 have files, 7 are written. Fields are
            // separated by commas and quoted with double quotes, and an existing file is
            // overwritten.
            File.WriteAllText(path, BookExporter.ToDelimited(Books.Where(b => !IsPrintbook || !b.BookFiles.Any()), ",", "\""), Encoding.UTF8);
            ViewCore.Close();
        }
    }

    /// <summary>
    /// HTML export into a folder, with the options kept in the settings.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class HTMLExportViewModel : BookExportViewModel<IHTMLExportView>
    {
        private readonly IUserSettingsService settings;

        [ImportingConstructor]
        public HTMLExportViewModel(IHTMLExportView view, SelectionService selectionService, IQuestionService questionService, IUserSettingsService settings)
            : base(view, selectionService, questionService)
        {
            this.settings = settings;
            // A cancelled folder dialog returns null, and ?? keeps the old folder, though the
            // setter still runs and raises PropertyChanged.
            SelectFolderCommand = new DelegateCommand(() => Folder = QuestionService.SelectFolder(Folder) ?? Folder);
        }

        public ICommand SelectFolderCommand { get; }

        /// <summary>
        /// Every option below reads and writes the user settings directly, so a change lands in the
        /// settings object at once. Export calls Save.
        /// </summary>
        public string Folder
        {
            get { return settings.HTMLExportFolder; }
            set { settings.HTMLExportFolder = value; RaisePropertyChanged(); }
        }

        public string IndexFile
        {
            get { return settings.HTMLIndex; }
            set { settings.HTMLIndex = value; }
        }

        public bool IsPaging
        {
            get { return settings.HTMLIsPagedbyPage; }
            // IsPaging and IsSinglePage are two views of one setting. Each setter raises the
            // change for the other property, so a view bound to both stays in step.
            set { settings.HTMLIsPagedbyPage = value; RaisePropertyChanged(nameof(IsSinglePage)); }
        }

        public bool IsSinglePage
        {
            get { return !IsPaging; }
            set { IsPaging = !value; RaisePropertyChanged(nameof(IsPaging)); }
        }

        public int BooksPerPage => settings.HTMLBooksCount;

        public bool IsBooksReport
        {
            get { return settings.HTMLIsDetailed; }
            set { settings.HTMLIsDetailed = value; }
        }

        public bool IsOpenPage
        {
            get { return settings.HTMLIsViewResult; }
            set { settings.HTMLIsViewResult = value; }
        }

        protected override void Export()
        {
            // Both a folder and an index file name are required. Without them Export returns
            // silently and leaves the window open.
            if (string.IsNullOrEmpty(Folder) || string.IsNullOrEmpty(IndexFile))
            {
                return;
            }
            // WriteHtml returns the path of the index page it wrote, and that page is what gets
            // opened afterwards.
            string index = BookExporter.WriteHtml(Folder, IndexFile, Books, IsPaging, BooksPerPage, IsBooksReport);
            // The settings are saved only after a successful write, so the chosen options persist
            // for the next export.
            settings.Save();
            ViewCore.Close();
            if (IsOpenPage)
            {
                BookExporter.Open(index);
            }
        }
    }

    /// <summary>
    /// Text export: the books' fields separated by tabs, shown in the window before they are
    /// written; the file is named by the file-name template chosen (the library's name when none),
    /// in the folder chosen. The templates are kept in the settings.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class TextExportViewModel : BookExportViewModel<ITextExportView>
    {
        private readonly IUserSettingsService settings;
        private readonly IEntityService entityService;
        /// <summary>
        /// Starts at 0, which the AuthorsCount summary defines as writing all authors.
        /// </summary>
        private int authorsCount;
        private string text;

        [ImportingConstructor]
        public TextExportViewModel(ITextExportView view, SelectionService selectionService, IQuestionService questionService, IUserSettingsService settings, IEntityService entityService)
            : base(view, selectionService, questionService)
        {
            this.settings = settings;
            this.entityService = entityService;
            // The first text is built without an author limit. It is rebuilt with AuthorsCount
            // once that property or the book choice changes.
            text = BookExporter.ToDelimited(Books, "\t", "\"");
        }

        /// <summary>
        /// With no templates stored, StringCollection is null and an empty list is shown instead of
        /// failing.
        /// </summary>
        public IEnumerable<string> Templates => settings.RenamingFilesTemplates?.Cast<string>() ?? Enumerable.Empty<string>();

        public string FilenameTemplate { get; set; }

        /// <summary>
        /// How many authors of each book are written; 0 writes all.
        /// </summary>
        public int AuthorsCount
        {
            get { return authorsCount; }
            set { SetProperty(ref authorsCount, value); }
        }

        public bool IsOpenFile { get; set; }

        public string Text
        {
            get { return text; }
            set { SetProperty(ref text, value); }
        }

        public void SaveTemplate(string template)
        {
            // Creates the collection on first use. Templates are added without a duplicate check
            // and saved at once.
            settings.RenamingFilesTemplates = settings.RenamingFilesTemplates ?? new StringCollection();
            settings.RenamingFilesTemplates.Add(template);
            settings.Save();
        }

        /// <summary>
        /// Shows the window and writes the file when the window was closed by its OK button.
        /// </summary>
        public override void ShowDialog(object owner)
        {
            base.ShowDialog(owner);
            if (ViewCore.DialogResult == true)
            {
                // The write happens only after the window has closed with a true DialogResult. A
                // cancel or a false result writes nothing.
                TryExport();
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // Rebuilding Text here replaces any edits made in the window. Setting Text raises a
            // change for "Text", which does not match these names, so it does not loop.
            if (e.PropertyName == nameof(IsSelectedBooks) || e.PropertyName == nameof(AuthorsCount))
            {
                Text = BookExporter.ToDelimited(Books, "\t", "\"", AuthorsCount);
            }
        }

        protected override void Export()
        {
            string folder = SelectFolder(settings);
            if (folder == null)
            {
                return;
            }
            // Falls back to the library file's name. For example, a library at Books.sdf gives
            // "Books".
            string name = FilenameTemplate ?? Path.GetFileNameWithoutExtension(entityService.LibraryPath);
            // ".txt" is added only when the name has no extension: "Books" becomes "Books.txt",
            // while "list.csv" stays as is. The file is written from the current Text, edits
            // included.
            string path = Path.Combine(folder, Path.HasExtension(name) ? name : name + ".txt");
            File.WriteAllText(path, Text, Encoding.UTF8);
            if (IsOpenFile)
            {
                BookExporter.Open(path);
            }
        }
    }

    /// <summary>
    /// XML export: a file named after the library, in the folder chosen.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class XMLExportViewModel : BookExportViewModel<IXMLExportView>
    {
        private readonly IUserSettingsService settings;
        private readonly IEntityService entityService;

        [ImportingConstructor]
        public XMLExportViewModel(IXMLExportView view, SelectionService selectionService, IQuestionService questionService, IUserSettingsService settings, IEntityService entityService)
            : base(view, selectionService, questionService)
        {
            this.settings = settings;
            this.entityService = entityService;
        }

        protected override void Export()
        {
            string folder = SelectFolder(settings);
            if (folder == null)
            {
                return;
            }
            // The file is named after the library with ".xml" and overwrites any file of that name
            // in the folder.
            BookExporter.WriteXml(Path.Combine(folder, Path.GetFileNameWithoutExtension(entityService.LibraryPath) + ".xml"), Books);
            ViewCore.Close();
        }
    }
}
