/*
 * Opens the lists of authors, genres, publishers, series, tags and drives. The main menu reaches
 * them through named commands, and editors call Pick directly to get the entries the user chose.
 * Pick chooses the list view model factory from the type argument, creates a view model, and asks
 * it through IItemListViewModel<T> for the picked entries. Each factory import is optional, and a
 * missing one gives an empty result instead of an error.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Waf.Applications;
using SoltaRia.GALRILOR.Applications.Services;
using SoltaRia.GALRILOR.Applications.ViewModels;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Controllers
{
    /// <summary>
    /// Opens the lists of the library's authors, genres, publishers, series, tags and drives, from
    /// the main menu's Lists and from the editors' pickers.
    /// </summary>
    [Export(typeof(IModuleController)), Export]
    public class ListsController : IModuleController
    {
        [Import]
        private ShellService shellService;

        [Import(AllowDefault = true)]
        private Lazy<ShellViewModel> shellViewModel;

        /// <summary>
        /// AllowDefault leaves a factory null when no such view model is composed, and Pick then
        /// returns an empty array for that type.
        /// </summary>
        [Import(AllowDefault = true)]
        private ExportFactory<AuthorListViewModel> authorLists;

        [Import(AllowDefault = true)]
        private ExportFactory<GenreListViewModel> genreLists;

        [Import(AllowDefault = true)]
        private ExportFactory<PublisherListViewModel> publisherLists;

        [Import(AllowDefault = true)]
        private ExportFactory<SeriesListViewModel> seriesLists;

        [Import(AllowDefault = true)]
        private ExportFactory<TagsListViewModel> tagLists;

        [Import(AllowDefault = true)]
        private ExportFactory<DriveListViewModel> driveLists;

        public void Initialize()
        {
        }

        public void Run()
        {
            // The menu commands use the main window as owner and discard the result, so the lists
            // act only as viewers here.
            shellService.Commands["Authors"] = new DelegateCommand(() => Pick<Author>(shellViewModel?.Value.View));
            shellService.Commands["Genres"] = new DelegateCommand(() => Pick<Genre>(shellViewModel?.Value.View));
            shellService.Commands["Publishers"] = new DelegateCommand(() => Pick<Publisher>(shellViewModel?.Value.View));
            shellService.Commands["Series"] = new DelegateCommand(() => Pick<Series>(shellViewModel?.Value.View));
            shellService.Commands["Tags"] = new DelegateCommand(() => Pick<Tag>(shellViewModel?.Value.View));
            shellService.Commands["Drives"] = new DelegateCommand(() => Pick<Drive>(shellViewModel?.Value.View));
        }

        public void Shutdown()
        {
        }

        /// <summary>
        /// Shows the list of the entries of the type; returns the ones picked in it.
        /// </summary>
        public IList<T> Pick<T>(object owner) where T : class, IItem
        {
            Type type = typeof(T);
            // The types are checked in order. Any type that is none of the first five falls
            // through to the drive list: Pick<Tag> uses tagLists, while any other IItem type uses
            // driveLists.
            object list = type == typeof(Author) ? authorLists?.CreateExport().Value
                : type == typeof(Genre) ? genreLists?.CreateExport().Value
                : type == typeof(Publisher) ? publisherLists?.CreateExport().Value
                : type == typeof(Series) ? seriesLists?.CreateExport().Value
                : type == typeof(Tag) ? tagLists?.CreateExport().Value
                : (object)driveLists?.CreateExport().Value;
            // A view model that does not implement IItemListViewModel<T>, or a null Pick result,
            // gives an empty array, so callers never get null.
            return (list as IItemListViewModel<T>)?.Pick(owner) ?? new T[0];
        }
    }
}
