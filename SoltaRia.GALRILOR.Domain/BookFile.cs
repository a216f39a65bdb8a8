/*
 * Describes one book file as a path stored relative to a drive, and derives everything else from
 * that pair. SetPath removes the drive's Letter from a full path and stores the rest. BookLocation
 * joins Letter and Path back together, and the file name, extension, existence check, timestamps,
 * HTML link and Name all read from BookLocation. The Drive navigation property must be loaded for
 * any of these to yield a path; without it they fall back to empty strings or placeholders.
 * Derived members are all marked NotMapped, so they get no columns.
 */
using SoltaRia.GALRILOR.Domain.Common;
using SoltaRia.GALRILOR.Resources;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Waf.Foundation;

namespace SoltaRia.GALRILOR.Domain
{
	/// <summary>
	/// Entity Framework maps this class to the BookFile table, and the owning drive and book are
	/// referenced by DriveId and BookId.
	/// </summary>
	[Table("BookFile")]
	public class BookFile : ValidatableModel, IFormattable, IItem
	{
		#region Fields

		private Guid fileId;
		private string path;
		private long? size;
		private Guid driveId;
		private Guid bookId;
		private string md5;

		#endregion

		#region Constructor

		/// <summary>
		/// Each new instance gets a fresh random key through the property setter, so it has an id
		/// before it is first saved.
		/// </summary>
		public BookFile()
		{
			this.BookFileId = Guid.NewGuid();
		}

		#endregion

		#region Properties

		public Guid BookFileId
		{
			get { return this.fileId; }
			set { SetProperty(ref fileId, value, "BookFileId"); }
		}

		/// <summary>
		/// Holds the location relative to the drive root, without the drive letter or a leading
		/// separator. The private setter leaves SetPath as the only way to change it from outside.
		/// </summary>
		[Column(TypeName = "ntext")]
		public string Path
		{
			get { return this.path; }
			private set { SetProperty(ref path, value, "Path"); }
		}

        /// <summary>
        /// Drive must be assigned first, since its Letter is read. Every occurrence of Letter is
        /// removed, then leading separators are trimmed: with Letter "D:\", "D:\Books\a.pdf"
        /// becomes "Books\a.pdf", and BookLocation later rebuilds "D:\Books\a.pdf". A null or empty
        /// argument leaves Path unchanged.
        /// </summary>
        public void SetPath(string newpath)
        {
            if (string.IsNullOrEmpty(newpath))
                return;

            newpath = newpath.Replace(this.Drive.Letter, string.Empty);
            this.Path = newpath.TrimStart(new char[]{System.IO.Path.DirectorySeparatorChar});
            // BookLocation is computed, so its change has to be announced by hand for bindings to
            // re-read it.
            RaisePropertyChanged("BookLocation");
        }

		public long? Size
		{
			get { return this.size; }
			set { SetProperty(ref size, value, "Size"); }
		}

		[Display(Name = "MD5")]
		[StringLength(32, ErrorMessageResourceName = "FieldMaxLenght", ErrorMessageResourceType = typeof(Strings))]
		public string MD5
		{
			get { return this.md5; }
			set { SetProperty(ref md5, value, "MD5"); }
		}

		public Guid DriveId
		{
			get { return this.driveId; }
			set { SetProperty(ref driveId, value, "DriveId"); }
		}

		public Guid BookId
		{
			get { return this.bookId; }
			set { SetProperty(ref bookId, value, "BookId"); }
		}

		#endregion

		#region Virtual (Navigation Properties)

		public virtual Drive Drive { get; set; }

        public virtual Book Book { get; set; }

		#endregion

		#region Calculated Properties

		/// <summary>
		/// Re-exposes the base validation flag under NotMapped so Entity Framework does not treat
		/// it as a column.
		/// </summary>
		[NotMapped]
		public bool HasErrors
		{
			get { return base.HasErrors; }
		}

		#endregion

		#region String Methods

		/// <summary>
		/// Ignores format and provider and returns the relative Path.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return this.Path;
		}

		/// <summary>
		/// Returns just the file name, which is empty when the drive or path is missing.
		/// </summary>
		public override string ToString()
		{
			return this.FileName;
		}

		#endregion

		#region Other

		public void Refresh()
		{
		}

		/// <summary>
		/// Empty unless Drive, Path and Drive.Letter are all present; the setter discards any
		/// value.
		/// </summary>
		[NotMapped]
		public string BookLocation
		{
			get
			{
				if (this.Drive != null && !string.IsNullOrEmpty(this.Path) && !string.IsNullOrEmpty(this.Drive.Letter))
					return System.IO.Path.Combine(this.Drive.Letter, this.Path);
				else
					return string.Empty;
			}

            set{}
		}

		/// <summary>
		/// Both timestamp properties return "-" when no file exists at BookLocation. Otherwise each
		/// read queries the file system and formats the local time as a short date and time.
		/// </summary>
		[NotMapped]
		public string BookLocationLastAccess
		{
			get
			{
				if (BookLocationExist == false)
					return "-";

				var dt = File.GetLastAccessTime(this.BookLocation);
				return string.Format("{0} {1}", dt.ToShortDateString(), dt.ToShortTimeString());

			}
		}

		[NotMapped]
		public string BookLocationLastWrite
		{
			get
			{
				if (BookLocationExist == false)
					return "-";

				var dt = File.GetLastWriteTime(this.BookLocation);
				return string.Format("{0} {1}", dt.ToShortDateString(), dt.ToShortTimeString());
			}
		}

        /// <summary>
        /// Возвращает имя диска
        /// </summary>
		[NotMapped]
		public string DriveName
		{
			get
			{
                if (this.Drive == null)
                    return string.Empty;

                return this.Drive.DriveName;
			}
		}

		[NotMapped]
		public string DriveImage
		{
			get
			{
                if (this.Drive != null)
                    return this.Drive.Type;
                else
                    return string.Empty;
			}
		}

		/// <summary>
		/// GetExtension keeps the leading dot, so "a.pdf" yields ".pdf" and ExtensionUpper yields
		/// ".PDF"; an empty BookLocation gives an empty string.
		/// </summary>
		[NotMapped]
		public string Extension
		{
			get
			{
				return System.IO.Path.GetExtension(this.BookLocation);
			}
		}

		[NotMapped]
		public string ExtensionUpper
		{
			get
			{
				return this.Extension.ToUpper();
			}
		}

		[NotMapped]
		public string ExtensionLower
		{
			get
			{
				return this.Extension.ToLower();
			}
		}

		[NotMapped]
		public string FileName
		{
			get
			{
				return System.IO.Path.GetFileName(this.BookLocation);
			}
		}

		[NotMapped]
		public string FileNameWithoutExtension
		{
			get
			{
				return System.IO.Path.GetFileNameWithoutExtension(this.BookLocation);
			}
		}

		[NotMapped]
		public bool BookLocationExist
		{
			get
			{
				return System.IO.File.Exists(this.BookLocation);
			}
		}

		[NotMapped]
		public string BookLocationHtml
		{
			get
			{
				if (!string.IsNullOrEmpty(this.BookLocation))
				{
					var path = this.BookLocation.Replace(":", "|");
					return string.Format("file:///{0}", path);
				}
				else
					return "#";
			}
		}

		/// <summary>
		/// A missing Size is formatted as 0.
		/// </summary>
		[NotMapped]
		public string FormatSize
		{
			get
			{
				// Size in kb, mb
				return string.Format(new FileSizeFormatProvider(), "{0:fs}", this.Size.HasValue ? this.Size : 0);

			}
		}

		#endregion

        #region IItem Members

        /// <summary>
        /// Satisfies IItem with the full location; assigned values are dropped.
        /// </summary>
        [NotMapped]
        public string Name
        {
            get { return this.BookLocation; }
            set { }
        }

        #endregion
    }
}
