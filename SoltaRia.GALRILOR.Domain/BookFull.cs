/*
 * Keeps the bulky per-book data, a thumbnail image plus long table-of-contents and description
 * text, as an entity mapped to the table named Book and tied to its Book through BookId and the
 * Book navigation property. Every setter goes through SetProperty so bindings are notified, and
 * HasErrors is excluded from mapping.
 */
using SoltaRia.GALRILOR.Resources;
using System;
using System.Waf.Foundation;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SoltaRia.GALRILOR.Domain
{
    [Table("Book")]
    public class BookFull : ValidatableModel, IFormattable
    {
        #region Fields

        private Guid bookId;
        private byte[] thumb;
        private string toc;
        private string description;

        private Book book;

        #endregion

        #region Properties

        public Guid BookId
        {
            get { return bookId; }
            set { SetProperty(ref bookId, value, "BookId"); }
        }

        /// <summary>
        /// MaxLength with no value means the largest length the store allows, so no size limit is
        /// validated.
        /// </summary>
        [Column(TypeName = "image")]
        [MaxLength]
        public byte[] Thumb
        {
            get { return thumb; }
            set { SetProperty(ref thumb, value, "Thumb"); }
        }

        [MaxLength]
        [Column(TypeName = "ntext")]
        public string TOC
        {
            get { return toc; }
            set { SetProperty(ref toc, value, "TOC"); }
        }

        [MaxLength]
        [Column(TypeName = "ntext")]
        public string Description
        {
            get { return description; }
            set { SetProperty(ref description, value, "Description"); }
        }

        public virtual Book Book
        {
            get { return book; }
            set { SetProperty(ref book, value, "Book"); }
        }

        #endregion

        #region Calculated Properties

        [NotMapped]
        public bool HasErrors
        {
            get { return base.HasErrors; }
        }

        #endregion

        #region String Methods

        /// <summary>
        /// Ignores format and provider and returns the BookId Guid in its default text form.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            return this.BookId.ToString();
        }
        #endregion
    }
}
