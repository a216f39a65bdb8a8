/*
 * Names a group of books that may be tied to one device; the books link through the
 * CollectionsBooks join table set up in the context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Kindlian.Domain
{
    [Table("Collections")]
    public class Collection
    {
        public Collection()
        {
            Id = System.Guid.NewGuid();
            Books = new ObservableCollection<Book>();
        }

        [Key]
        public System.Guid Id { get; set; }

        [Required(ErrorMessage = "{0} is mandatory")]
        public string Name { get; set; }

        public virtual ICollection<Book> Books { get; set; }
        /// <summary>
        /// This relationship is configured as optional, so a collection can exist with no device.
        /// </summary>
        public virtual Device Device { get; set; }
    }
}
