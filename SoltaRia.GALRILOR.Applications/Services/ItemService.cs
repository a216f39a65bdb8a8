using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Core.Objects.DataClasses;
using System.Linq;
using SoltaRia.GALRILOR.Domain;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// Saves, deletes and reverts the library's entries (books, authors, genres, publishers, series,
    /// tags, drives), with the domain's validation messages.
    /// </summary>
    [Export]
    public class ItemService
    {
        private readonly IEntityService entityService;
        private readonly IQuestionService questionService;

        [ImportingConstructor]
        public ItemService(IEntityService entityService, IQuestionService questionService)
        {
            this.entityService = entityService;
            this.questionService = questionService;
        }

        /// <summary>
        /// The first message of the domain's rules the item breaks, or null when it keeps them all.
        /// </summary>
        public static string Validate(object item)
        {
            var results = new List<ValidationResult>();
            return Validator.TryValidateObject(item, new ValidationContext(item), results, true) ? null : results[0].ErrorMessage;
        }

        /// <summary>
        /// Adds a new item to the library and saves; an item that breaks a rule is refused with the
        /// rule's message.
        /// </summary>
        public bool Save<T>(T item) where T : class
        {
            string error = Validate(item);
            if (error != null)
            {
                questionService.ShowError(error);
                return false;
            }
            BookLibraryEntities entities = entityService.Entities;
            if (entities.Entry(item).State == EntityState.Detached)
            {
                entities.Set<T>().Add(item);
            }
            return SaveChanges();
        }

        public bool SaveChanges()
        {
            try
            {
                entityService.Entities.SaveChanges();
                return true;
            }
            catch (DataException e)
            {
                questionService.ShowError(e.GetBaseException().Message);
                return false;
            }
        }

        /// <summary>
        /// Gives a changed item of the library its saved values back.
        /// </summary>
        public void Revert(object item)
        {
            var entry = entityService.Entities.Entry(item);
            if (entry.State == EntityState.Modified)
            {
                entry.Reload();
            }
        }

        /// <summary>
        /// Reads the book's authors, genres, tags, files, covers' drives and full text when they
        /// are not read yet.
        /// </summary>
        public void Load(Book book)
        {
            var entry = entityService.Entities.Entry(book);
            foreach (string name in new[] { "Authors", "Genres", "Tags", "BookFiles" })
            {
                if (!entry.Collection(name).IsLoaded)
                {
                    entry.Collection(name).Load();
                }
            }
            foreach (string name in new[] { "BookFull", "Publisher", "Series", "DriveFrontCover", "DriveBackCover" })
            {
                if (!entry.Reference(name).IsLoaded)
                {
                    entry.Reference(name).Load();
                }
            }
        }

        /// <summary>
        /// Makes the collection hold the items of the source, and no other.
        /// </summary>
        public static void Sync<T>(ICollection<T> target, IEnumerable<T> source)
        {
            foreach (T item in target.Except(source).ToList())
            {
                target.Remove(item);
            }
            AddTo(target, source);
        }

        public static void AddTo<T>(ICollection<T> target, IEnumerable<T> items)
        {
            foreach (T item in items.Except(target).ToList())
            {
                target.Add(item);
            }
        }

        /// <summary>
        /// Deletes the item when the user agrees. Its links to books and other entries go with it;
        /// the books keep their other authors, genres and tags.
        /// </summary>
        public bool Delete<T>(T item) where T : class, IItem
        {
            if (item == null || !questionService.ShowYesNoQuestion(string.Format(Properties.Resources.DeleteQuestion, item.Name)))
            {
                return false;
            }
            BookLibraryEntities entities = entityService.Entities;
            var books = new List<Book>();
            foreach (IRelatedEnd end in entities.ObjectContext.ObjectStateManager.GetRelationshipManager(item).GetAllRelatedEnds())
            {
                if (!end.IsLoaded)
                {
                    end.Load();
                }
                books.AddRange(end as IEnumerable<Book> ?? new Book[0]);
            }
            entities.Set<T>().Remove(item);
            foreach (Book book in books)
            {
                book.UpdateAuthors();
                book.RefreshBookView();
            }
            return SaveChanges();
        }
    }
}
