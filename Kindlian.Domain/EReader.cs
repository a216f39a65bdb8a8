/*
 * Describes a reader model, keyed by a unique serial prefix, with a required picture and the
 * devices of that model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SQLite.CodeFirst;

namespace Kindlian.Domain
{
    [Table("EReaders")]
    public class EReader
    {
        public EReader()
        {
            Id = System.Guid.NewGuid();
        }

        [Key]
        public System.Guid Id { get; set; }

        /// <summary>
        /// The SQLite.CodeFirst attribute makes SerialPrefix unique in the table.
        /// </summary>
        [Unique()]
        public string SerialPrefix { get; set; }

        public string Name { get; set; }

        public string Year { get; set; }

        /// <summary>
        /// The context makes this key required, so every EReader must reference an existing Image.
        /// </summary>
        public Guid ImageId { get; set; }

        public Image Image { get; set; }

        public int Number { get; set; }

        public bool IsKindle { get; set; }

        public bool IsCanSyncCollections { get; set; }

        public bool IsSyncCollections { get; set; }

        public string Notes { get; set; }

        public virtual ICollection<Device> Devices { get; set; }

        [NotMapped]
        public string DisplayName
        {
            get
            {
                // Name "Basic" and Year "2014" give "Basic - 2014"; a null Year leaves "Basic - ".
                return $"{Name} - {Year}";
            }
        }
    }
}
