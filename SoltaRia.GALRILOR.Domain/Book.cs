/*
 * Defines the book entity that Entity Framework maps to the "Book" table; validation attributes
 * check it, and it raises change notifications through SetProperty and RaisePropertyChanged. The
 * public constructor creates the Genres, Authors, Tags and BookFiles collections and subscribes to
 * three of them so that derived display properties such as GenresLine, TagsLine and
 * SortedBookFiles are re-announced when items change. ISBN10 and ISBN13 keep each other in step,
 * and each cover is stored as a Drive plus a relative path that the location properties recombine.
 * TOC, Description and Thumb live on a separate BookFull object that is created on first write.
 * Authors has no handler, so UpdateAuthors must be called after the author list changes to refresh
 * the stored AuthorsLine and AuthorsSort.
 */
#region

using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Domain.Common;
using SoltaRia.GALRILOR.Domain.Data;
using SoltaRia.GALRILOR.Resources;

#endregion

namespace SoltaRia.GALRILOR.Domain
{
    /// <summary>
    /// Only properties without [NotMapped] become columns; the computed display properties further
    /// down carry [NotMapped] so Entity Framework ignores them.
    /// </summary>
    [Table( "Book" )]
    public class Book : ValidatableModel, IFormattable, IItem
    {
        #region  Fields Definition

        private bool isISBN13Exists;
        private bool isSelected;
        private Guid? publisherId;
        private string language;
        private int pages;
        private string title;
        private byte[] image;
        private Guid? seriesId;
        private Guid bookId;
        private string subTitle;
        private DateTime? publishDate;
        private string isbn10;
        /// <summary>
        /// The ISBN10 setter also writes this field directly, without going through the ISBN13
        /// setter.
        /// </summary>
        private string isbn13;
        private string format;
        private short? edition;
        private double? height;
        private double? width;
        private double? lenght;
        private string weight;
        private string price;
        private string link;
        private string frontCover;
        private string backCover;
        private DateTime? dateAdd;
        private DateTime? dateLastAccess;
        private short? rating;
        private string custom1;
        private string custom2;
        private string custom3;
        private string custom4;
        private string custom5;
        private string lccn;
        private string lccall;
        private string dewey;
        private Guid? driveIdFrontCover;
        private Guid? driveIdBackCover;
        private Drive driveFrontCover;
        private Drive driveBackCover;
        private BookFull bookFull;
        private Series series;
        private Publisher publisher;
        /// <summary>
        /// Stored and mapped rather than computed, so it holds whatever UpdateAuthors last
        /// produced, even if Authors has changed since.
        /// </summary>
        private string authorsLine;
        private string authorsSort;

        #endregion

        /// <summary>
        /// Used for books created by the user: gives a fresh id, the localized placeholder title
        /// and the current time for the three dates.
        /// </summary>
        public Book()
        {
            BookId = Guid.NewGuid();
            Title = Strings.NewBook;
            DateAdd = DateTime.Now;
            DateLastAccess = DateTime.Now;
            PublishDate = DateTime.Now;

            Genres = new ContinuousCollection<Genre>();
            Authors = new ContinuousCollection<Author>();
            Tags = new ContinuousCollection<Tag>();
            BookFiles = new ContinuousCollection<BookFile>
                {

                };

            // The handlers are attached to the collection instances created here; assigning a
            // different collection to these properties later leaves the new one without them.
            Genres.CollectionChanged += Genres_CollectionChanged;
            Tags.CollectionChanged += Tags_CollectionChanged;
            BookFiles.CollectionChanged += BookFiles_CollectionChanged;
        }

        /// <summary>
        /// Sets no Title and attaches no collection handlers, so on instances built this way,
        /// changes to Genres, Tags or BookFiles raise no derived notifications.
        /// </summary>
        protected Book( bool indesign )
        {
            BookId = Guid.NewGuid();

            DateAdd = DateTime.Now;
            DateLastAccess = DateTime.Now;
            PublishDate = DateTime.Now;

            Genres = new ContinuousCollection<Genre>();
            Authors = new ContinuousCollection<Author>();
            Tags = new ContinuousCollection<Tag>();
            BookFiles = new ContinuousCollection<BookFile>
                {

                };
        }

        /// <summary>
        /// SortedBookFiles is recomputed on every read, so announcing it is enough for bound views
        /// to re-sort.
        /// </summary>
        void BookFiles_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
        {
            RaisePropertyChanged( "SortedBookFiles" );
        }

        void Tags_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
        {
            RaisePropertyChanged( "Tags" );
            RaisePropertyChanged( "TagsLine" );
        }

        /// <summary>
        /// Takes AuthorsSort from the first author's Name, while AuthorsLine uses FullName; with no
        /// authors, AuthorsSort becomes null and AuthorsLine an empty string. Both setters are
        /// plain assignments, so the two notifications here are the only ones raised for them.
        /// </summary>
        public void UpdateAuthors()
        {
            AuthorsLine = GetAuthorsLine();
            AuthorsSort = Authors.FirstOrDefault()?.Name;
            RaisePropertyChanged( "AuthorsLine" );
            RaisePropertyChanged( "AuthorsSort" );
        }

        private void Genres_CollectionChanged( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e )
        {
            RaisePropertyChanged( "Genres" );
            RaisePropertyChanged( "GenresLine" );
        }

        #region Properties

        public Guid BookId
        {
            get { return bookId; }
            set { SetProperty( ref bookId, value, "BookId" ); }
        }

        public Guid? PublisherId
        {
            get { return publisherId; }
            set { SetProperty( ref publisherId, value, "PublisherId" ); }
        }

        public Guid? SeriesId
        {
            get { return seriesId; }
            set { SetProperty( ref seriesId, value, "SeriesId" ); }
        }

        [Display( Name = "Title" )]
        [Required( ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "TitleMandatory" )]
        [StringLength( 255, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string Title
        {
            get { return title; }
            set { SetProperty( ref title, value, "Title" ); }
        }

        [Display( Name = "SubTitle" )]
        [StringLength( 255, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string SubTitle
        {
            get { return subTitle; }
            set { SetProperty( ref subTitle, value, "SubTitle" ); }
        }

        public DateTime? PublishDate
        {
            get { return publishDate; }
            set { SetProperty( ref publishDate, value, "PublishDate" ); }
        }

        [Display( Name = "Language" )]
        [StringLength( 40, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string Language
        {
            get { return language; }
            set { SetProperty( ref language, value, "Language" ); }
        }

        public int Pages
        {
            get { return pages; }
            set { SetProperty( ref pages, value, "Pages" ); }
        }

        [Display( Name = "ISBN10" )]
        [StringLength( 20, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string ISBN10
        {
            get { return isbn10; }
            // SetProperty runs first; then ISBN13 is recomputed whenever it is empty or no longer
            // matches the converted value. The backing field is written instead of the ISBN13
            // property so that the ISBN13 setter does not convert back and write isbn10 a second
            // time.
            set
            {
                SetProperty( ref isbn10, value, "ISBN10" );

                if ( string.IsNullOrEmpty( isbn13 ) || ISBN13 != ISBN.ConvertISBN10ToISBN13( value ) )
                {
                    isbn13 = ISBN.ConvertISBN10ToISBN13( value );
                    RaisePropertyChanged( "ISBN13" );
                }
            }
        }

        [Display( Name = "ISBN13" )]
        [StringLength( 20, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string ISBN13
        {
            get { return isbn13; }
            // Mirrors the ISBN10 setter: isbn10 is overwritten with the converted value whenever
            // it is empty or disagrees, and only the ISBN10 notification is raised for it.
            set
            {
                SetProperty( ref isbn13, value, "ISBN13" );

                if ( string.IsNullOrEmpty( isbn10 ) || isbn10 != ISBN.ConvertISBN13ToISBN10( value ) )
                {
                    isbn10 = ISBN.ConvertISBN13ToISBN10( value );
                    RaisePropertyChanged( "ISBN10" );
                }
            }
        }

        /// <summary>
        /// Stored in a column named "Binding", not "Format".
        /// </summary>
        [Display( Name = "Format" )]
        [StringLength( 100, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        [Column( "Binding" )]
        public string Format
        {
            get { return format; }
            set { SetProperty( ref format, value, "Format" ); }
        }

        public short? Edition
        {
            get { return edition; }
            set { SetProperty( ref edition, value, "Edition" ); }
        }

        public double? Height
        {
            get { return height; }
            set { SetProperty( ref height, value, "Height" ); }
        }

        public double? Width
        {
            get { return width; }
            set { SetProperty( ref width, value, "Width" ); }
        }

        public double? Lenght
        {
            get { return lenght; }
            set { SetProperty( ref lenght, value, "Lenght" ); }
        }

        [Display( Name = "Weight" )]
        [StringLength( 100, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string Weight
        {
            get { return weight; }
            set { SetProperty( ref weight, value, "Weight" ); }
        }

        [Display( Name = "Price" )]
        [StringLength( 10, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string Price
        {
            get { return price; }
            set { SetProperty( ref price, value, "Price" ); }
        }

        [Column( TypeName = "ntext" )]
        public string Link
        {
            get { return link; }
            set { SetProperty( ref link, value, "Link" ); }
        }

        [Column( TypeName = "ntext" )]
        public string FrontCover
        {
            get { return frontCover; }
            set { SetProperty( ref frontCover, value, "FrontCover" ); }
        }

        [Column( TypeName = "ntext" )]
        public string BackCover
        {
            get { return backCover; }
            set { SetProperty( ref backCover, value, "BackCover" ); }
        }

        public DateTime? DateAdd
        {
            get { return dateAdd; }
            set { SetProperty( ref dateAdd, value, "DateAdd" ); }
        }

        public DateTime? DateLastAccess
        {
            get { return dateLastAccess; }
            set { SetProperty( ref dateLastAccess, value, "DateLastAccess" ); }
        }

        public short? Rating
        {
            get { return rating; }
            set { SetProperty( ref rating, value, "Rating" ); }
        }

        [Column( TypeName = "ntext" )]
        [StringLength( 30, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string LCCN
        {
            get { return lccn; }
            // Values longer than 30 characters are cut to their first 30 before storing, so the
            // StringLength(30) check cannot fail for this property; for example, a 35-character
            // entry keeps characters 0 to 29. Null passes through unchanged.
            set
            {
                if ( value != null )
                {
                    if ( value.Length > 30 )
                    {
                        value = value.Substring( 0, 30 );
                    }
                }

                SetProperty( ref lccn, value, "LCCN" );
            }
        }

        [Column( TypeName = "ntext" )]
        [StringLength( 30, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string LcCall
        {
            get { return lccall; }
            // Same 30-character truncation as LCCN, applied before SetProperty.
            set
            {
                if ( value != null )
                {
                    if ( value.Length > 30 )
                    {
                        value = value.Substring( 0, 30 );
                    }
                }

                SetProperty( ref lccall, value, "LcCall" );
            }
        }

        [Column( TypeName = "ntext" )]
        [StringLength( 30, ErrorMessageResourceType = typeof ( Strings ), ErrorMessageResourceName = "FieldMaxLenght" )]
        public string Dewey
        {
            get { return dewey; }
            // Same 30-character truncation as LCCN, applied before SetProperty.
            set
            {
                if ( value != null )
                {
                    if ( value.Length > 30 )
                    {
                        value = value.Substring( 0, 30 );
                    }
                }

                SetProperty( ref dewey, value, "Dewey" );
            }
        }

        [Column( TypeName = "ntext" )]
        public string Custom1
        {
            get { return custom1; }
            set { SetProperty( ref custom1, value, "Custom1" ); }
        }

        [Column( TypeName = "ntext" )]
        public string Custom2
        {
            get { return custom2; }
            set { SetProperty( ref custom2, value, "Custom2" ); }
        }

        [Column( TypeName = "ntext" )]
        public string Custom3
        {
            get { return custom3; }
            set { SetProperty( ref custom3, value, "Custom3" ); }
        }

        [Column( TypeName = "ntext" )]
        public string Custom4
        {
            get { return custom4; }
            set { SetProperty( ref custom4, value, "Custom4" ); }
        }

        [Column( TypeName = "ntext" )]
        public string Custom5
        {
            get { return custom5; }
            set { SetProperty( ref custom5, value, "Custom5" ); }
        }

        public Guid? DriveIdFrontCover
        {
            get { return driveIdFrontCover; }
            set { SetProperty( ref driveIdFrontCover, value, "DriveIdFrontCover" ); }
        }

        public Guid? DriveIdBackCover
        {
            get { return driveIdBackCover; }
            set { SetProperty( ref driveIdBackCover, value, "DriveIdBackCover" ); }
        }

        /// <summary>
        /// Drive has two inverse collections, one for front covers and one for back covers;
        /// InverseProperty pairs each navigation with the right one, and ForeignKey ties it to
        /// DriveIdFrontCover.
        /// </summary>
        [InverseProperty( "BooksFrontCover" )]
        [ForeignKey( "DriveIdFrontCover" )]
        public virtual Drive DriveFrontCover
        {
            get { return driveFrontCover; }
            set { SetProperty( ref driveFrontCover, value, "DriveFrontCover" ); }
        }

        /// <summary>
        /// Pairs with Drive.BooksBackCover through DriveIdBackCover, separate from the front-cover
        /// relation.
        /// </summary>
        [InverseProperty( "BooksBackCover" )]
        [ForeignKey( "DriveIdBackCover" )]
        public virtual Drive DriveBackCover
        {
            get { return driveBackCover; }
            set { SetProperty( ref driveBackCover, value, "DriveBackCover" ); }
        }

        /// <summary>
        /// Holds the larger content (Thumb, TOC, Description) behind the wrapper properties below;
        /// it may be null until one of those setters creates it.
        /// </summary>
        public virtual BookFull BookFull
        {
            get { return bookFull; }
            set { SetProperty( ref bookFull, value, "BookFull" ); }
        }

        public virtual Publisher Publisher
        {
            get { return publisher; }
            set { SetProperty( ref publisher, value, "Publisher" ); }
        }

        public virtual Series Series
        {
            get { return series; }
            set { SetProperty( ref series, value, "Series" ); }
        }

        public virtual ObservableCollection<BookFile> BookFiles { get; set; }

        [MaxLength]
        [Display( Name = "AuthorsLine" )]
        [Column( TypeName = "ntext" )]
        public string AuthorsLine
        {
            get { return authorsLine; }
            set { authorsLine = value; }
        }

        [MaxLength]
        [Display( Name = "AuthorsSort" )]
        [Column( TypeName = "ntext" )]
        public string AuthorsSort
        {
            get { return authorsSort; }
            set { authorsSort = value; }
        }

        public virtual ObservableCollection<Genre> Genres { get; set; }

        public virtual ObservableCollection<Author> Authors { get; set; }

        public virtual ObservableCollection<Tag> Tags { get; set; }

        /// <summary>
        /// Re-exposes the base HasErrors under [NotMapped] so Entity Framework does not try to map
        /// it as a column.
        /// </summary>
        [NotMapped]
        public bool HasErrors
        {
            get { return base.HasErrors; }
        }

        #endregion

        #region  Public Methods

        /// <summary>
        /// Ignores both format and provider and always returns the title in single quotes, such as
        /// "'Dune'".
        /// </summary>
        public string ToString( string format, IFormatProvider formatProvider )
        {
            return string.Format( "'{0}'", Title );
        }

        /// <summary>
        /// The bounds match the SQL Server datetime range. maxDate is midnight, so a time later on
        /// 31 December 9999 is rejected; the error text is Strings.ValueMustBeBetween formatted
        /// with the value, the minimum and the maximum as arguments 0 to 2.
        /// </summary>
        public static ValidationResult ValidatePublishDate( DateTime value, ValidationContext context )
        {
            DateTime minDate = new DateTime( 1753, 1, 1 );
            DateTime maxDate = new DateTime( 9999, 12, 31 );

            if ( value < minDate || value > maxDate )
            {
                return new ValidationResult( string.Format( CultureInfo.CurrentCulture, Strings.ValueMustBeBetween,
                                                            value, minDate, maxDate ) );
            }
            return ValidationResult.Success;
        }

        #endregion

        /// <summary>
        /// Ordered by BookLocation on each read; BookFiles_CollectionChanged raises this name so
        /// bindings re-read it.
        /// </summary>
        public virtual IEnumerable SortedBookFiles => BookFiles.OrderBy( bf => bf.BookLocation );

        [NotMapped]
        public Guid OldBookId { get; set; }

        [NotMapped]
        public int GALRILORBookId { get; set; }

        [NotMapped]
        public bool IsValid { get; set; }

        [NotMapped]
        public byte[] Image
        {
            get { return image; }
            set { image = value; RaisePropertyChanged( "Image" ); }
        }

        /// <summary>
        /// True when DateAdd falls on today's calendar date, compared on the date part only; the
        /// setter discards any value.
        /// </summary>
        [NotMapped]
        public bool IsNew
        {
            get { return DateAdd != null && DateAdd.Value.Date.CompareTo( DateTime.Now.Date ) == 0; }
            set
            {

            }
        }

        [NotMapped]
        public bool IsSelected
        {
            get { return isSelected; }
            // Notifies only on an actual change, unlike IsISBN13Exists, which notifies on every
            // assignment.
            set
            {
                if ( value != isSelected )
                {
                    isSelected = value;
                    RaisePropertyChanged( "IsSelected" );

                }
            }
        }

        [NotMapped]
        public byte[] Thumb
        {
            // Reading never creates BookFull and gives null without one.
            get
            {
                if ( BookFull == null )
                {
                    return null;
                }

                return BookFull.Thumb;
            }
            // Creates BookFull before the equality test, so even assigning null to a book without
            // one leaves an empty BookFull attached. Arrays compare by reference here, so a new
            // array with identical bytes still counts as a change.
            set
            {
                if ( BookFull == null )
                {
                    BookFull = new BookFull();
                }

                if ( BookFull.Thumb == value )
                {
                    return;
                }

                BookFull.Thumb = value;
                RaisePropertyChanged( "Thumb" );
            }
        }

        [NotMapped]
        public bool IsISBN13Exists
        {
            get { return isISBN13Exists; }
            set
            {
                isISBN13Exists = value;
                RaisePropertyChanged( "IsISBN13Exists" );
            }
        }

        /// <summary>
        /// Returns BookId; RefreshBookView raises this name so anything bound to it is
        /// re-evaluated.
        /// </summary>
        [NotMapped]
        public Guid DummyThumb
        {
            get { return BookId; }
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        [NotMapped]
        public object NullThumb
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns BookId, like DummyThumb.
        /// </summary>
        [NotMapped]
        public Guid DummyAuthors
        {
            get { return BookId; }
        }

        /// <summary>
        /// Joins each file's BookLocation with ", ", for example "A.pdf" and "B.epub" give "A.pdf,
        /// B.epub"; with no files, or a null collection, the result is an empty string.
        /// </summary>
        public string GetBookFilesLine()
        {
            var retorno = new StringBuilder();

            if ( BookFiles != null )
            {
                foreach ( var bookFile in BookFiles )
                {
                    if ( retorno.Length == 0 )
                    {
                        retorno.Append( bookFile.BookLocation );
                    }
                    else
                    {
                        retorno.Append( ", " + bookFile.BookLocation );
                    }
                }
            }
            return retorno.ToString();
        }

        /// <summary>
        /// Same joining as GetBookFilesLine but over Extension, so files with extensions "pdf" and
        /// "epub" give "pdf, epub".
        /// </summary>
        public string GetBookFilesExtensionLine()
        {
            var retorno = new StringBuilder();

            if ( BookFiles != null )
            {
                foreach ( var bookFile in BookFiles )
                {
                    if ( retorno.Length == 0 )
                    {
                        retorno.Append( bookFile.Extension );
                    }
                    else
                    {
                        retorno.Append( ", " + bookFile.Extension );
                    }
                }
            }
            return retorno.ToString();
        }

        /// <summary>
        /// Files whose Size is null are skipped rather than counted as zero; sizes 100, null and 50
        /// sum to 150, and an empty collection gives 0.
        /// </summary>
        public long FilesSize
        {
            get
            {
                long size = 0;

                if ( BookFiles.Any() )
                {
                    size = BookFiles.Where( book => {
                                                    return book.Size != null;
                                                } )
                        .Sum( book => {
                                        return book.Size.Value;
                                     } );
                }
                return size;
            }
        }

        [NotMapped]
        public string FrontCoverLocation
        {
            // Rebuilds the absolute path from the drive's Letter and the stored relative
            // FrontCover; with either missing it returns an empty string.
            get
            {
                if ( DriveFrontCover != null && !string.IsNullOrEmpty( FrontCover ) )
                {
                    return Path.Combine( DriveFrontCover.Letter, FrontCover );
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// File.Exists returns false for an empty path, so this is false whenever
        /// FrontCoverLocation is empty.
        /// </summary>
        [NotMapped]
        public bool FrontCoverLocationExist => File.Exists( FrontCoverLocation );

        /// <summary>
        /// Stores the path relative to the drive: every occurrence of drive.Letter is removed with
        /// an ordinal, case-sensitive match, then leading separators are trimmed. With Letter "E:\"
        /// and path "E:\Covers\a.jpg", FrontCover becomes "Covers\a.jpg", and FrontCoverLocation
        /// combines it back to "E:\Covers\a.jpg". A null drive or empty path changes nothing.
        /// </summary>
        public void SetFrontCoverLocation( Drive drive, string path )
        {
            if ( ( drive != null ) && ( !string.IsNullOrEmpty( path ) ) )
            {
                DriveFrontCover = drive;
                path = path.Replace( drive.Letter, string.Empty );
                FrontCover = path.TrimStart( Path.DirectorySeparatorChar );
                RaisePropertyChanged( "FrontCoverLocation" );
            }
        }

        [NotMapped]
        public string BackCoverLocation
        {
            // Counterpart of FrontCoverLocation for the back cover, built from DriveBackCover and
            // BackCover.
            get
            {
                if ( DriveBackCover != null && !string.IsNullOrEmpty( BackCover ) )
                {
                    return Path.Combine( DriveBackCover.Letter, BackCover );
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// False when BackCoverLocation is empty, because File.Exists rejects an empty path.
        /// </summary>
        [NotMapped]
        public bool BackCoverLocationExist => File.Exists( BackCoverLocation );

        /// <summary>
        /// Same relative-path handling as SetFrontCoverLocation, applied to DriveBackCover and
        /// BackCover.
        /// </summary>
        public void SetBackCoverLocation( Drive drive, string path )
        {
            if ( ( drive != null ) && ( !string.IsNullOrEmpty( path ) ) )
            {
                DriveBackCover = drive;
                path = path.Replace( drive.Letter, string.Empty );
                BackCover = path.TrimStart( Path.DirectorySeparatorChar );
                RaisePropertyChanged( "BackCoverLocation" );
            }
        }

        [NotMapped]
        public string SaveFileName
        {
            // Picks the first non-empty value of ISBN10, ISBN13 and Title, then removes every
            // character that Path.GetInvalidFileNameChars reports; for example, a book with no
            // ISBNs titled "C#: A/B" gives "C# AB" on Windows.
            get
            {
                string nameFile = string.Empty;

                if ( !string.IsNullOrEmpty( ISBN10 ) )
                {
                    nameFile = ISBN10;
                }
                else if ( string.IsNullOrEmpty( nameFile ) && !string.IsNullOrEmpty( ISBN13 ) )
                {
                    nameFile = ISBN13;
                }
                if ( string.IsNullOrEmpty( nameFile ) )
                {
                    nameFile = Title;
                }

                char[] invalids = Path.GetInvalidFileNameChars();
                foreach ( char invalid in invalids )
                {
                    nameFile = nameFile.Replace( invalid.ToString(), string.Empty );
                }

                return nameFile;
            }
        }

        [NotMapped]
        public string FrontCoverHtml
        {
            get
            {
                if ( !string.IsNullOrEmpty( FrontCoverLocation ) )
                {
                    string frontCoverLocation = FrontCoverLocation.Replace( ":", "|" );
                    return string.Format( "file:///{0}", frontCoverLocation );
                }
                return "#";
            }
        }

        [NotMapped]
        public string BackCoverHtml
        {
            // Same URL building as FrontCoverHtml, from BackCoverLocation.
            get
            {
                if ( !string.IsNullOrEmpty( BackCoverLocation ) )
                {
                    string backCoderLocation = BackCoverLocation.Replace( ":", "|" );
                    return string.Format( "file:///{0}", backCoderLocation );
                }
                return "#";
            }
        }

        /// <summary>
        /// Returns null, not an empty string, when there are no authors.
        /// </summary>
        public string FirstAuthorToString()
        {
            return Authors.FirstOrDefault()?.FullName;
        }

        /// <summary>
        /// Uses the first min(count, Authors.Count) authors; a count of zero or less gives an empty
        /// string. Each Name is split on commas and the first two parts are joined with a space, so
        /// "Doe, John" becomes "Doe John" and "A, B, C" becomes "A B"; a name without a comma is
        /// only trimmed. Null entries are skipped and results are separated by ", ".
        /// </summary>
        public string AuthorsPureToString( int count )
        {
            if ( !Authors.Any() )
            {
                return string.Empty;
            }

            var retorno = new StringBuilder();

            int auxCount = count;

            if ( Authors.Count < auxCount )
            {
                auxCount = Authors.Count;
            }

            for ( var i = 0; i < auxCount; i++ )
            {
                if ( Authors.ToArray()[i] != null )
                {
                    string auxString = Authors.ToArray()[i].Name;
                    string[] splitAuthor = auxString.Split( new[] {
                                                                      ','
                                                                  } );

                    if ( retorno.Length != 0 )
                    {
                        retorno.Append( ", " );
                    }

                    retorno.Append( splitAuthor.Length > 1 ? $"{splitAuthor[0].Trim()} {splitAuthor[1].Trim()}" : auxString.Trim() );
                }
            }

            return retorno.ToString();
        }

        /// <summary>
        /// Joins each author's FullName with ", " in collection order; this is the value
        /// UpdateAuthors stores in AuthorsLine.
        /// </summary>
        public string GetAuthorsLine()
        {
            if ( !Authors.Any() )
            {
                return string.Empty;
            }

            var retorno = new StringBuilder();

            foreach ( var author in Authors.ToList() )
            {
                if ( retorno.Length != 0 )
                {
                    retorno.Append( ", " );
                }
                retorno.Append( author.FullName );
            }

            return retorno.ToString();
        }

        /// <summary>
        /// Separated by "; ", while GenresToString below uses ", " for the same names.
        /// </summary>
        [NotMapped]
        public string GenresLine => string.Join( "; ", Genres.Select( g => g.Name ) );

        [NotMapped]
        public string GenresPath => string.Join( "; ", Genres.Select( g => g.GenrePath ) );

        public string GenresToString()
        {
            var retorno = new StringBuilder();
            foreach ( Genre genre in Genres )
            {
                retorno.Append( retorno.Length == 0 ? genre.Name : $", {genre.Name}" );
            }

            return retorno.ToString();
        }

        /// <summary>
        /// Walks up through ParentGenre, prepending each name with Path.Combine until a null parent
        /// ends the recursion. For "Fantasy" whose parent is "Fiction": "" becomes "Fantasy", then
        /// "Fiction\Fantasy".
        /// </summary>
        private void GetFullGenre( Genre genre, ref string genrestring )
        {
            if ( genre == null )
            {
                return;
            }

            genrestring = Path.Combine( genre.Name, genrestring );
            GetFullGenre( genre.ParentGenre, ref genrestring );
        }

        /// <summary>
        /// Builds the path from the first genre only; any further genres are ignored, and with none
        /// the result is an empty string.
        /// </summary>
        public string GetFullGenrePath()
        {
            var retorno = string.Empty;

            if ( Genres.Any() )
            {
                GetFullGenre( Genres.FirstOrDefault(), ref retorno );
            }

            return retorno;
        }

        /// <summary>
        /// Joins tag names with ", "; TagsLine returns this, and Tags_CollectionChanged raises
        /// TagsLine so bindings re-read it.
        /// </summary>
        public string TagsToString()
        {
            var retorno = new StringBuilder();

            foreach ( Tag tag in Tags )
            {
                if ( retorno.Length == 0 )
                {
                    retorno.Append( tag.Name );
                }
                else
                {
                    retorno.Append( $", {tag.Name}" );
                }
            }
            return retorno.ToString();
        }

        [NotMapped]
        public string TagsLine => TagsToString();

        [NotMapped]
        public string TOC
        {
            // Reading never creates BookFull; without one the result is an empty string, not null.
            get {
                if ( BookFull == null )
                {
                    return string.Empty;
                }

                return BookFull.TOC;
            }
            // As with Thumb, BookFull is created before the equality test, so any assignment on a
            // book without one attaches a new BookFull. A notification is raised only when the
            // text changes.
            set
            {
                if ( BookFull == null )
                {
                    BookFull = new BookFull();
                }

                if ( BookFull.TOC == value )
                {
                    return;
                }

                BookFull.TOC = value;
                RaisePropertyChanged( "TOC" );
            }
        }

        [NotMapped]
        public string Description
        {
            // Empty string when BookFull is missing, matching TOC.
            get {
                if ( BookFull == null )
                {
                    return string.Empty;
                }

                return BookFull.Description;
            }
            // Creates BookFull on demand and raises Description only when the stored text changes.
            set
            {
                if ( BookFull == null )
                {
                    BookFull = new BookFull();
                }

                if ( BookFull.Description == value )
                {
                    return;
                }

                BookFull.Description = value;
                RaisePropertyChanged( "Description" );
            }
        }

        [NotMapped]
        public string DimensionString
        {
            // Each dimension is divided by 100 and rounded to one decimal, and a missing value
            // shows as 0; a Lenght of 2350 gives 23.5. The format receives width, height and
            // length in that order as arguments 0, 1 and 2.
            get
            {
                double l = 0;
                double w = 0;
                double h = 0;

                if ( Lenght.HasValue )
                {
                    l = Math.Round( Lenght.Value / 100, 1 );
                }
                if ( Width.HasValue )
                {
                    w = Math.Round( Width.Value / 100, 1 );
                }
                if ( Height.HasValue )
                {
                    h = Math.Round( Height.Value / 100, 1 );
                }
                return string.Format( Strings.FormatDimension, w, h, l );
            }
        }

        [NotMapped]
        public string WeightString
        {
            // Weight is parsed with the current culture; if it is empty or unparsable, TryParse
            // leaves w at 0. A Weight of "1234" gives 12.34, rounded to 12.3.
            get
            {
                double w = 0;
                if ( ( !string.IsNullOrEmpty( Weight ) ) && ( double.TryParse( Weight, out w ) ) )
                {
                    w = Math.Round( w / 100, 1 );
                }
                return string.Format( Strings.WeightFormat, w );
            }
        }

        [NotMapped]
        public string Name
        {
            get { return Title; }
            set {
                    Title = value;
                }
        }

        [NotMapped]
        public bool IsAnyBookFiles => BookFiles.Any();

        /// <summary>
        /// Re-announces the derived and stored display properties that have no notification of
        /// their own, so views re-read them after the book was changed elsewhere.
        /// </summary>
        public void RefreshBookView()
        {
            RaisePropertyChanged( "DummyThumb" );
            RaisePropertyChanged( "BookId" );
            RaisePropertyChanged( "AuthorsLine" );
            RaisePropertyChanged( "AuthorsSort" );
            RaisePropertyChanged( "SortedBookFiles" );
            RaisePropertyChanged( "DimensionString" );
            RaisePropertyChanged( "WeightString" );
            RaisePropertyChanged( "GenresLine" );
            RaisePropertyChanged( "GenresPath" );
            RaisePropertyChanged( "TagsLine" );
        }

        /// <summary>
        /// retorno is read from the context's change tracker as a whole, not for this book alone,
        /// and is captured before EntryHelper.CheckIfPropertiesChanged runs on a modified Book or
        /// BookFull entry. A detached book is always reported as changed.
        /// </summary>
        public bool HasChanges( DbContext context )
        {
            DbEntityEntry<Book> dbEntity = context.Entry( this );
            DbEntityEntry<BookFull> dbEntityBookFull = BookFull != null ? context.Entry( BookFull ) : null;

            var retorno = context.ChangeTracker.HasChanges();

            if ( dbEntity.State == EntityState.Modified )
            {
                EntryHelper.CheckIfPropertiesChanged( dbEntity );
            }
            if ( ( dbEntityBookFull != null ) && ( dbEntityBookFull.State == EntityState.Modified ) )
            {
                EntryHelper.CheckIfPropertiesChanged( dbEntityBookFull );
            }

            if ( dbEntity.State == EntityState.Detached )
            {
                retorno = true;
            }

            return retorno;
        }

        /// <summary>
        /// Delegates to the base ValidateProperty for a single member and returns its result.
        /// </summary>
        public bool Validate( object value, string memeberName )
        {
            return base.ValidateProperty( value, memeberName );
        }

        /// <summary>
        /// Gives "Book:" followed by the title, unlike the IFormattable overload, which quotes the
        /// title.
        /// </summary>
        public override string ToString()
        {
            return $"Book:{Title}";
        }

        /// <summary>
        /// Raises BookId only, a narrower refresh than RefreshBookView.
        /// </summary>
        public void Refresh()
        {
            RaisePropertyChanged( "BookId" );
        }
    }
}
