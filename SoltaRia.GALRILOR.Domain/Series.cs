/*
 * Series entity with validation and property change notification. A new series gets a fresh Guid,
 * a localized default name, and a book collection whose changes announce BooksCount. The protected
 * constructor sets none of these.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Waf.Foundation;
using SoltaRia.GALRILOR.Domain.Data;
using SoltaRia.GALRILOR.Resources;

namespace SoltaRia.GALRILOR.Domain
{
	[Table("Series")]
	public class Series: ValidatableModel, IFormattable, IItem
	{
		private string name;
		private Guid seriesId;
		private byte[] image;
		private string about;

		public Series()
		{
			this.SeriesId = Guid.NewGuid();
			this.Name = Strings.NewSeries;
			this.Books = new ContinuousCollection<Book>();
			// The handler is attached to this collection only; assigning another collection to
			// Books leaves BooksCount without notices.
			this.Books.CollectionChanged += this.Books_CollectionChanged;
		}

		protected Series(bool indesign)
		{
		}

		private void Books_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// BooksCount has no setter of its own, so the collection's events are what tell
			// listeners it changed.
			base.RaisePropertyChanged("BooksCount");
		}

		public Guid SeriesId
		{
			get
			{
				return this.seriesId;
			}
			set
			{
				base.SetProperty<Guid>(ref this.seriesId, value, "SeriesId");
			}
		}

		/// <summary>
		/// A name is required and is limited to 255 characters, with messages from the Strings
		/// resources.
		/// </summary>
		[Display(Name = "Name")]
		[Required(ErrorMessageResourceName = "SeriesMandatory", ErrorMessageResourceType = typeof(Strings))]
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

		public void Refresh()
		{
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
				// Returns null instead of throwing when Books was never set, as with the protected
				// constructor.
				return this.Books?.Count;
			}
		}

		/// <summary>
		/// Ignores the format string and fills the localized NameToString pattern with Name, using
		/// the supplied provider.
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
			return string.Format("Series:{0}", this.Name);
		}
	}
}
