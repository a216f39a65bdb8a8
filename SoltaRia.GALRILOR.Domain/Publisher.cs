/*
 * Publisher entity with validation and property change notification. The public constructor gives
 * each new publisher a fresh Guid, a localized default name, and a book collection whose changes
 * announce BooksCount. The protected constructor leaves all of these unset.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Domain
{
	[Table("Publisher")]
	public class Publisher: ValidatableModel, IFormattable, IItem
	{
		private string name;

		private Guid publisherId;

		private byte[] image;

		private string about;

		public Publisher()
		{
			this.PublisherId = Guid.NewGuid();
			this.Name = Strings.NewPublisher;
			this.Books = new Data.ContinuousCollection<Book>();
			// Only this collection is subscribed; a collection assigned to Books later does not
			// get the handler.
			this.Books.CollectionChanged += this.Books_CollectionChanged;
		}

		protected Publisher(bool indesign)
		{
		}

		private void Books_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// BooksCount is computed from Books, so its change has to be raised from the
			// collection's events.
			base.RaisePropertyChanged("BooksCount");
		}

		public Guid PublisherId
		{
			get
			{
				return this.publisherId;
			}
			set
			{
				base.SetProperty<Guid>(ref this.publisherId, value, "PublisherId");
			}
		}

		/// <summary>
		/// Validation requires a name of at most 255 characters and takes its error texts from the
		/// Strings resources.
		/// </summary>
		[Display(Name = "Name")]
		[Required(ErrorMessageResourceName = "PublisherMandatory", ErrorMessageResourceType = typeof(Strings))]
		[StringLength(255, ErrorMessageResourceName = "FieldMaxLenght", ErrorMessageResourceType = typeof(Strings))]
		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				base.SetProperty<string>(ref this.name, value, "Name");
			}
		}

		[MaxLength]
		[Column(TypeName="image")]
		public byte[] Image
		{
			get
			{
				return this.image;
			}
			set
			{
				base.SetProperty<byte[]>(ref this.image, value, "Image");
			}
		}

		[MaxLength]
		[Display(Name="About")]
		[Column(TypeName="ntext")]
		public string About
		{
			get
			{
				return this.about;
			}
			set
			{
				base.SetProperty<string>(ref this.about, value, "About");
			}
		}

		public virtual ObservableCollection<Book> Books { get; set; }

		[NotMapped]
		public bool HasErrors
		{
			get
			{
				return base.HasErrors;
			}
		}

		[NotMapped]
		public int? BooksCount
		{
			get
			{
				// Null when Books is null, as it is after the protected constructor.
				return this.Books?.Count;
			}
		}

		public void Refresh()
		{
			base.RaisePropertyChanged("Name");
		}

		/// <summary>
		/// The format argument is ignored; Name goes into the localized NameToString pattern using
		/// the given provider.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return string.Format(formatProvider, Strings.NameToString, new object[]
			{
				this.Name
			});
		}

		public override string ToString()
		{
			return string.Format("Publisher:{0}", this.Name);
		}
	}
}
