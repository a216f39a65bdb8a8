/*
 * Tag entity with validation and property change notification. Each new tag gets a fresh Guid, a
 * localized default name, and a book collection whose changes announce BooksCount. The protected
 * constructor leaves Books null.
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
	[Table("Tag")]
	public class Tag: ValidatableModel, IFormattable, IItem
	{
		private string name;
		private Guid tagId;
		private byte[] image;
		private string about;

		public Tag()
		{
			this.TagId = Guid.NewGuid();
			this.Name = Strings.NewTag;
			this.Books = new ContinuousCollection<Book>();
			// Only the collection created here carries the handler; replacing Books through its
			// setter does not move it.
			this.Books.CollectionChanged += Books_CollectionChanged;
		}

		protected Tag(bool indesign)
		{
		}

		void Books_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Raised on every add, remove or reset in Books, because BooksCount is derived from
			// that collection.
			base.RaisePropertyChanged("BooksCount");
		}

		public Guid TagId
		{
			get
			{
				return this.tagId;
			}
			set
			{
				base.SetProperty<Guid>(ref this.tagId, value, "TagId");
			}
		}

		/// <summary>
		/// Validation rejects an empty name or one longer than 255 characters, with error texts
		/// from the Strings resources.
		/// </summary>
		[Display(Name = "Name")]
		[Required(ErrorMessageResourceName = "TagMandatory", ErrorMessageResourceType = typeof(Strings))]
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
				// Null when Books is null; otherwise the current number of linked books.
				return this.Books?.Count;
			}
		}

		/// <summary>
		/// The format argument is not used; Name is placed into the localized NameToString pattern
		/// with the given provider.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return string.Format(formatProvider, Strings.NameToString, new object[]
			{
				this.Name
			});
		}

		/// <summary>
		/// Re-announces BooksCount and TagId so listeners read them again; Name is not included.
		/// </summary>
		public void Refresh()
		{
			base.RaisePropertyChanged("BooksCount");
			base.RaisePropertyChanged("TagId");
		}

		public override string ToString()
		{
			return string.Format("Tag:{0}", this.Name);
		}
	}
}
