/*
 * Reads and writes the title, persons, subjects, identifiers and creator of a MOBI e-book by
 * parsing its Palm database header and the EXTH records in its first record. MobiBook parses the
 * bytes once in its constructor and keeps the offsets that Write needs later. Each Read or Write
 * builds a fresh MobiBook from the file on disk. Write keeps every EXTH record of a type this
 * class does not handle and appends new records built from the metadata. It then rebuilds the
 * whole file, shifting the later records by the change in the first record's length.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace SoltaRia.GALRILOR.Applications.Services
{
    /// <summary>
    /// The metadata of a MOBI file (a Palm database of type BOOKMOBI): the full name in the MOBI
    /// header of its first record, and the EXTH header that follows that header. Writing makes the
    /// first record anew (MOBI header, EXTH, full name) and moves the records after it.
    /// </summary>
    public class MobiMetadataFormat : MetadataFormat
    {
        /// <summary>
        /// EXTH record types that this class reads or writes.
        /// </summary>
        private const int Author = 100;
        private const int Isbn = 104;
        private const int Subject = 105;
        private const int Contributor = 108;
        private const int Source = 112;
        private const int Asin = 113;
        private const int UpdatedTitle = 503;
        /// <summary>
        /// Bit in the MOBI header's EXTH flags word that says an EXTH header follows the MOBI
        /// header.
        /// </summary>
        private const int ExthFlag = 0x40;

        // Offsets in the first record: the MOBI header starts after the 16 bytes of PalmDOC's.
        private const int MobiHeader = 16;
        /// <summary>
        /// All offsets below count from the start of the first record, not from the start of the
        /// MOBI header.
        /// </summary>
        private const int HeaderLengthAt = 20;
        private const int EncodingAt = 28;
        private const int FullNameOffsetAt = 84;
        private const int FullNameLengthAt = 88;
        private const int ExthFlagsAt = 128;

        /// <summary>
        /// The EXTH types that Write removes and rebuilds from the metadata; records of any other
        /// type are copied through unchanged.
        /// </summary>
        private static readonly int[] written = { Author, Isbn, Subject, Contributor, Source, Asin, UpdatedTitle };

        /// <summary>
        /// Registering the code pages provider makes Encoding.GetEncoding(1252) available on .NET
        /// Core and later, where only a few encodings are built in. The static constructor runs it
        /// once, before any book is parsed.
        /// </summary>
        static MobiMetadataFormat()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public override string Name => "MOBI";

        public override FileMetadata Read(string path)
        {
            var book = new MobiBook(File.ReadAllBytes(path), this);
            // Only the first record of a type is used; this gives null when the type is absent, so
            // the title falls back to the header's full name.
            string Text(int type) => book.Exth.Where(r => r.Key == type).Select(r => book.Encoding.GetString(r.Value)).FirstOrDefault();
            var result = new FileMetadata { Title = Text(UpdatedTitle) ?? book.FullName, Creator = Text(Contributor) };
            // Every Author, Subject and identifier record is added, so a book with three author
            // records gives three persons.
            foreach (var record in book.Exth)
            {
                string text = book.Encoding.GetString(record.Value);
                switch (record.Key)
                {
                    case Author:
                        result.Persons.Add(new MetadataEntry { Name = text, Value = MetadataEntry.AuthorRole });
                        break;
                    case Subject:
                        result.Subjects.Add(new MetadataEntry { Name = text });
                        break;
                    case Isbn:
                    case Asin:
                    case Source:
                        result.Identifiers.Add(new MetadataEntry { Name = IdentifierScheme(record.Key), Value = text });
                        break;
                }
            }
            return result;
        }

        /// <summary>
        /// Every person is written as an author; an identifier goes to the EXTH record of its
        /// scheme, ISBN, ASIN or, for any other scheme, source.
        /// </summary>
        public override void Write(string path, FileMetadata metadata)
        {
            var book = new MobiBook(File.ReadAllBytes(path), this);
            // The updated-title record is only written back when the book already had one;
            // otherwise the title lives only in the full name.
            bool hasUpdatedTitle = book.Exth.Any(r => r.Key == UpdatedTitle);
            // Drops every record of a handled type, so a value whose text is now empty disappears
            // instead of keeping its old record.
            var exth = book.Exth.Where(r => !written.Contains(r.Key)).ToList();
            // Appends a record encoded in the book's own encoding; null or empty text adds
            // nothing.
            void Add(int type, string text)
            {
                if (!string.IsNullOrEmpty(text))
                {
                    exth.Add(new KeyValuePair<int, byte[]>(type, book.Encoding.GetBytes(text)));
                }
            }
            foreach (var person in metadata.Persons)
            {
                Add(Author, person.Name);
            }
            foreach (var subject in metadata.Subjects)
            {
                Add(Subject, subject.Name);
            }
            foreach (var identifier in metadata.Identifiers)
            {
                // Picks Isbn or Asin when the scheme matches case-insensitively, and Source
                // otherwise. For example "isbn" goes to the Isbn record and "DOI" to the Source
                // record, which reads back with the scheme "source".
                Add(new[] { Isbn, Asin }.FirstOrDefault(t => string.Equals(IdentifierScheme(t), identifier.Name, StringComparison.OrdinalIgnoreCase), Source), identifier.Value);
            }
            Add(Contributor, metadata.Creator);
            if (hasUpdatedTitle)
            {
                Add(UpdatedTitle, metadata.Title);
            }
            // A null title gives an empty full name.
            File.WriteAllBytes(path, book.Write(exth, metadata.Title ?? string.Empty));
        }

        /// <summary>
        /// Maps an identifier type to its scheme name; every type other than Isbn and Asin gives
        /// "source".
        /// </summary>
        private static string IdentifierScheme(int type)
        {
            return type == Isbn ? "ISBN" : type == Asin ? "ASIN" : "source";
        }

        /// <summary>
        /// The Palm database: its header and record list, and the parts of the first record.
        /// </summary>
        private class MobiBook
        {
            /// <summary>
            /// The whole file as read; Write copies from it and never changes it.
            /// </summary>
            private readonly byte[] data;
            private readonly int recordCount;
            /// <summary>
            /// Start offsets of the first and second record, taken from the record list. record1 is
            /// the file length when there is only one record, so the first record then ends at the
            /// end of the file.
            /// </summary>
            private readonly int record0;
            private readonly int record1;
            /// <summary>
            /// Start of the EXTH header, right after the MOBI header, and its padded end; the two
            /// are equal when the book has no EXTH header.
            /// </summary>
            private readonly int exthStart;
            private readonly int exthEnd;
            /// <summary>
            /// The full name offset as stored, relative to the start of the first record.
            /// </summary>
            private readonly int fullNameOffset;

            public MobiBook(byte[] data, MobiMetadataFormat format)
            {
                this.data = data;
                // The 8 bytes at offset 60 of the Palm header must read BOOKMOBI, or the file is
                // rejected.
                if (data.Length < 86 || Encoding.ASCII.GetString(data, 60, 8) != "BOOKMOBI")
                {
                    throw format.NotOfFormat();
                }
                // The record count is a big-endian 16-bit value. The record list begins at 78 with
                // 8 bytes per entry, the first 4 being the record's offset in the file.
                recordCount = BinaryPrimitives.ReadUInt16BigEndian(data.AsSpan(76));
                record0 = Int(78);
                record1 = recordCount > 1 ? Int(86) : data.Length;
                // The first record must reach past the EXTH flags word and carry the MOBI
                // identifier after the 16-byte PalmDOC header.
                if (record0 + ExthFlagsAt + 4 > record1 || Encoding.ASCII.GetString(data, record0 + MobiHeader, 4) != "MOBI")
                {
                    throw format.NotOfFormat();
                }
                // A header encoding of 65001 is read as UTF-8; any other value is read as
                // Windows-1252.
                Encoding = Int(record0 + EncodingAt) == 65001 ? Encoding.UTF8 : Encoding.GetEncoding(1252);
                fullNameOffset = Int(record0 + FullNameOffsetAt);
                FullName = Encoding.GetString(data, record0 + fullNameOffset, Int(record0 + FullNameLengthAt));

                // The header length field counts from the MOBI identifier, so EXTH starts at
                // record0 + 16 + length. For example, a first record at 1000 with a header length
                // of 232 puts EXTH at 1248.
                exthStart = exthEnd = record0 + MobiHeader + Int(record0 + HeaderLengthAt);
                // Both the flag bit and the EXTH identifier are required. Otherwise no records are
                // read, and Write inserts a new EXTH header at exthStart.
                if ((Int(record0 + ExthFlagsAt) & ExthFlag) != 0 && Encoding.ASCII.GetString(data, exthStart, 4) == "EXTH")
                {
                    // EXTH header layout: identifier, total length at +4, record count at +8, and
                    // the records from +12.
                    int count = Int(exthStart + 8);
                    int position = exthStart + 12;
                    for (int i = 0; i < count; i++)
                    {
                        // Each record holds its type, then a length that includes its own 8 header
                        // bytes, then its data; a length of 20 gives 12 data bytes.
                        int length = Int(position + 4);
                        Exth.Add(new KeyValuePair<int, byte[]>(Int(position), data.AsSpan(position + 8, length - 8).ToArray()));
                        position += length;
                    }
                    // The end comes from the stored total length rounded up to a multiple of 4,
                    // not from where the loop stopped, so any padding is skipped too.
                    exthEnd = exthStart + Padded(Int(exthStart + 4));
                }
            }

            public Encoding Encoding { get; }

            public string FullName { get; }

            /// <summary>
            /// The EXTH records in their order: type and data.
            /// </summary>
            public List<KeyValuePair<int, byte[]>> Exth { get; } = new List<KeyValuePair<int, byte[]>>();

            /// <summary>
            /// The file with the EXTH records and full name given: the first record's bytes
            /// between the EXTH header and the full name are kept, and the records after it move
            /// by the change of its length.
            /// </summary>
            public byte[] Write(List<KeyValuePair<int, byte[]>> exth, string fullName)
            {
                // The new first record is built in order: the PalmDOC and MOBI headers copied as
                // they are, the new EXTH, the old bytes up to the full name, then the new name.
                var record = new MemoryStream();
                record.Write(data, record0, exthStart - record0);
                // Example: two records with 4 and 10 bytes of data give 12 + 12 + 18 = 42 bytes,
                // which the padding below rounds to 44 with 2 zero bytes.
                int exthLength = 12 + exth.Sum(r => 8 + r.Value.Length);
                WriteInt(record, 0x45585448); // "EXTH"
                WriteInt(record, exthLength);
                WriteInt(record, exth.Count);
                foreach (var entry in exth)
                {
                    WriteInt(record, entry.Key);
                    WriteInt(record, 8 + entry.Value.Length);
                    record.Write(entry.Value);
                }
                record.Write(new byte[Padded(exthLength) - exthLength]);
                // Keeps whatever lay between the old EXTH end and the old full name; when the name
                // started before exthEnd, nothing is kept.
                int kept = Math.Max(0, record0 + fullNameOffset - exthEnd);
                record.Write(data, exthEnd, kept);
                // The stream starts at the start of the record, so its length is the new name's
                // offset relative to that record.
                int newFullNameOffset = (int)record.Length;
                byte[] name = Encoding.GetBytes(fullName);
                record.Write(name);
                // Pads with at least two zero bytes and up to a multiple of 4; a 5-byte name gets
                // 3 zero bytes, since Padded(7) is 8.
                record.Write(new byte[Padded(name.Length + 2) - name.Length]);

                byte[] first = record.ToArray();
                // These header fields are patched in the copied bytes because their values are
                // only known once the record is built.
                BinaryPrimitives.WriteInt32BigEndian(first.AsSpan(FullNameOffsetAt), newFullNameOffset);
                BinaryPrimitives.WriteInt32BigEndian(first.AsSpan(FullNameLengthAt), name.Length);
                // The EXTH flag is always set, since the new record always holds an EXTH header,
                // even one with no records.
                BinaryPrimitives.WriteInt32BigEndian(first.AsSpan(ExthFlagsAt), Int(record0 + ExthFlagsAt) | ExthFlag);

                // The change in the first record's length; if it grows from 500 to 540 bytes,
                // every later record moves by 40.
                int shift = first.Length - (record1 - record0);
                var result = new byte[data.Length + shift];
                // The Palm header and record list are copied first, and the offsets in them are
                // rewritten next.
                Array.Copy(data, result, record0);
                // Entry 0 keeps its offset because the first record still starts at record0.
                for (int i = 1; i < recordCount; i++)
                {
                    BinaryPrimitives.WriteInt32BigEndian(result.AsSpan(78 + 8 * i), Int(78 + 8 * i) + shift);
                }
                first.CopyTo(result, record0);
                // Everything after the old first record, that is all the other records, follows
                // the new first record.
                Array.Copy(data, record1, result, record0 + first.Length, data.Length - record1);
                return result;
            }

            /// <summary>
            /// Reads a big-endian 32-bit integer, the form of every MOBI and EXTH field used here.
            /// </summary>
            private int Int(int offset)
            {
                return BinaryPrimitives.ReadInt32BigEndian(data.AsSpan(offset));
            }

            /// <summary>
            /// Rounds up to a multiple of 4: 42 gives 44, and 44 stays 44.
            /// </summary>
            private static int Padded(int length)
            {
                return (length + 3) / 4 * 4;
            }

            private static void WriteInt(Stream stream, int value)
            {
                var bytes = new byte[4];
                BinaryPrimitives.WriteInt32BigEndian(bytes, value);
                stream.Write(bytes);
            }
        }
    }
}
