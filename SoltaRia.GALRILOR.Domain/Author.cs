/*
 * Author entity stored in the "Author" table, checked through its data-annotation attributes by
 * the ValidatableModel base. Every mapped property stores through SetProperty, so bound views get
 * change notifications. The FirstName and LastName setters keep the stored Name in "Last, First"
 * form and also announce the computed FullName and FullNameReverse. BooksCount is not persisted
 * and is filled from outside. Refresh and UpdateBooks let callers re-notify views and push updates
 * to linked books.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Domain
{
    [Table("Author")]
    public class Author : ValidatableModel, IItem
    {
        /// <summary>
        /// Gives a new author a fresh Guid, the resource placeholder as LastName and Name, and an
        /// empty Books collection. LastName is assigned first, and its setter sets Name to
        /// FullNameReverse. With FirstName still null, that is the placeholder too.
        /// </summary>
        public Author()
        {
            AuthorId = Guid.NewGuid();
            Name = LastName = Strings.NewAuthor;
            Books = new Data.ContinuousCollection<Book>();
        }

        /// <summary>
        /// Sets nothing, so AuthorId stays Guid.Empty, Books stays null and the flag is ignored.
        /// </summary>
        protected Author(bool indesign)
        { }
        
        public Guid AuthorId
        {
            get { return authorId; }
            set { SetProperty(ref authorId, value); }
        }
        [StringLength(255, ErrorMessageResourceType = typeof(Strings), ErrorMessageResourceName = "FieldMaxLenght")]
        [Display(Name = "Name")]
        public string Name
        {
            get { return name; }
            set { SetProperty(ref name, value); }
        }
        [StringLength(255, ErrorMessageResourceType = typeof(Strings), ErrorMessageResourceName = "FieldMaxLenght")]
        [Display(Name = "FirstName")]
        public string FirstName
        {
            get { return firstname; }
            // SetProperty returns true only on a real change, and only then is Name rebuilt.
            // FullName and FullNameReverse have no setters, so they must be announced here.
            // Example: LastName "Smith" plus FirstName "John" gives Name "Smith, John".
            set { if (SetProperty(ref firstname, value)) {
                Name = FullNameReverse;
                RaisePropertyChanged("FullName");
                RaisePropertyChanged("FullNameReverse");
                }
            }
        }
        [Required(ErrorMessageResourceType = typeof(Strings), ErrorMessageResourceName = "AuthorMandatory")]
        [StringLength(255, ErrorMessageResourceType = typeof(Strings), ErrorMessageResourceName = "FieldMaxLenght")]
        [Display(Name = "LastName")]
        public string LastName
        {
            get { return lastname; }
            set { 
                // Mirrors FirstName, so changing either part of the name keeps Name in step.
                if (SetProperty(ref lastname, value)) {
                Name = FullNameReverse;
                RaisePropertyChanged("FullName");
                RaisePropertyChanged("FullNameReverse");
                }
            }
        }
        [StringLength(100, ErrorMessageResourceType = typeof(Strings), ErrorMessageResourceName = "FieldMaxLenght")]
        [Display(Name = "Role")]
        public string Role
        {
            get { return role; }
            set { SetProperty(ref role, value); }
        }
        [StringLength(20, ErrorMessageResourceType = typeof(Strings), ErrorMessageResourceName = "FieldMaxLenght")]
        public string BirthDate
        {
            get { return birthDate; }
            // Kept as free text of at most 20 characters and not parsed as a date.
            set { SetProperty(ref birthDate, value); }
        }
        [StringLength(20, ErrorMessageResourceType = typeof(Strings), ErrorMessageResourceName = "FieldMaxLenght")]
        public string DeathDate
        {
            get { return deathDate; }
            set { SetProperty(ref deathDate, value);}
        }
        /// <summary>
        /// MaxLength with no size means no length limit, stored in an ntext column.
        /// </summary>
        [MaxLength]
        [Display(Name = "Link")]
        [Column(TypeName = "ntext")]
        public string Link
        {
            get { return link; }
            set { SetProperty(ref link, value); }
        }
        [MaxLength]
        [Column(TypeName = "image")]
        public byte[] Image
        {
            get { return image; }
            set { SetProperty(ref image, value); }
        }

        [MaxLength]
        [Display(Name = "About")]
        [Column(TypeName = "ntext")]
        public string About
        {
            get { return about; }
            set { SetProperty(ref about, value); }
        }

        /// <summary>
        /// Virtual so Entity Framework can put a lazy-loading proxy in its place.
        /// </summary>
        public virtual ICollection<Book> Books { get; set; }

        [NotMapped]
        public string FullName
        {
            get
            {
                // With FirstName "John" and LastName "Smith" this gives "John Smith". With
                // FirstName null or empty it gives just LastName.
                if (!string.IsNullOrEmpty(FirstName))
                    return string.Format("{0} {1}", FirstName, LastName);
                return LastName;
            }
        }

        [NotMapped]
        public string FullNameReverse
        {
            get {
                // Same rule as FullName, giving "Smith, John", and this is the form copied into
                // Name.
                if (!string.IsNullOrEmpty(FirstName))
                    return string.Format("{0}, {1}", LastName, FirstName);
                return LastName;
            } 
        }

        [NotMapped]
        public bool HasErrors { get { return base.HasErrors; } }

        [NotMapped]
        public int BooksCount
        {
            get { return booksCount; }
            // Not persisted, so whoever sets it must keep it matching Books. It raises a
            // notification even when the value is unchanged.
            set { booksCount = value; RaisePropertyChanged("BooksCount"); }
        }

        public void Refresh()
        {
            // Changes no data. It only makes bound views re-read identity and name values that may
            // have changed without their setters running.
            RaisePropertyChanged("BooksCount");
            RaisePropertyChanged("AuthorId");
            RaisePropertyChanged("FullName");
            RaisePropertyChanged("FullNameReverse");
            RaisePropertyChanged("Name");
        }

        public void UpdateBooks()
        {
            // Loops over a ToList copy rather than over Books itself while each book's
            // UpdateAuthors runs.
            foreach (var item in Books.ToList()) {
                item.UpdateAuthors();
            }
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Uses the resource pattern with Name and ignores the format argument.
            return string.Format(formatProvider, Strings.NameToString, Name);
        }   

        public override string ToString()
        {
            // Produces, for example, "Author: John Smith".
            return string.Format("Author: {0}", FullName);
        }
        
        #region private fields

        private string name;
        private Guid authorId;
        byte[] image;
        private string about;
        string firstname;
        string lastname;
        int booksCount;
        string birthDate;
        string deathDate;
        private string role;
        private string link;
        #endregion
    }
}
