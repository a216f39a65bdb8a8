/*
 * Holds per-format statistics for a device and is stored through BinaryFormatter in
 * Device.FileDataTypeRow.
 */
using System;

namespace Kindlian.Domain
{
    /// <summary>
    /// BinaryFormatter requires this attribute; renaming or retyping properties affects reading
    /// blobs already stored.
    /// </summary>
    [Serializable()]
    public class FilesTypeData
    {
        public int PDFCount { get; set; }

        public UInt64 PDF { get; set; }

        public int MOBICount { get; set; }

        public UInt64 MOBI { get; set; }

        public int TXTCount { get; set; }

        public UInt64 TXT { get; set; }

        public int MUSICCount { get; set; }

        public UInt64 MUSIC { get; set; }

        /// <summary>
        /// Unlike the other categories, this one has a total but no count.
        /// </summary>
        public UInt64 Others { get; set; }
    }
}
