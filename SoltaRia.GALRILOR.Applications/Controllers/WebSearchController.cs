using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Waf.Applications;
using AmazonHelper;
using SoltaRia.GALRILOR.Applications.Models;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// The web: the book search (from miTools, or for the book editor's title, subtitle and ISBNs),
    /// a book's data fetched from the web and merged, the selected books updated from the web, and
    /// the covers searched among the web's pictures. The book commands take the edited Book.
    /// </summary>
    [Export(typeof(IModuleController)), Export]
    internal class WebSearchController : IModuleController
    {
        private readonly IUserSettingsService settings;
        private readonly IQuestionService questionService;
        private readonly IEntityService entityService;
        private readonly SelectionService selectionService;
        private readonly ShellService shellService;
        private readonly WebBookTransfer transfer;
        private readonly IImageSearchService imageSearch;
        private readonly ExportFactory<WebSearchViewModel> webSearchFactory;
        private readonly ExportFactory<EidtWebBookViewModel> webBookFactory;
        private readonly ExportFactory<MergeWebBookViewModel> mergeFactory;
        private readonly ExportFactory<TransferOptionsViewModel> optionsFactory;
        private readonly ExportFactory<WebUpdateViewModel> updateFactory;
        private IList<IPluginBase> plugins;

        [Import(AllowDefault = true)]
        private Lazy<ShellViewModel> shellViewModel;

        [ImportingConstructor]
        public WebSearchController(IUserSettingsService settings, IQuestionService questionService, IEntityService entityService,
            SelectionService selectionService, ShellService shellService, WebBookTransfer transfer, IImageSearchService imageSearch,
            ExportFactory<WebSearchViewModel> webSearchFactory, ExportFactory<EidtWebBookViewModel> webBookFactory,
            ExportFactory<MergeWebBookViewModel> mergeFactory, ExportFactory<TransferOptionsViewModel> optionsFactory,
            ExportFactory<WebUpdateViewModel> updateFactory)
        {
            this.settings = settings;
            this.questionService = questionService;
            this.entityService = entityService;
            this.selectionService = selectionService;
            this.shellService = shellService;
            this.transfer = transfer;
            this.imageSearch = imageSearch;
            this.webSearchFactory = webSearchFactory;
            this.webBookFactory = webBookFactory;
            this.mergeFactory = mergeFactory;
            this.optionsFactory = optionsFactory;
            this.updateFactory = updateFactory;
        }

        /// <summary>
        /// The search plugins the program has: the product service the settings name.
        /// </summary>
        public IList<IPluginBase> Plugins => plugins ?? (plugins = new List<IPluginBase>
        {
            new AmazonPlugin(settings.WebSearchService) { IsJumbo = settings.IsAmazonLargeImage, IsGetSubjects = settings.IsGetSubjects, IsGetTags = settings.IsGetTags }
        });

        private object Owner => shellViewModel?.Value.View;

        public void Initialize()
        {
        }

        public void Run()
        {
            var commands = shellService.Commands;
            commands["SearchWeb"] = new DelegateCommand(() => SearchWeb(null, null));
            commands["SearchTitle"] = new DelegateCommand(p => SearchWeb(BookOf(p), BookOf(p)?.Title));
            commands["SearchSubtitle"] = new DelegateCommand(p => SearchWeb(BookOf(p), BookOf(p)?.SubTitle));
            commands["SearchISBN10"] = new DelegateCommand(p => SearchWeb(BookOf(p), BookOf(p)?.ISBN10));
            commands["SearchISBN13"] = new DelegateCommand(p => SearchWeb(BookOf(p), BookOf(p)?.ISBN13));
            commands["GetBookFromWeb"] = new DelegateCommand(p => GetBookFromWeb(BookOf(p)));
            commands["ImageSearchFront"] = new DelegateCommand(async p => await SearchCoverAsync(BookOf(p), true, p as BookViewModel));
            commands["ImageSearchBack"] = new DelegateCommand(async p => await SearchCoverAsync(BookOf(p), false, p as BookViewModel));
            commands["UpdateFromWeb"] = new DelegateCommand(UpdateFromWeb);
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// The book a command is for: the book given, or the book editor's book.
        /// </summary>
        private static Book BookOf(object parameter)
        {
            return parameter as Book ?? (parameter as BookViewModel)?.Book;
        }

        /// <summary>
        /// Opens the web search with the text; a result taken goes into the book, or into a new
        /// book of the library when there is none.
        /// </summary>
        public void SearchWeb(Book book, string text)
        {
            using (var export = webSearchFactory.CreateExport())
            {
                var search = export.Value;
                search.Plugins = Plugins;
                search.SearchText = text;
                search.Take = web =>
                {
                    if (TakeWebBook(book, web) && book != null)
                    {
                        search.Close();
                    }
                };
                search.ShowDialog(Owner);
            }
        }

        /// <summary>
        /// Shows the web book with its field check boxes; on OK the checked fields go into the
        /// book, or a new book is added to the library with them.
        /// </summary>
        public bool TakeWebBook(Book book, WebBook web)
        {
            using (var export = webBookFactory.CreateExport())
            {
                var edit = export.Value;
                edit.WebBook = web;
                edit.Fields = new FieldChoice(settings);
                if (!edit.ShowDialog(Owner))
                {
                    return false;
                }
                var target = book ?? new Book { BookFull = new BookFull(), DateAdd = DateTime.Now };
                transfer.Transfer(web, target, edit.Fields.Chosen, settings.TransferFrontCoverFolder.FirstOrDefault());
                if (book == null)
                {
                    entityService.Entities.Books.Add(target);
                    entityService.Entities.SaveChanges();
                    selectionService.Reload();
                }
                return true;
            }
        }

        /// <summary>
        /// Looks the book up by its ISBN, or its title when it has none, and merges the first book
        /// found into it with the fields the transfer options choose.
        /// </summary>
        public void GetBookFromWeb(Book book)
        {
            if (book == null)
            {
                return;
            }
            var query = new[] { book.ISBN13, book.ISBN10, book.Title }.FirstOrDefault(q => !string.IsNullOrWhiteSpace(q));
            var plugin = Plugins[0];
            plugin.Searching(query);
            var web = plugin.Results.FirstOrDefault();
            if (web == null)
            {
                questionService.ShowError(string.Format(Properties.Resources.WebBookNotFound, query));
                return;
            }
            using (var export = mergeFactory.CreateExport())
            {
                var merge = export.Value;
                merge.Book = book;
                merge.WebBook = web;
                merge.Site = plugin.Site;
                merge.Fields = new FieldChoice(settings);
                var folders = settings.TransferFrontCoverFolder;
                merge.EditOptions = m => folders = EditOptions(m.Book, m.Fields) ?? folders;
                if (merge.ShowDialog(Owner))
                {
                    transfer.Transfer(web, book, merge.Fields.Chosen, folders?.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Shows the transfer options for the book, started from those the settings keep; on OK
        /// they are kept, the fields chosen there replace the choice and the cover folders are
        /// returned, else null.
        /// </summary>
        public string[] EditOptions(Book book, FieldChoice fields)
        {
            using (var export = optionsFactory.CreateExport())
            {
                var options = export.Value;
                options.Book = book;
                options.Fields = new FieldChoice(settings);
                options.Transfer_ratecontents = settings["Transfer_ratecontents"];
                options.Transfer_Series = settings["Transfer_Series"];
                options.TransferFrontCoverFolder = settings.TransferFrontCoverFolder;
                if (!options.ShowDialog(Owner))
                {
                    return null;
                }
                options.Fields.Keep(settings);
                settings["Transfer_ratecontents"] = options.Transfer_ratecontents;
                settings["Transfer_Series"] = options.Transfer_Series;
                settings.TransferFrontCoverFolder = options.TransferFrontCoverFolder;
                settings.Save();
                fields.Chosen.Clear();
                fields.Chosen.UnionWith(options.Fields.Chosen);
                return options.TransferFrontCoverFolder;
            }
        }

        /// <summary>
        /// Lists the selected books for an update from the web.
        /// </summary>
        public void UpdateFromWeb()
        {
            using (var export = updateFactory.CreateExport())
            {
                var update = export.Value;
                update.Plugins = Plugins;
                update.SelectedPlugin = Plugins[0];
                update.Fields = new FieldChoice(settings);
                update.CoverFolders = settings.TransferFrontCoverFolder;
                foreach (var book in selectionService.SelectedBooks)
                {
                    update.Items.Add(new WebUpdateItem { Book = book });
                }
                update.EditOptions = u => u.CoverFolders = EditOptions(u.Items.FirstOrDefault()?.Book, u.Fields) ?? u.CoverFolders;
                update.Update = UpdateBooks;
                update.ShowDialog(Owner);
            }
        }

        /// <summary>
        /// The checked books for which a web book was found take its chosen fields, and are saved.
        /// </summary>
        public void UpdateBooks(WebUpdateViewModel update)
        {
            foreach (var item in update.Items.Where(i => i.IsChecked && i.WebBook != null))
            {
                transfer.Transfer(item.WebBook, item.Book, update.Fields.Chosen, update.CoverFolders.FirstOrDefault());
            }
            entityService.Entities.SaveChanges();
            update.Close();
        }

        /// <summary>
        /// Searches the web's pictures for the book's title and first author, and makes the first
        /// one found its front cover, or its back cover; the book editor downloads it its own way.
        /// </summary>
        public async Task SearchCoverAsync(Book book, bool front, BookViewModel editor = null)
        {
            if (book == null)
            {
                return;
            }
            var terms = book.Title + " " + book.Authors.FirstOrDefault()?.FullName + (front ? string.Empty : " back");
            IList<string> pictures;
            try
            {
                pictures = await imageSearch.SearchAsync(terms.Trim());
            }
            catch (Exception ex)
            {
                questionService.ShowError(ex.Message);
                return;
            }
            if (editor != null && pictures.Count > 0)
            {
                editor.DownloadCover(pictures[0], !front);
                return;
            }
            var path = pictures.Select(p => transfer.Download(p, null, book.BookId + (front ? "-front" : "-back"))).FirstOrDefault(p => p != null);
            if (path == null)
            {
                questionService.ShowError(string.Format(Properties.Resources.PictureNotFound, terms.Trim()));
                return;
            }
            transfer.SetCover(book, path, front);
        }
    }
}
