/*
 * The book editor dialog. Edit treats a book the context does not track as new and edits it
 * directly; a tracked book is edited as a copy made by Copy. Ok validates, then either adds the
 * new book or writes the copy's values, references and collections back into the original and
 * saves; Saved tells the caller whether that happened. Moving or renaming files and covers changes
 * the disk at once, and for books already in the library it also saves at once, outside the OK
 * path. Dialogs come from export factories that may be absent, in which case their commands change
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Data.Entity;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Waf.Applications;
using System.Windows.Input;
using SoltaRia.GALRILOR.Applications.Controllers;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.Views;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.ViewModels
{
    /// <summary>
    /// The book editor. A book of the library is edited as a copy, which OK writes into the book
    /// and saves; closing without OK leaves the library as it was. Files and covers that are
    /// renamed or moved on disk keep their new place at once.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class BookViewModel : ViewModel<IBookView>
    {
        /// <summary>
        /// Lower-case extensions; every caller lowers the extension before comparing.
        /// </summary>
        private static readonly string[] imageExtensions = { ".jpg", ".jpeg", ".png", ".gif", ".bmp" };
        private readonly IEntityService entityService;
        private readonly ItemService itemService;
        private readonly IQuestionService questionService;
        private readonly IUserSettingsService settings;
        /// <summary>
        /// Drives made for paths whose root the library doesn't know yet. GetDrive searches them
        /// too, so a second path on the same root gets the same new Drive. They are kept for the
        /// life of the instance.
        /// </summary>
        private readonly List<Drive> newDrives = new List<Drive>();
        /// <summary>
        /// Null for a new book. For a library book it is the tracked entity that Ok writes into,
        /// while Book holds the copy.
        /// </summary>
        private Book original;
        private Book book;
        private BookFile selectedFile;

        /// <summary>
        /// AllowDefault lets composition leave these factories null; every use below checks for
        /// null.
        /// </summary>
        [Import(AllowDefault = true)]
        private ExportFactory<TextEditorViewModel> textEditors;

        [Import(AllowDefault = true)]
        private ExportFactory<RichTextEditorViewModel> richTextEditors;

        [Import(AllowDefault = true)]
        private ExportFactory<DescriptionViewModel> descriptionViews;

        [Import(AllowDefault = true)]
        private ExportFactory<CoverViewerViewModel> coverViewers;

        [Import(AllowDefault = true)]
        private ExportFactory<BookCoverSelectorViewModel> coverSelectors;

        [Import(AllowDefault = true)]
        private ExportFactory<DownloadImageViewModel> downloads;

        [ImportingConstructor]
        public BookViewModel(IBookView view, IEntityService entityService, ItemService itemService, IQuestionService questionService,
            IUserSettingsService settings, ShellService shellService, ListsController lists) : base(view)
        {
            this.entityService = entityService;
            this.itemService = itemService;
            this.questionService = questionService;
            this.settings = settings;
            Commands = shellService.Commands;
            Publishers = new ItemList<Publisher>(entityService);
            SeriesList = new ItemList<Series>(entityService);
            // The pickers read Book through lambdas, so they follow whichever book Edit sets. Only
            // the author picker is given Book.UpdateAuthors as a third action.
            Authors = new ItemPicker<Author>(() => Book.Authors, () => lists.Pick<Author>(View), () => Book.UpdateAuthors());
            Genres = new ItemPicker<Genre>(() => Book.Genres, () => lists.Pick<Genre>(View));
            Tags = new ItemPicker<Tag>(() => Book.Tags, () => lists.Pick<Tag>(View));
            OkCommand = new DelegateCommand(Ok);
            // When the pick gives no item, Pick returns null and the ?? keeps the current
            // publisher, so only the clear command sets it to null. Publishers is refreshed after
            // the list dialog closes, whatever was picked.
            SelectPublisherCommand = new DelegateCommand(() => Publisher = Pick(lists.Pick<Publisher>(View), Publishers) ?? Publisher);
            ClearPublisherCommand = new DelegateCommand(() => Publisher = null);
            SelectSeriesCommand = new DelegateCommand(() => Series = Pick(lists.Pick<Series>(View), SeriesList) ?? Series);
            ClearSeriesCommand = new DelegateCommand(() => Series = null);
            SetLanguageCommand = new DelegateCommand(() => Book.Language = CurrentLanguage());
            CheckISBN10Command = new DelegateCommand(() => ShowISBNCheck(Book.ISBN10, ISBN.CheckISBN10(Book.ISBN10)));
            CheckISBN13Command = new DelegateCommand(() => ShowISBNCheck(Book.ISBN13, ISBN.CheckISBN13(Book.ISBN13)));
            // Without a text editor, or when the editor isn't confirmed, EditText returns the old
            // text, so the property gets the value it already had.
            EditDescriptionCommand = new DelegateCommand(() => Book.Description = EditText(textEditors?.CreateExport().Value, Book.Description));
            ViewDescriptionCommand = new DelegateCommand(() => descriptionViews?.CreateExport().Value.Edit(Book.Title, Book.Description, View));
            EditContentsCommand = new DelegateCommand(() => Book.TOC = EditText(richTextEditors?.CreateExport().Value, Book.TOC));
            AddFilesCommand = new DelegateCommand(AddFiles);
            RemoveFileCommand = new DelegateCommand(() => Book.BookFiles.Remove(SelectedFile));
            // With UseShellExecute the file opens in the program the system associates with it;
            // OnFile has already checked that the file exists.
            OpenFileCommand = new DelegateCommand(() => OnFile(file => Process.Start(new ProcessStartInfo(file.BookLocation) { UseShellExecute = true })));
            // Renames in place: same folder, the book's SaveFileName plus the file's own
            // extension. For a file already in the library, MoveFile saves the new place at once.
            RenameFileCommand = new DelegateCommand(() => OnFile(file => MoveFile(file, Path.Combine(Path.GetDirectoryName(file.BookLocation), Book.SaveFileName + file.Extension))));
            CopyFileCommand = new DelegateCommand(() => OnFile(file => CopyFile(file, true)));
            MoveFileCommand = new DelegateCommand(() => OnFile(file => CopyFile(file, false)));
            ChangeCoverCommand = new DelegateCommand(p => SelectCover(IsBack(p)));
            ClearCoverCommand = new DelegateCommand(p => SetCover(IsBack(p), null));
            ViewCoverCommand = new DelegateCommand(p => coverViewers?.CreateExport().Value.Edit(Book.Title, CoverLocation(IsBack(p)), View));
            CreateThumbCommand = new DelegateCommand(CreateThumb);
            // The new cover name is SaveFileName, plus "_back" for the back cover, plus the old
            // extension, in the cover's own folder.
            RenameCoverCommand = new DelegateCommand(p => OnCover(IsBack(p), (back, path) => Path.Combine(Path.GetDirectoryName(path), CoverName(back, Path.GetExtension(path)))));
            // Names the front cover after the first book file, with the cover's extension: a file
            // x.pdf and a cover a.jpg give x.jpg beside x.pdf. With no files, First throws
            // InvalidOperationException, which the Try inside OnCover reports.
            RenameCoverAsFileCommand = new DelegateCommand(() => OnCover(false, (back, path) => Path.ChangeExtension(Book.BookFiles.First().BookLocation, Path.GetExtension(path))));
            // An empty folder from the dialog gives null, which OnCover takes as no move.
            MoveCoverCommand = new DelegateCommand(p => OnCover(IsBack(p), (back, path) =>
            {
                string folder = questionService.CopyMoveFile(false, path, View);
                return string.IsNullOrEmpty(folder) ? null : Path.Combine(folder, Path.GetFileName(path));
            }));
        }

        /// <summary>
        /// The menu's commands, among them the web searches the editor's buttons start with this
        /// view model as parameter.
        /// </summary>
        public IDictionary<string, ICommand> Commands { get; }

        /// <summary>
        /// The book the fields show: a copy of a book of the library, or the new book.
        /// </summary>
        public Book Book
        {
            get { return book; }
            private set { SetProperty(ref book, value); }
        }

        public bool IsNew => original == null;

        public bool Saved { get; private set; }

        public ItemList<Publisher> Publishers { get; }

        public ItemList<Series> SeriesList { get; }

        public ItemPicker<Author> Authors { get; }

        public ItemPicker<Genre> Genres { get; }

        public ItemPicker<Tag> Tags { get; }

        public Publisher Publisher
        {
            get { return Book?.Publisher; }
            set
            {
                // The reference and its foreign key are set together so they agree when Ok copies
                // the scalar values, PublisherId among them.
                Book.Publisher = value;
                Book.PublisherId = value?.PublisherId;
                RaisePropertyChanged();
            }
        }

        public Series Series
        {
            get { return Book?.Series; }
            set
            {
                Book.Series = value;
                Book.SeriesId = value?.SeriesId;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The bindings the library's books have, to choose from.
        /// </summary>
        public IEnumerable<string> Formats => entityService.Entities.Books.Select(b => b.Format).Where(f => f != null).Distinct().OrderBy(f => f).ToList();

        /// <summary>
        /// Like Formats, this is a query over all of the library's books, run on each read; nulls
        /// are left out.
        /// </summary>
        public IEnumerable<string> Languages => entityService.Entities.Books.Select(b => b.Language).Where(l => l != null).Distinct().OrderBy(l => l).ToList();

        public BookFile SelectedFile
        {
            get { return selectedFile; }
            set { SetProperty(ref selectedFile, value); }
        }

        public string FrontCoverLocation => Book?.FrontCoverLocation;

        public string BackCoverLocation => Book?.BackCoverLocation;

        /// <summary>
        /// The covers' images, read from their files so that the files stay free to rename or move.
        /// </summary>
        public byte[] FrontCoverImage => File.Exists(FrontCoverLocation) ? File.ReadAllBytes(FrontCoverLocation) : null;

        /// <summary>
        /// Like FrontCoverImage: the file is read on each get, and a missing file gives null.
        /// </summary>
        public byte[] BackCoverImage => File.Exists(BackCoverLocation) ? File.ReadAllBytes(BackCoverLocation) : null;

        public ICommand OkCommand { get; }
        public ICommand SelectPublisherCommand { get; }
        public ICommand ClearPublisherCommand { get; }
        public ICommand SelectSeriesCommand { get; }
        public ICommand ClearSeriesCommand { get; }
        public ICommand SetLanguageCommand { get; }
        public ICommand CheckISBN10Command { get; }
        public ICommand CheckISBN13Command { get; }
        public ICommand EditDescriptionCommand { get; }
        public ICommand ViewDescriptionCommand { get; }
        public ICommand EditContentsCommand { get; }
        public ICommand AddFilesCommand { get; }
        public ICommand RemoveFileCommand { get; }
        public ICommand OpenFileCommand { get; }
        public ICommand RenameFileCommand { get; }
        public ICommand CopyFileCommand { get; }
        public ICommand MoveFileCommand { get; }
        public ICommand ChangeCoverCommand { get; }
        public ICommand ClearCoverCommand { get; }
        public ICommand ViewCoverCommand { get; }
        public ICommand CreateThumbCommand { get; }
        public ICommand RenameCoverCommand { get; }
        public ICommand RenameCoverAsFileCommand { get; }
        public ICommand MoveCoverCommand { get; }

        /// <summary>
        /// Shows the editor for a book of the library or a new book; true when OK saved it.
        /// </summary>
        public bool Edit(Book book, object owner)
        {
            // Reset so that a result from an earlier call can't carry over.
            Saved = false;
            // The entity state decides the mode: detached means new, so OK adds this very object,
            // while a tracked book is copied so that closing without OK leaves it untouched.
            if (entityService.Entities.Entry(book).State == EntityState.Detached)
            {
                original = null;
                Book = book;
            }
            else
            {
                original = book;
                Book = Copy(book);
            }
            // An empty property name tells bindings that every property changed, so all fields
            // read the new Book.
            RaisePropertyChanged(string.Empty);
            RestoreWindowPosition();
            ViewCore.FocusFirstControl();
            ViewCore.ShowDialog(owner);
            // Read after ShowDialog returns; Ok sets it just before closing the view.
            return Saved;
        }

        public void SaveWindowPosition()
        {
            // Stored as four invariant-culture numbers joined by semicolons, such as
            // "100;50;800;600", which RestoreWindowPosition parses back.
            settings.BookWindowPosition = string.Join(";", new[] { ViewCore.Left, ViewCore.Top, ViewCore.Width, ViewCore.Height }
                .Select(v => v.ToString(CultureInfo.InvariantCulture)));
            settings.Save();
        }

        /// <summary>
        /// A book file dropped on the description: the web issue's GetBookFromWeb command fills the
        /// book.
        /// </summary>
        public void GetBookFromWeb(object parameter)
        {
            if (Commands.TryGetValue("GetBookFromWeb", out ICommand command) && command.CanExecute(this))
            {
                command.Execute(this);
            }
        }

        /// <summary>
        /// Opens the book's web link.
        /// </summary>
        public void PublisherLink_WebSite()
        {
            if (!string.IsNullOrEmpty(Book.Link))
            {
                Try(() => Process.Start(new ProcessStartInfo(Book.Link) { UseShellExecute = true }));
            }
        }

        /// <summary>
        /// Makes the image file (a path, or the first of several) the front cover.
        /// </summary>
        public void ChangeBookImage(object files)
        {
            // A drop may hand over a string array or a single string. The first path of an array
            // is used; an empty array or any other object gives null, which clears the front
            // cover.
            SetCover(false, (files as string[])?.FirstOrDefault() ?? files as string);
        }

        public void ChangeBookBackImage(object files)
        {
            SetCover(true, (files as string[])?.FirstOrDefault() ?? files as string);
        }

        /// <summary>
        /// Downloads the image at the address beside the book's files and makes it a cover.
        /// </summary>
        public bool DownloadCover(string address, bool back)
        {
            // Only absolute addresses pass; a relative or malformed one is reported with the
            // not-found message.
            if (!Uri.TryCreate(address, UriKind.Absolute, out Uri uri))
            {
                questionService.ShowError(string.Format(Properties.Resources.FileNotFound, address));
                return false;
            }
            string extension = Path.GetExtension(uri.AbsolutePath);
            // The extension of the address's path is kept when it is a known image type, otherwise
            // .jpg. For ".../cover.PNG?s=2", AbsolutePath leaves out the query, ".png" matches and
            // ".PNG" is kept; an address without an extension gives "" and so ".jpg".
            string path = CoverPath(back, imageExtensions.Contains(extension.ToLowerInvariant()) ? extension : ".jpg");
            // No download dialog, or a download that reports false, leaves the cover as it was.
            if (downloads == null || !downloads.CreateExport().Value.Download(address, path, View))
            {
                return false;
            }
            SetCover(back, path);
            return true;
        }

        /// <summary>
        /// Where a new cover of the book is put: beside its first file, or in the temporary folder.
        /// </summary>
        public string CoverPath(bool back, string extension)
        {
            string folder = Path.GetDirectoryName(Book.BookFiles.FirstOrDefault()?.BookLocation ?? string.Empty);
            // The name comes from CoverName, so covers of one side with one extension always get
            // the same path.
            return Path.Combine(string.IsNullOrEmpty(folder) ? Path.GetTempPath() : folder, CoverName(back, extension));
        }

        private Book Copy(Book book)
        {
            // The book's related items are loaded before its collections are read below.
            itemService.Load(book);
            // ToObject makes a new Book holding only the scalar values and not tracked by the
            // context, so references and collections are set by hand below.
            var copy = (Book)entityService.Entities.Entry(book).CurrentValues.ToObject();
            copy.Publisher = book.Publisher;
            copy.Series = book.Series;
            copy.DriveFrontCover = book.DriveFrontCover;
            copy.DriveBackCover = book.DriveBackCover;
            // A fresh BookFull holds the description, contents and thumbnail, so the copy doesn't
            // share the original's BookFull.
            copy.BookFull = new BookFull { Description = book.Description, TOC = book.TOC, Thumb = book.Thumb };
            ItemService.AddTo(copy.Authors, book.Authors);
            ItemService.AddTo(copy.Genres, book.Genres);
            ItemService.AddTo(copy.Tags, book.Tags);
            ItemService.AddTo(copy.BookFiles, book.BookFiles);
            return copy;
        }

        private void Ok()
        {
            // Null means valid; an error message keeps the dialog open with the edits.
            string error = ItemService.Validate(Book);
            if (error != null)
            {
                questionService.ShowError(error);
                return;
            }
            Book.UpdateAuthors();
            BookLibraryEntities entities = entityService.Entities;
            if (original == null)
            {
                // A new book always goes in with a BookFull.
                Book.BookFull = Book.BookFull ?? new BookFull();
                entities.Books.Add(Book);
            }
            else
            {
                // SetValues copies the copy's scalar values onto the tracked original by property
                // name. References, description, contents, thumbnail and collections are carried
                // over by hand after it.
                entities.Entry(original).CurrentValues.SetValues(Book);
                original.Publisher = Book.Publisher;
                original.Series = Book.Series;
                original.DriveFrontCover = Book.DriveFrontCover;
                original.DriveBackCover = Book.DriveBackCover;
                original.Description = Book.Description;
                original.TOC = Book.TOC;
                original.Thumb = Book.Thumb;
                ItemService.Sync(original.Authors, Book.Authors);
                ItemService.Sync(original.Genres, Book.Genres);
                ItemService.Sync(original.Tags, Book.Tags);
                // Files removed in the editor are deleted from the context, not only dropped from
                // the book. ToList takes the list first, because removing changes
                // original.BookFiles while it is being read.
                foreach (BookFile file in original.BookFiles.Except(Book.BookFiles).ToList())
                {
                    entities.BookFiles.Remove(file);
                }
                // Then the files added in the editor join the original.
                ItemService.AddTo(original.BookFiles, Book.BookFiles);
                original.UpdateAuthors();
                original.RefreshBookView();
            }
            // Saved is set and the view closed only when saving succeeds; otherwise the dialog
            // stays open.
            if (itemService.SaveChanges())
            {
                Saved = true;
                ViewCore.Close();
            }
        }

        private void RestoreWindowPosition()
        {
            // A part that doesn't parse becomes NaN, and then nothing is restored. A missing
            // setting splits into one empty part, so Length is 1 and the window keeps its default
            // place.
            double[] values = (settings.BookWindowPosition ?? string.Empty).Split(';')
                .Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN).ToArray();
            if (values.Length == 4 && !values.Any(double.IsNaN))
            {
                ViewCore.Left = values[0];
                ViewCore.Top = values[1];
                ViewCore.Width = values[2];
                ViewCore.Height = values[3];
            }
        }

        /// <summary>
        /// Only the first picked item is used; the list is refreshed whatever was picked.
        /// </summary>
        private static T Pick<T>(IList<T> picked, ItemList<T> list) where T : class, IItem
        {
            list.Refresh();
            return picked.FirstOrDefault();
        }

        private static string CurrentLanguage()
        {
            CultureInfo culture = CultureInfo.CurrentUICulture;
            // A specific culture such as en-US gives its parent's name, "English". A neutral
            // culture, or one whose parent is the invariant culture, gives its own English name.
            return (culture.IsNeutralCulture || culture.Parent == CultureInfo.InvariantCulture ? culture : culture.Parent).EnglishName;
        }

        private void ShowISBNCheck(string isbn, bool valid)
        {
            questionService.ShowMessage(string.Format(valid ? Properties.Resources.ISBNValid : Properties.Resources.ISBNNotValid, isbn));
        }

        private string EditText<TView>(TextViewModel<TView> editor, string text) where TView : IDialogView
        {
            return editor != null && editor.Edit(Book.Title, text, View) ? editor.Text : text;
        }

        /// <summary>
        /// The drive a path is on: one of the library's, or a new one.
        /// </summary>
        private Drive GetDrive(string path)
        {
            // Drives are matched by path root, ignoring case: "C:\Books\a.pdf" has root "C:\",
            // which matches a drive whose Letter is "c:\". The new drives are searched too, so two
            // new paths on one root share one Drive.
            string root = Path.GetPathRoot(path);
            Drive drive = entityService.Entities.Drives.AsEnumerable().Concat(newDrives)
                .FirstOrDefault(d => string.Equals(d.Letter, root, StringComparison.OrdinalIgnoreCase));
            if (drive == null)
            {
                drive = new Drive { Letter = root, Name = root, Type = new DriveInfo(root).DriveType.ToString() };
                newDrives.Add(drive);
            }
            return drive;
        }

        private void AddFiles()
        {
            // A null result from the dialog becomes an empty array, so nothing is added.
            foreach (string path in questionService.SelectFiles(null, Properties.Resources.AddBookFiles) ?? new string[0])
            {
                // The file's Book is the original for a library book and the new book otherwise,
                // while the file is added to the edited book's collection. Size is read from disk
                // when the file is added.
                var file = new BookFile { Book = original ?? Book, Drive = GetDrive(path), Size = new FileInfo(path).Length };
                file.DriveId = file.Drive.DriveId;
                file.SetPath(path);
                Book.BookFiles.Add(file);
            }
        }

        /// <summary>
        /// Does nothing without a selected file and reports a missing file. The action runs under
        /// Try, so file errors of the kinds Try catches are shown as messages.
        /// </summary>
        private void OnFile(Action<BookFile> action)
        {
            if (SelectedFile == null)
            {
                return;
            }
            if (!SelectedFile.BookLocationExist)
            {
                questionService.ShowError(string.Format(Properties.Resources.FileNotFound, SelectedFile.BookLocation));
                return;
            }
            Try(() => action(SelectedFile));
        }

        private void CopyFile(BookFile file, bool isCopy)
        {
            string folder = questionService.CopyMoveFile(isCopy, file.BookLocation, View);
            if (string.IsNullOrEmpty(folder))
            {
                return;
            }
            // The file keeps its name in the chosen folder. A copy leaves the book's entry
            // pointing to the source, and File.Copy throws when the target exists, which Try
            // reports.
            string target = Path.Combine(folder, file.FileName);
            if (isCopy)
            {
                File.Copy(file.BookLocation, target);
            }
            else
            {
                MoveFile(file, target);
            }
        }

        /// <summary>
        /// Moves the file on disk and keeps its new place in the library at once.
        /// </summary>
        private void MoveFile(BookFile file, string target)
        {
            // The disk move comes first, so a failed move leaves the entry unchanged. A file the
            // context tracks, which is a library book's file, has its new place saved at once.
            File.Move(file.BookLocation, target);
            file.Drive = GetDrive(target);
            file.DriveId = file.Drive.DriveId;
            file.SetPath(target);
            if (entityService.Entities.Entry(file).State != EntityState.Detached)
            {
                itemService.SaveChanges();
            }
        }

        private static bool IsBack(object parameter)
        {
            // Only the parameter "Back" means the back cover; anything else, null included, means
            // the front.
            return Equals(parameter, "Back");
        }

        private string CoverLocation(bool back)
        {
            return back ? Book.BackCoverLocation : Book.FrontCoverLocation;
        }

        private string CoverName(bool back, string extension)
        {
            return Book.SaveFileName + (back ? "_back" : string.Empty) + extension;
        }

        /// <summary>
        /// Makes the image file a cover of the book, or clears the cover for no file. A new front
        /// cover gives the book its thumbnail.
        /// </summary>
        private void SetCover(bool back, string path)
        {
            // A null or empty path clears that side: no drive, and the location is set from null.
            Drive drive = string.IsNullOrEmpty(path) ? null : GetDrive(path);
            if (back)
            {
                Book.BackCover = null;
                Book.DriveBackCover = null;
                Book.SetBackCoverLocation(drive, path);
                Book.DriveIdBackCover = drive?.DriveId;
            }
            else
            {
                Book.FrontCover = null;
                Book.DriveFrontCover = null;
                Book.SetFrontCoverLocation(drive, path);
                Book.DriveIdFrontCover = drive?.DriveId;
                // A front-cover change always drops the thumbnail. A new one is made only when a
                // path was given, and CreateThumb makes it only if the file exists.
                Book.Thumb = null;
                if (drive != null)
                {
                    CreateThumb();
                }
            }
            // The location and image properties are read from the book and the disk, so their
            // changes are announced by hand.
            RaisePropertyChanged(back ? nameof(BackCoverLocation) : nameof(FrontCoverLocation));
            RaisePropertyChanged(back ? nameof(BackCoverImage) : nameof(FrontCoverImage));
        }

        private void CreateThumb()
        {
            if (Book.FrontCoverLocationExist)
            {
                // Scales the cover to Thumbnails.DefaultHeight. An error that Try catches is shown
                // and leaves Thumb unchanged.
                Try(() => Book.Thumb = Thumbnails.Create(File.ReadAllBytes(Book.FrontCoverLocation), Thumbnails.DefaultHeight));
            }
        }

        /// <summary>
        /// The cover selector: the images beside the book's files, a file or an address.
        /// </summary>
        private void SelectCover(bool back)
        {
            BookCoverSelectorViewModel selector = coverSelectors?.CreateExport().Value;
            // Images in each folder that holds one of the book's files. Each folder is named once,
            // missing folders are skipped, and extensions are compared in lower case.
            var images = Book.BookFiles.Select(f => Path.GetDirectoryName(f.BookLocation)).Where(Directory.Exists).Distinct()
                .SelectMany(Directory.EnumerateFiles).Where(f => imageExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()));
            // DownloadCover already sets the cover, so the path it returns equals CoverLocation
            // and the check below skips a second SetCover.
            string path = selector?.Select(images, View, address => DownloadCover(address, back) ? CoverLocation(back) : null);
            if (!string.IsNullOrEmpty(path) && path != CoverLocation(back))
            {
                SetCover(back, path);
            }
        }

        /// <summary>
        /// Renames or moves the cover file to the place given for it, and keeps that place in the
        /// library at once.
        /// </summary>
        private void OnCover(bool back, Func<bool, string, string> target)
        {
            string path = CoverLocation(back);
            if (!File.Exists(path))
            {
                questionService.ShowError(string.Format(Properties.Resources.FileNotFound, path));
                return;
            }
            Try(() =>
            {
                // The target may give null, or the same path, to mean no change.
                string newPath = target(back, path);
                if (string.IsNullOrEmpty(newPath) || newPath == path)
                {
                    return;
                }
                File.Move(path, newPath);
                // SetCover rereads the cover and, for the front, makes a new thumbnail from the
                // moved file.
                SetCover(back, newPath);
                // Book is a copy for a library book, so the new cover fields are copied to the
                // original and saved at once. The moved file then stays found even if the dialog
                // is closed without OK.
                if (original != null && back)
                {
                    original.BackCover = Book.BackCover;
                    original.DriveBackCover = Book.DriveBackCover;
                }
                else if (original != null)
                {
                    original.FrontCover = Book.FrontCover;
                    original.DriveFrontCover = Book.DriveFrontCover;
                    original.Thumb = Book.Thumb;
                }
                if (original != null)
                {
                    itemService.SaveChanges();
                }
            });
        }

        /// <summary>
        /// Only these exception kinds are shown as messages; any other kind is not caught here.
        /// </summary>
        private void Try(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is Win32Exception || e is ArgumentException || e is InvalidOperationException)
            {
                questionService.ShowError(e.Message);
            }
        }
    }
}
