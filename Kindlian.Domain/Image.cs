/*
 * Stores a picture as raw bytes that several reader models can share.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Kindlian.Domain
{
    [Table("Images")]
    public class Image
    {
        public Image()
        {
            // The key is generated here, before the image is saved.
            ImageId = Guid.NewGuid();
        }

        [Key]
        public Guid ImageId { get; set; }

        public byte[] ImageByte { get; set; }

        public virtual ICollection<EReader> EReaders { get; set; }
    }
}
