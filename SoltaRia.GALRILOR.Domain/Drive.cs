/*
 * Represents a storage drive with a serial, name, letter and type, plus navigation collections of
 * books and book files. Letter is the root that BookFile strips from its stored paths and later
 * joins back on. The constructor subscribes to the object's own change events, so a change of
 * Letter also refreshes the derived DriveLetter. DriveName combines name, letter and serial into
 * one display string.
 */
using SoltaRia.GALRILOR.Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Waf.Foundation;
using System.Collections.ObjectModel;
using SoltaRia.GALRILOR.Domain;
using System.ComponentModel;

namespace SoltaRia.GALRILOR.Domain
{
	[Table("Drive")]
	public class Drive : ValidatableModel, IFormattable, IItem
	{
		#region Fields

		private Guid driveId;
		private string serial;
		private string name;
		private string letter;
		private string type;

		#endregion

		#region Constructor

		/// <summary>
		/// Assigns a fresh random key, then subscribes the object to its own notifications.
		/// </summary>
		public Drive()
		{
			this.DriveId = Guid.NewGuid();
			this.PropertyChanged += Drive_PropertyChanged;
		}

        /// <summary>
        /// DriveLetter has no setter, so bindings see it change only because this handler re-raises
        /// it whenever Letter changes.
        /// </summary>
        private void Drive_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Letter")
                RaisePropertyChanged("DriveLetter");
        }
        #endregion

        #region Properties

        public Guid DriveId
		{
			get { return this.driveId; }
			set { SetProperty(ref driveId, value, "DriveId"); }
		}

		/// <summary>
		/// Serial, Name, Letter and Type are each limited to 100 characters by validation, with the
		/// message taken from the FieldMaxLenght resource.
		/// </summary>
		[Display(Name = "Serial")]
		[StringLength(100, ErrorMessageResourceName = "FieldMaxLenght", ErrorMessageResourceType = typeof(Strings))]
		public string Serial
		{
			get { return this.serial; }
			set { SetProperty(ref serial, value, "Serial"); }
		}

		[Display(Name = "Name")]
		[StringLength(100, ErrorMessageResourceName = "FieldMaxLenght", ErrorMessageResourceType = typeof(Strings))]
		public string Name
		{
			get { return this.name; }
			set { SetProperty(ref name, value, "Name"); }
		}

		[Display(Name = "Letter")]
		[StringLength(100, ErrorMessageResourceName = "FieldMaxLenght", ErrorMessageResourceType = typeof(Strings))]
		public string Letter
		{
			get { return this.letter; }
			set { SetProperty(ref letter, value, "Letter"); }
		}

		[Display(Name = "Type")]
		[StringLength(100, ErrorMessageResourceName = "FieldMaxLenght", ErrorMessageResourceType = typeof(Strings))]
		public string Type
		{
			get { return this.type; }
			set { SetProperty(ref type, value, "Type"); }
		}

		#endregion

		#region Messages Error

		[NotMapped]
		public bool HasErrors { get { return base.HasErrors; } }

		#endregion

		#region Virtual (Navigation Properties)

		public virtual ObservableCollection<Book> BooksBackCover { get; set; }

		public virtual ObservableCollection<Book> BooksFrontCover { get; set; }

		public virtual ObservableCollection<BookFile> BookFiles { get; set; }

		#endregion

		#region String Methods

		/// <summary>
		/// Formats Name through the NameToString resource pattern with the given provider; format
		/// is ignored.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return string.Format(formatProvider, Strings.NameToString, this.Name);
		}

		#endregion

		#region Other

		public void Refresh()
		{
		}

		/// <summary>
		/// Removes every directory separator, so "D:\" becomes "D:"; a null or empty Letter is
		/// returned unchanged.
		/// </summary>
		[NotMapped]
		public string DriveLetter
		{
			get
			{
				if (!string.IsNullOrEmpty(this.Letter))
					return this.Letter.Replace(Path.DirectorySeparatorChar.ToString(), string.Empty);
				else
					return this.Letter;
			}
		}

        /// <summary>
        /// Возвращает Имя диска
        /// </summary>
		[NotMapped]
		public string DriveName
		{
			get
			{
				// Letter must not be null here, since Trim is called on it, and Trim removes
				// separators only at the ends. With Name "Data", Letter "D:\" and Serial "1234"
				// the result is "Data (D:), Serial: 1234".
				return string.Format("{1} ({0}), Serial: {2}", 
                                        this.Letter.Trim(new char[]{System.IO.Path.DirectorySeparatorChar}),
                                        this.Name, 
                                        this.Serial);
			}
		}
		#endregion

        /// <summary>
        /// Not mapped and not initialised here, so it stays null until a caller assigns it.
        /// </summary>
        [NotMapped]
        public ObservableCollection<ILocationDirectory> ChildItems { get; set; }
    }


}
