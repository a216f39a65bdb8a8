/*
 * Models a genre tree. Each genre may point to a parent through ParentGenreId and ParentGenre,
 * keeps its children in SubGenre and holds the books filed under it. GenrePath walks up the parent
 * chain to build a breadcrumb, and GetChildGenres walks down to collect the whole subtree. Refresh
 * re-raises the display properties when the parent is assigned or the book collection changes.
 * IsExpanded and IsSelected hold view state and are not mapped.
 */
using SoltaRia.GALRILOR.Domain.Data;
using SoltaRia.GALRILOR.Resources;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Waf.Foundation;

namespace SoltaRia.GALRILOR.Domain
{
    [Table("Genre")]
    public class Genre : ValidatableModel, IFormattable, IItem
    {
        #region Fields

        private string name;
        private Guid genreId;
        private byte[] image;
        private string about;

        private bool isExpanded;
        private Guid? parentGenreId;

        private Genre parentGenre;

        private bool isSelected;

        #endregion

        #region Constructor

        /// <summary>
        /// Every new genre gets a random key, a default name from resources and empty collections.
        /// The handler is attached only to this Books instance, so a collection assigned to Books
        /// later does not trigger Refresh.
        /// </summary>
        public Genre()
        {
            this.GenreId = Guid.NewGuid();
            this.Name = Strings.NewGenre;
            this.SubGenre = new ContinuousCollection<Genre>();
            this.Books = new ContinuousCollection<Book>();
            this.Books.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Books_CollectionChanged);
        }

        void Books_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Refresh();
        }
        #endregion

        #region Properties

        public Guid GenreId
        {
            get { return genreId; }
            set { SetProperty(ref genreId, value, "GenreId"); }
        }

        [Display(Name = "Name")]
        [Required(ErrorMessageResourceName = "GenreMandatory", ErrorMessageResourceType = typeof(Strings))]
        [StringLength(255, ErrorMessageResourceName = "FieldMaxLenght", ErrorMessageResourceType = typeof(Strings))]
        public string Name
        {
            get { return this.name; }
            set { SetProperty(ref name, value, "Name"); }
        }

        [MaxLength]
        [Column(TypeName = "image")]
        public byte[] Image
        {
            get { return this.image; }
            set { SetProperty(ref image, value, "Image"); }
        }

        [MaxLength]
        [Display(Name = "About")]
        [Column(TypeName = "ntext")]
        public string About
        {
            get { return this.about; }
            set { SetProperty(ref about, value, "About"); }
        }

        public Guid? ParentGenreId
        {
            get { return this.parentGenreId; }
            set { SetProperty(ref parentGenreId, value, "ParentGenreId"); }
        }

        #endregion

        #region Messages Error

        [NotMapped]
        public bool HasErrors { get { return base.HasErrors; } }

        #endregion

        #region Virtual (Navigation Properties)

        /// <summary>
        /// The two InverseProperty attributes pair SubGenre and ParentGenre as the two ends of one
        /// self-reference, with ParentGenreId as its foreign key; a null ParentGenreId marks a root
        /// genre.
        /// </summary>
        [InverseProperty("ParentGenre")]
        [ForeignKey("ParentGenreId")]
        public virtual ICollection<Genre> SubGenre { get; set; }

        [InverseProperty("SubGenre")]
        public virtual Genre ParentGenre
        {
            get { return parentGenre; }
            // Refresh runs after every assignment, even when the value is unchanged, so GenrePath
            // is re-announced for the new parent chain.
            set { SetProperty(ref parentGenre, value, "ParentGenre"); this.Refresh(); }
        }

        public virtual System.Collections.ObjectModel.ObservableCollection<Book> Books { get; set; }

        #endregion

        #region String Methods

        public string ToString(string format, IFormatProvider formatProvider)
        {
            return string.Format(formatProvider, Strings.NameToString, this.Name);
        }

        #endregion

        #region Other

        [NotMapped]
        public string GenrePath
        {
            get
            {
                // Starts with this genre's own name and prepends each ancestor's name: a genre
                // Epic under Fantasy under Fiction yields "Fiction > Fantasy > Epic", and a root
                // genre yields just its name.
                List<string> listGenres = new List<string>();
                listGenres.Add(this.Name);

                GetGenrePath(this, listGenres);

                return String.Join(" > ", listGenres);
            }
        }

        /// <summary>
        /// Recurses once per ancestor, so the parent chain must be free of cycles or this never
        /// ends.
        /// </summary>
        private void GetGenrePath(Genre genre, IList<string> list)
        {
            if (genre.ParentGenre != null)
            {
                list.Insert(0, genre.ParentGenre.Name);
                GetGenrePath(genre.ParentGenre, list);
            }
        }

        /// <summary>
        /// Список дочерних жанров
        /// </summary>
        /// <returns></returns>
        public List<Genre> GetChildGenres()
        {
            // The result starts with this genre itself, followed by all descendants depth-first in
            // SubGenre order: A with children B (which has child C) and D gives A, B, C, D.
            var listSubGenres = new List<Genre>();
            GetSubNodes(this, listSubGenres);
            return listSubGenres;
        }

        /// <summary>
        /// SubGenre must be non-null on every node visited; the constructor guarantees that for
        /// genres it creates.
        /// </summary>
        private void GetSubNodes(Genre genre, List<Genre> listSubGenres)
        {
            listSubGenres.Add(genre);

            foreach (var subGenre in genre.SubGenre)
            {
                GetSubNodes(subGenre, listSubGenres);
            }
        }

        [NotMapped]
        public bool IsExpanded
        {
            get
            {
                return this.isExpanded;
            }
            set
            {
                // Raises a notification only on an actual change; IsSelected follows the same
                // rule.
                if (value != isExpanded)
                {
                    isExpanded = value;
                    RaisePropertyChanged("IsExpanded");
                }
            }
        }

        [NotMapped]
        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                if (value != isSelected)
                {
                    isSelected = value;
                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        [NotMapped]
        public object BooksCount
        {
            get
            {
                return this.GenreId;
            }
            set { }
        }

        /// <summary>
        /// Обновление визуального состояния
        /// </summary>
        public void Refresh()
        {
            // Raises notifications without changing any value, so bound views re-read BooksCount,
            // GenreId, GenrePath and Name.
            this.RaisePropertyChanged("BooksCount");
            this.RaisePropertyChanged("GenreId");
            this.RaisePropertyChanged("GenrePath");
            this.RaisePropertyChanged("Name");
        }

        /// <summary>
        /// Prefixes the name with "Genre:", unlike the IFormattable overload, which uses the
        /// NameToString resource.
        /// </summary>
        public override string ToString()
		{
			return string.Format("Genre:{0}", this.Name);
		}

        #endregion
    }
}
