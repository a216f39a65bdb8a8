/*
 * Links one book to one device and records where the file sits on that device.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Kindlian.Domain
{
    public class DeviceBook
    {
        /// <summary>
        /// The composite key allows each book at most one row per device.
        /// </summary>
        [Key]
        [Column(Order = 0)]
        public System.Guid Device_Id { get; set; }

        [Key]
        [Column(Order = 1)]
        public System.Guid Book_Id { get; set; }

        /// <summary>
        /// This is the path on the device, separate from Book.FilePath.
        /// </summary>
        public string FilePath { get; set; }

        public Device Device { get; set; }

        public Book Book { get; set; }

        public string KindleHashValue { get; set; }
    }
}
