using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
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
    /// An editor of one entry of the library.
    /// </summary>
    public interface IItemEditor<T>
    {
        /// <summary>
        /// Shows the editor; true when the entry was saved, else its changes are undone.
        /// </summary>
        bool Edit(T item, object owner);
    }

    /// <summary>
    /// The editor of an author, genre, publisher, series or tag: OK saves the entry when it keeps
    /// the domain's rules, closing without OK gives it its saved values back.
    /// </summary>
    public abstract class ItemViewModel<TView, T> : ViewModel<TView>, IItemEditor<T> where TView : IDialogView where T : class, IItem
    {
        private readonly ItemService itemService;
        private readonly IQuestionService questionService;
        private readonly Action close;
        private T item;

        protected ItemViewModel(TView view, ItemService itemService, IQuestionService questionService, Action close) : base(view)
        {
            this.itemService = itemService;
            this.questionService = questionService;
            this.close = close;
            OkCommand = new DelegateCommand(Ok);
            ChangeImageCommand = new DelegateCommand(ChangeImage);
        }

        public T Item
        {
            get { return item; }
            set { SetProperty(ref item, value); }
        }

        public bool Saved { get; private set; }

        public ICommand OkCommand { get; }

        public ICommand ChangeImageCommand { get; }

        public bool Edit(T item, object owner)
        {
            Item = item;
            Saved = false;
            // The author's window is shown only when it has its view model, which the view gets
            // after this turn when the editor was made in it.
            ViewCore.DataContext = this;
            ViewCore.ShowDialog(owner);
            Revert();
            return Saved;
        }

        /// <summary>
        /// Gives an entry that was not saved its saved values back.
        /// </summary>
        public void Revert()
        {
            if (!Saved && Item != null)
            {
                itemService.Revert(Item);
            }
        }

        private void Ok()
        {
            if (itemService.Save(Item))
            {
                Saved = true;
                close();
            }
        }

        private void ChangeImage()
        {
            string path = questionService.SelectImageFile(Item.Name);
            if (!string.IsNullOrEmpty(path))
            {
                typeof(T).GetProperty("Image").SetValue(Item, File.ReadAllBytes(path));
            }
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class AuthorViewModel : ItemViewModel<IAuthorView, Author>
    {
        [ImportingConstructor]
        public AuthorViewModel(IAuthorView view, ItemService itemService, IQuestionService questionService) : base(view, itemService, questionService, view.Close)
        {
        }

        public Author Author => Item;
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class GenreViewModel : ItemViewModel<IGenreView, Genre>
    {
        private readonly IEntityService entityService;

        [ImportingConstructor]
        public GenreViewModel(IGenreView view, ItemService itemService, IQuestionService questionService, IEntityService entityService) : base(view, itemService, questionService, view.Close)
        {
            this.entityService = entityService;
        }

        public Genre Genre => Item;

        /// <summary>
        /// The genres the genre may be put under: none, or any genre but itself and its own
        /// subgenres.
        /// </summary>
        public IEnumerable<Genre> Parents
        {
            get
            {
                if (Item == null)
                {
                    return Enumerable.Empty<Genre>();
                }
                var genres = entityService.Entities.Genres.ToList();
                return new Genre[] { null }.Concat(genres.Except(Item.GetChildGenres()).OrderBy(g => g.GenrePath));
            }
        }

        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.PropertyName == nameof(Item))
            {
                RaisePropertyChanged(nameof(Parents));
            }
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class PublisherViewModel : ItemViewModel<IPublisherView, Publisher>
    {
        [ImportingConstructor]
        public PublisherViewModel(IPublisherView view, ItemService itemService, IQuestionService questionService) : base(view, itemService, questionService, view.Close)
        {
        }

        public Publisher Pubr
        {
            get { return Item; }
            set { Item = value; }
        }

        /// <summary>
        /// True once the publisher is saved, so that its values are not read back.
        /// </summary>
        public bool OutUpdate => Saved;

        public void UpdatePublisher()
        {
            Item?.Refresh();
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class SeriesViewModel : ItemViewModel<ISeriesView, Series>
    {
        [ImportingConstructor]
        public SeriesViewModel(ISeriesView view, ItemService itemService, IQuestionService questionService) : base(view, itemService, questionService, view.Close)
        {
        }

        public Series Pubr
        {
            get { return Item; }
            set { Item = value; }
        }

        public bool OutUpdate => Saved;

        public void UpdateSeries()
        {
            Item?.Refresh();
        }
    }

    [Export, PartCreationPolicy(CreationPolicy.NonShared)]
    public class TagViewModel : ItemViewModel<ITagView, Tag>
    {
        [ImportingConstructor]
        public TagViewModel(ITagView view, ItemService itemService, IQuestionService questionService) : base(view, itemService, questionService, view.Close)
        {
        }

        public Tag Tag => Item;
    }
}
