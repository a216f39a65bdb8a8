using System;
using System.Collections;
using System.Collections.Generic;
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
    /// A list window of the library's entries of one kind.
    /// </summary>
    public interface IItemListViewModel<T>
    {
        /// <summary>
        /// Shows the list; returns the entries picked in it, none when it was closed without a pick.
        /// </summary>
        IList<T> Pick(object owner);
    }

    /// <summary>
    /// The library's entries of one kind, narrowed by the filter text: New, Edit and Delete change
    /// them, a double-click or Enter picks the selected ones and closes the list.
    /// </summary>
    public abstract class ItemListViewModel<TView, T> : ViewModel<TView>, IItemListViewModel<T> where TView : IDialogView where T : class, IItem, new()
    {
        private readonly ItemService itemService;
        private readonly Func<IItemEditor<T>> createEditor;
        private readonly Action close;
        private T selectedItem;

        protected ItemListViewModel(TView view, IEntityService entityService, ItemService itemService, Func<IItemEditor<T>> createEditor, Action close)
            : base(view)
        {
            this.itemService = itemService;
            this.createEditor = createEditor;
            this.close = close;
            List = new ItemList<T>(entityService);
            NewCommand = new DelegateCommand(New);
            EditCommand = new DelegateCommand(Edit);
            RemoveCommand = new DelegateCommand(Remove);
            SelectItemCommand = new DelegateCommand(() =>
            {
                Picked = true;
                close();
            });
        }

        public ItemList<T> List { get; }

        public T SelectedItem
        {
            get { return selectedItem; }
            set { SetProperty(ref selectedItem, value); }
        }

        public IList<T> SelectedItems { get; private set; } = new List<T>();

        public bool Picked { get; private set; }

        /// <summary>
        /// True while the list reads the entries again.
        /// </summary>
        public bool IsBusy { get; private set; }

        public ICommand NewCommand { get; }

        public ICommand EditCommand { get; }

        public ICommand RemoveCommand { get; }

        public ICommand SelectItemCommand { get; }

        /// <summary>
        /// The list is closed by a double-click on an entry, without the view telling the pick.
        /// </summary>
        protected virtual bool PickOnClose => false;

        public void UpdateSelectedItems(IList items)
        {
            SelectedItems = items.OfType<T>().ToList();
            SelectedItem = SelectedItems.FirstOrDefault();
        }

        /// <summary>
        /// Narrows the list to the entries whose names hold the filter.
        /// </summary>
        public void UpdateCollections(string filter)
        {
            IsBusy = true;
            List.FilterText = filter;
            IsBusy = false;
        }

        public IList<T> Pick(object owner)
        {
            Picked = false;
            Show(owner);
            if (!Picked && !(PickOnClose && SelectedItem != null))
            {
                return new T[0];
            }
            return SelectedItems.Count > 0 ? SelectedItems : new[] { SelectedItem };
        }

        protected virtual void Show(object owner)
        {
            ViewCore.ShowDialog(owner);
        }

        private void New()
        {
            var item = new T();
            if (createEditor().Edit(item, View))
            {
                List.Refresh();
                SelectedItem = item;
            }
        }

        protected virtual void Edit()
        {
            if (SelectedItem != null && createEditor().Edit(SelectedItem, View))
            {
                List.Refresh();
            }
        }

        private void Remove()
        {
            if (itemService.Delete(SelectedItem))
            {
                List.Refresh();
            }
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class AuthorListViewModel : ItemListViewModel<IAuthorListView, Author>
    {
        [ImportingConstructor]
        public AuthorListViewModel(IAuthorListView view, IEntityService entityService, ItemService itemService, ExportFactory<AuthorViewModel> editors)
            : base(view, entityService, itemService, () => editors.CreateExport().Value, view.Close)
        {
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class PublisherListViewModel : ItemListViewModel<IPublisherListView, Publisher>
    {
        [ImportingConstructor]
        public PublisherListViewModel(IPublisherListView view, IEntityService entityService, ItemService itemService, ExportFactory<PublisherViewModel> editors)
            : base(view, entityService, itemService, () => editors.CreateExport().Value, view.Close)
        {
        }

        /// <summary>
        /// The text the list opens filtered by.
        /// </summary>
        public string PublisherName => List?.FilterText;

        public PublisherListViewModel PublisherRepos => this;

        protected override bool PickOnClose => true;

        public IEnumerable<Publisher> GetPublishers()
        {
            return List.Items;
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class SeriesListViewModel : ItemListViewModel<ISeriesListView, Series>
    {
        [ImportingConstructor]
        public SeriesListViewModel(ISeriesListView view, IEntityService entityService, ItemService itemService, ExportFactory<SeriesViewModel> editors)
            : base(view, entityService, itemService, () => editors.CreateExport().Value, view.Close)
        {
        }

        public string SeriesName => List?.FilterText;

        public SeriesListViewModel SeriesRepos => this;

        protected override bool PickOnClose => true;

        public IEnumerable<Series> GetAllSeries()
        {
            return List.Items;
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class TagsListViewModel : ItemListViewModel<ITagsListView, Tag>
    {
        [ImportingConstructor]
        public TagsListViewModel(ITagsListView view, IEntityService entityService, ItemService itemService, ExportFactory<TagViewModel> editors)
            : base(view, entityService, itemService, () => editors.CreateExport().Value, view.Close)
        {
        }
    }

    /// <summary>
    /// The genres as a tree under the ones that have no parent genre.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class GenreListViewModel : ItemListViewModel<IGenreTreeView, Genre>
    {
        [ImportingConstructor]
        public GenreListViewModel(IGenreTreeView view, IEntityService entityService, ItemService itemService, ExportFactory<GenreViewModel> editors)
            : base(view, entityService, itemService, () => editors.CreateExport().Value, view.Close)
        {
            List.Items.CollectionChanged += (sender, e) => RaisePropertyChanged(nameof(Roots));
        }

        public IEnumerable<Genre> Roots => List.Items.Where(g => g.ParentGenre == null);

        /// <summary>
        /// The first genre whose name holds the text, to show in the tree.
        /// </summary>
        public Genre FilterGenre(string text)
        {
            return string.IsNullOrEmpty(text) ? null
                : List.Items.FirstOrDefault(g => g.Name.IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }
    }

    /// <summary>
    /// The drives of the library: their names and letters are edited in the list and saved by
    /// Edit; Delete removes a drive with the links of the files on it.
    /// </summary>
    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class DriveListViewModel : ItemListViewModel<IDriveListView, Drive>
    {
        private readonly ItemService itemService;
        private readonly IQuestionService questionService;

        [ImportingConstructor]
        public DriveListViewModel(IDriveListView view, IEntityService entityService, ItemService itemService, IQuestionService questionService)
            : base(view, entityService, itemService, null, view.Close)
        {
            this.itemService = itemService;
            this.questionService = questionService;
        }

        protected override void Edit()
        {
            string error = List.Items.Select(ItemService.Validate).FirstOrDefault(e => e != null);
            if (error != null)
            {
                questionService.ShowError(error);
                return;
            }
            itemService.SaveChanges();
            ViewCore.Refresh();
        }

        /// <summary>
        /// Changes not saved by Edit are undone when the list closes.
        /// </summary>
        protected override void Show(object owner)
        {
            base.Show(owner);
            foreach (Drive drive in List.Items)
            {
                itemService.Revert(drive);
            }
        }
    }
}
