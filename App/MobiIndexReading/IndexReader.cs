/*
 * Reads an index block held in a byte array. ParseHeader checks the header and trailer markers and
 * loads the counts and the position of a table of 16-bit entry offsets. Each entry begins with a
 * one- or two-byte length prefix. FindEntry binary-searches the entries by key, and the Read
 * methods copy or decode one entry. Every read moves the one shared stream position, and lookups
 * depend on ParseHeader having filled OffsetTableStart and IndexEntryCount.
 */
using System; 
using System.Text; 

using KUf7jXtAjPMcMWbEtB; 
using Resources; 
using com.mobipocket.common.library.reader.book; 
using com.mobipocket.common.log; 
using com.mobipocket.common.parser; 

namespace MobiIndexReading
{
    internal class IndexReader : ByteDataInputStream
    {
        /// <summary>
        /// ParseHeader expects HeaderMagic at offset 0 and TrailerMagic at OffsetTableStart.
        /// </summary>
        static IndexReader()
        {
            HeaderMagic = 1229866072;
            TrailerMagic = 1229215828;
            RecordMagic = 1279870804;
            IndexMagic = 1330791508;
        } 

        internal IndexReader(sbyte[] data)
            : base(data, true)
        {
        }


        private int CompareKey(char[] key, int offset, int length, EncodingInfo encoding)
        {
            // The entry bytes are decoded with the encoding, which then compares them with key.
            // FindEntry treats a positive result as meaning the key comes after the entry.
            char[] entryKey = DecodeChars(offset, length, encoding);
            return encoding.yJZJtjL9qb(key, entryKey);
        }


        public int CompareKeyAt(char[] key, int index, EncodingInfo encoding)
        {
            IndexReader.EntryRange range = GetEntryRange(index, encoding.RecordCount);
            return CompareKey(key, range.Offset, range.Length, encoding);
        }


        private string DecodeString(sbyte[] bytes, EncodingInfo encoding)
        {
            return UnicodeUtils.stringFromEncoding(bytes, 0, bytes.Length, encoding.TrFl1tPJbs);
        }


        /// <summary>
        /// Returns the matching index; otherwise it returns the first entry after the key, 0 if the
        /// key comes before all entries, or IndexEntryCount if it comes after all of them. Returns
        /// -1 when there is no data or no entries, and it assumes the entries are in key order.
        /// </summary>
        internal int FindEntry(char[] key, EncodingInfo encoding)
        {
            if (getData() == null || IndexEntryCount <= 0)
                return -1;

            bool found = false;
            int low = 0;
            int high = IndexEntryCount - 1;
            int middle = low + high >> 1;
            // Example with 5 entries and a key between entries 2 and 3. Entry 2 compares positive,
            // so low becomes 2 and middle becomes 3. Entry 3 compares negative, so high becomes 3
            // and middle becomes 2, which equals low, and the search returns 3.
            while (!found)
            {
                int comparison = CompareKeyAt(key, middle, encoding);
                if (comparison != 0)
                {
                    // Bounds move to middle rather than past it, so the search ends once the new
                    // middle lands on low or high.
                    if (comparison >= 0)
                        low = middle;
                    else
                        high = middle;

                    middle = low + high >> 1;
                    if (middle == low || middle == high)
                    {
                        found = true;

                        // The bounds never step past the ends, so index 0 and the last index are
                        // rechecked, both when the entries are one or two: a key at or before
                        // entry 0 maps to 0, a key past the last entry maps to IndexEntryCount.
                        if (low == 0)
                        {
                            comparison = CompareKeyAt(key, low, encoding);
                            if (comparison <= 0)
                                return 0;
                        }
                        if (high == IndexEntryCount - 1)
                        {
                            comparison = CompareKeyAt(key, high, encoding);
                            if (comparison > 0)
                                return high + 1;
                        }

                        return high;
                    }
                }
                else
                {
                    found = true;
                }
            }

            return middle;
        }


        internal int GetEntryEnd(int index)
        {
            IndexReader.EntryRange range = GetEntryRange(index, RecordCount);
            return range.Offset + range.Length;
        }


        internal sbyte[] ReadEntryBytes(int index, EncodingInfo encoding)
        {
            IndexReader.EntryRange range = GetEntryRange(index, encoding.RecordCount);

            int offset = range.Offset;
            int length = range.Length;
            sbyte[] bytes = new sbyte[length];
            System.Buffer.BlockCopy(getData(), offset, bytes, 0, length);

            return bytes;
        }


        internal string ReadEntryString(int index, EncodingInfo encoding)
        {
            IndexReader.EntryRange range = GetEntryRange(index, encoding.RecordCount);
            return ReadString(range.Offset, range.Length, encoding);
        }


        private int GetEntryOffset(int index)
        {
            // The 4 skips the trailer marker, and each slot is 2 bytes, so index 3 with
            // OffsetTableStart 100 reads at 110. The & 65535 keeps offsets unsigned.
            int position = 4 + OffsetTableStart + (index << 1);
            setPosition(position);
            return readShort() & 65535;
        }


        private char[] DecodeChars(int offset, int length, EncodingInfo encoding)
        {
            return encoding.FgilCga9EI(getData(), offset, length);
        }


        internal int GetEntryCount()
        {
            return IndexEntryCount;
        }


        private IndexReader.EntryRange GetEntryRange(int index, int indexType)
        {
            int length;

            int offset = GetEntryOffset(index);

            setPosition(offset);
            // A type value of 3 means a two-byte length prefix and any other value a one-byte
            // prefix. offset then steps past the prefix, so an entry at 200 with length byte 12
            // gives (201, 12).
            if (indexType != 3)
            {
                length = readByte() & 255;
                offset++;
            }
            else
            {
                length = readShort() & 65535;
                offset += 2;
            }

            if (offset + length > getData().Length)
                throw new System.IO.EndOfStreamException();

            return new IndexReader.EntryRange(offset, length);
        }


        private string ReadString(int offset, int length, EncodingInfo encoding)
        {
            sbyte[] sourceArray;

            // If o4AlAHJb7p is positive, the bytes first go through iPkJE0nj5Q. If TmKlSeBIAe is
            // set, the encoding builds the string itself. Otherwise the raw bytes are copied and
            // decoded with TrFl1tPJbs.
            if (encoding.o4AlAHJb7p > 0)
            {
                sbyte[] decoded = encoding.iPkJE0nj5Q(getData(), offset, length);
                return DecodeString(decoded, encoding);
            }
            else if (encoding.TmKlSeBIAe)
            {
                return encoding.STVJLWOZpf(getData(), offset, length);
            }
            else
            {
                sourceArray = new sbyte[length];
                System.Buffer.BlockCopy(getData(), offset, sourceArray, 0, length);
                return DecodeString(sourceArray, encoding);
            }
        }
        

        protected internal virtual bool ParseHeader()
        {
            // Eight bytes are needed for the marker and HeaderLength read below.
            if (getData() == null || getData().Length < 8)
                return false;

            setPosition(0);

            try
            {
                if (readInt() != HeaderMagic)
                    return false;
                HeaderLength = readInt();
            }
            catch (System.IO.EndOfStreamException endOfStreamException) 
            {
                // A short read is only logged; the bounds and trailer checks below still decide
                // the result.
                Log.log(8, ResourceStrings.GetString(35134), endOfStreamException);
            }
            
            Log.log(4, HeaderLength < 56, ResourceStrings.GetString(35158));


            try
            {
                // Relies on the position sitting at byte 8, just after the marker and
                // HeaderLength.
                ReadHeaderFields();
            }
            catch (System.IO.EndOfStreamException endOfStreamException) 
            {
                Log.log(4, ResourceStrings.GetString(35178), endOfStreamException);
            }

            // The sum is done in long to avoid overflow. The table needs 4 bytes of marker plus 2
            // per entry, so OffsetTableStart 1000 with 50 entries needs 1104 bytes.
            if (OffsetTableStart < 0 || IndexEntryCount < 0 ||
                (long)OffsetTableStart + 4L + 2L * IndexEntryCount > getData().Length)
                return false;
            
            setPosition(OffsetTableStart);
            try
            {
                if (readInt() == TrailerMagic)
                    return true;
                return false;
            }
            catch (System.IO.EndOfStreamException)
            {
                return false;
            }
        }


        protected internal void ReadHeaderFields()
        {
            RecordCount = readInt();
            SecondaryCount = readInt();
            TertiaryValue = readInt();
            OffsetTableStart = readInt();
            IndexEntryCount = readInt();

            
            object[] parms = 
            { 
                ResourceStrings.GetString(35208), RecordCount,         
                ResourceStrings.GetString(35222), SecondaryCount,        
                ResourceStrings.GetString(35250), TertiaryValue,    
                ResourceStrings.GetString(35274), OffsetTableStart, 
                ResourceStrings.GetString(35298), IndexEntryCount 
            };

            Log.log(2, String.Concat(parms)); 
        }


        private class EntryRange
        {
            public int Offset;
            public int Length;

            public EntryRange(int offset, int length)
            {
                Offset = offset;
                Length = length;
            }
        }


        protected internal static int HeaderMagic;
        protected internal static int TrailerMagic;
        protected internal static int RecordMagic;
        protected internal static int IndexMagic;
        internal int HeaderLength;
        internal int RecordCount;
        protected internal int SecondaryCount;
        protected internal int TertiaryValue;
        /// <summary>
        /// Position of the trailer marker; entry offsets follow 4 bytes later.
        /// </summary>
        protected internal int OffsetTableStart;
        protected internal int IndexEntryCount;
    }
}
