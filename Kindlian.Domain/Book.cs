/*
 * Defines the stored record for one library book: metadata, a size kept as text, and links to
 * collections and devices. Devices are reached through DeviceBook link rows rather than a direct
 * many-to-many, and Type derives a format label from the file extension.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.IO;
using System.Linq;

namespace Kindlian.Domain
{
    [Table("Books")]
    public class Book
    {
        /// <summary>
        /// The key and add time are set when the object is built, so a new book has its Guid before
        /// it is saved; DateAdd uses local time.
        /// </summary>
        public Book()
        {
            Id = Guid.NewGuid();
            DateAdd = DateTime.Now;

            Collections = new ObservableCollection<Collection>();
            DeviceBooks = new ObservableCollection<DeviceBook>();
        }

        [Key]
        public System.Guid Id { get; set; }

        public string Title { get; set; }

        public string Author { get; set; }

        public string FilePath { get; set; }

        public string CoverPath { get; set; }

        public System.DateTime DateAdd { get; set; }

        public string Description { get; set; }

        public int Rating { get; set; }

        public bool IsDRM { get; set; }

        public string Series { get; set; }

        public int SeriesNumber { get; set; }

        public bool IsDownloaded { get; set; }

        public string SizeRaw { get; set; }

        /// <summary>
        /// SizeRaw must hold a decimal integer before this is read, because UInt64.Parse throws on
        /// null or non-numeric text; setting 12345 stores "12345".
        /// </summary>
        [NotMapped]
        public UInt64 Size
        {
            get
            {
                return UInt64.Parse(SizeRaw);

            }
            set
            {
                SizeRaw = value.ToString();
            }
        }

        public virtual ICollection<Collection> Collections { get; set; }

        public virtual ICollection<DeviceBook> DeviceBooks { get; set; }

        [NotMapped]
        public IEnumerable<Device> Devices
        {
            get
            {
                // Keeps only link rows whose Book is this instance, then projects them to their
                // devices.
                return DeviceBooks.Where(d => d.Book.Equals(this)).Select(b => b.Device);
            }
        }

        [NotMapped]
        public String Type
        {
            get
            {
                // "x.mobi" gives ".mobi", then "MOBI"; a path without an extension gives an empty
                // string, and a null FilePath gives null through the null-conditional.
                return Path.GetExtension(FilePath)?.ToUpper().TrimStart('.');
            }
        }
    }
}
