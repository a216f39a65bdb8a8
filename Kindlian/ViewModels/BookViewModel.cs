/*
 * Wraps a domain Book for data binding through Caliburn.Micro's Screen. Each setter writes
 * straight through to the wrapped Book and raises change notifications, both for itself and for
 * any combined display string built from it. The read-only properties pass Book values through
 * unchanged, and TypeBrush maps the Type string to a brush found in the application's resources.
 * IsSelected is the only state kept in the view model itself. Every Book-backed getter reads
 * through Book, so a null Book makes them throw.
 */
using Kindlian.Domain;
using System;
using System.Windows;
using System.Windows.Media;

namespace Kindlian.ViewModels
{
    public class BookViewModel : Caliburn.Micro.Screen
    {
        #region Properties

        /// <summary>
        /// Assigning a new Book raises no notification, so bound views keep their old values until
        /// each property is notified again.
        /// </summary>
        public Domain.Book Book { get; set; }

        #endregion Properties

        #region Book

        public string CoverPath
        {
            get { return Book.CoverPath; }
            set
            {
                Book.CoverPath = value;
                NotifyOfPropertyChange(() => CoverPath);
            }
        }

        public string Author
        {
            get { return Book.Author; }
            set
            {
                Book.Author = value;
                NotifyOfPropertyChange(() => Author);
                // AuthorTitle has no setter, so both the Author and Title setters must raise its
                // change too, or a bound view would keep the old combined text.
                NotifyOfPropertyChange(() => AuthorTitle);
            }
        }

        public string Title
        {
            get { return Book.Title; }
            set
            {
                Book.Title = value;
                NotifyOfPropertyChange(() => Title);
                NotifyOfPropertyChange(() => AuthorTitle);
            }
        }

        public string AuthorTitle
        {
            get
            {
                // With Author "A" and Title "T" this gives "A - T". A null or empty Author gives
                // the Title alone, which may itself be null.
                return string.IsNullOrEmpty(Author) ? Title : $"{Author} - {Title}";
            }
        }

        public string Description
        {
            get { return Book.Description; }
            set
            {
                Book.Description = value;
                NotifyOfPropertyChange(() => Description);
            }
        }

        public string Series
        {
            get { return Book.Series; }
            set
            {
                Book.Series = value;
                NotifyOfPropertyChange(() => Series);
                NotifyOfPropertyChange(() => SeriesSeriesNumber);
            }
        }


        public string SeriesSeriesNumber
        {
            get
            {
                // Zero stands for no number. Series "S" with SeriesNumber 0 gives "S", and with 3
                // gives "S 3". Any other value, negative ones included, is appended as it is.
                return SeriesNumber == 0 ? Series : $"{Series} {SeriesNumber}";
            }
        }

        public int SeriesNumber
        {
            get { return Book.SeriesNumber; }
            set
            {
                Book.SeriesNumber = value;
                NotifyOfPropertyChange(() => SeriesNumber);
                NotifyOfPropertyChange(() => SeriesSeriesNumber);
            }
        }

        public int Rating
        {
            get { return Book.Rating; }
            set
            {
                Book.Rating = value;
                NotifyOfPropertyChange(() => Rating);
            }
        }

        /// <summary>
        /// IsDRM, Type, DateAdd and Size have no setters and raise no notifications, so a view sees
        /// whatever the Book holds when it reads them.
        /// </summary>
        public bool IsDRM
        {
            get { return Book.IsDRM; }
        }

        public string Type
        {
            get { return Book.Type; }
        }

        public DateTime DateAdd
        {
            get { return Book.DateAdd; }
        }

        /// <summary>
        /// Typed as object, this passes Book.Size through without converting it, leaving formatting
        /// to the binding.
        /// </summary>
        public object Size
        {
             get { return Book.Size; }
        }

        public SolidColorBrush TypeBrush
        {
            get
            {
                // Type is the upper-case extension, so the lower-case "epub" and "fb2" never match;
                // any type not listed, and a null Type, falls to the default brush.
                switch (Type)
                {
                    case "epub":
                        // TryFindResource returns null for a missing key, and the as cast gives
                        // null for a resource that is not a SolidColorBrush, so this getter can
                        // return null. EPUB and FB2 share the same colour key.
                        return Application.Current.TryFindResource("ResourceColorEPUB") as SolidColorBrush;
                    case "fb2":
                        return Application.Current.TryFindResource("ResourceColorEPUB") as SolidColorBrush;
                    case "EPUB":
                        return Application.Current.TryFindResource("ResourceColorEPUB") as SolidColorBrush;
                    case "PDF":
                        return Application.Current.TryFindResource("ResourceColorPDF") as SolidColorBrush;
                    case "FB2":
                        return Application.Current.TryFindResource("ResourceColorEPUB") as SolidColorBrush;
                    case "TXT":
                        return Application.Current.TryFindResource("ResourceColorTXT") as SolidColorBrush;
                    case "MOBI":
                        return Application.Current.TryFindResource("ResourceColorMOBI") as SolidColorBrush;
                     case "DJVU":
                        return Application.Current.TryFindResource("ResourceColorDJVU") as SolidColorBrush;
                    case "CHM":
                        return Application.Current.TryFindResource("ResourceColorCHM") as SolidColorBrush;
                    case "DOCX":
                        return Application.Current.TryFindResource("ResourceColorDOCX") as SolidColorBrush;
                    case "EOBR":
                        return Application.Current.TryFindResource("ResourceColorEOBR") as SolidColorBrush;
                    default:
                        return Application.Current.TryFindResource("ResourceColorOther") as SolidColorBrush;
                }
            }
        }

        /// <summary>
        /// Selection is kept only in this view model, not in Book, so a new view model built for
        /// the same book starts unselected.
        /// </summary>
        private bool isSelected;
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        #endregion Book

        /// <summary>
        /// The book is stored as given without a null check; later reads and writes all go through
        /// this instance.
        /// </summary>
        public BookViewModel(Book book)
        {
            Book = book;
        }
    }
}
