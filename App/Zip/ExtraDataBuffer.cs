/*
 * Holds a byte buffer made of consecutive blocks, each a 2-byte little-endian id, a 2-byte
 * little-endian data length and that many data bytes. FindBlock scans the headers and records the
 * found block's data start and length. The Read methods, ReadByte and Skip then consume that block
 * through a shared position cursor. SetBlock and RemoveBlock rebuild the whole array and call
 * FindBlock, which resets the cursor, so reading must finish before editing. BeginWrite, the Write
 * methods and EndWrite collect bytes in a stream and store them as one block.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace Zip {
    internal sealed class ExtraDataBuffer : IDisposable {
        /// <summary>
        /// Absolute read cursor into data; FindBlock leaves it on the first data byte of the found
        /// block.
        /// </summary>
        private int position;

        /// <summary>
        /// Index of the found block's first data byte. A value below 4 means no block has been
        /// located, because every block's data follows a 4-byte header.
        /// </summary>
        private int blockStart;

        private int blockLength;

        private MemoryStream writeStream;

        private byte[] data;

        public int Length {
            get { return data.Length; }
        }

        public int BlockLength {
            get { return blockLength; }
        }

        public int Position {
            get { return position; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetRemaining() {
            if (blockStart > data.Length || blockStart < 4) {
                throw new ExtraDataException(
                    Resources.ResourceStrings.GetString(132942));
            }

            // Example: a block whose data starts at 4 with length 10, read up to position 7,
            // leaves 4 + 10 - 7 = 7 bytes.
            return blockStart + blockLength - position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExtraDataBuffer() {
            Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExtraDataBuffer(byte[] data) {
            if (data == null) {
                // A null array becomes an empty buffer. Any other array is kept by reference until
                // SetBlock or RemoveBlock replaces it.
                this.data = new byte[0];
                return;
            }

            this.data = data;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public byte[] ToArray() {
            // Keeps the whole buffer within the same 65535-byte limit that SetBlock enforces. The
            // result is a copy, so callers cannot alter the buffer through it.
            if (Length > 65535) {
                throw new ExtraDataException(
                    Resources.ResourceStrings.GetString(133042));
            }

            return (byte[])data.Clone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear() {
            // Skips the allocation when the buffer is already empty.
            if (data != null && data.Length == 0) {
                return;
            }

            data = new byte[0];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream OpenStream(int id) {
            Stream result = null;
            if (FindBlock(id)) {
                // The stream is read-only and views data directly rather than a copy of the block;
                // a null result means the id was not found.
                result = new MemoryStream(data, position, blockLength, false);
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FindBlock(int id) {
            // Preset for the not-found case; position restarts at 0, so any read in progress is
            // lost.
            blockStart = data.Length;
            blockLength = 0;
            position = 0;
            var size = blockStart;
            // Starting one below id makes the loop run at least once.
            var currentId = id - 1;
            // Needs at least 4 bytes left for a header. Example: in 01 00 02 00 AA BB 07 00 01 00
            // CC, a search for 7 reads id 1 with size 2, skips to 6, then reads id 7 with size 1
            // and stops at position 10.
            while (currentId != id && position < data.Length - 3) {
                currentId = ReadRawShort();
                size = ReadRawShort();
                if (currentId != id) {
                    position += size;
                }
            }

            // A matching header whose data would run past the end counts as not found. In the
            // example, 10 + 1 does not exceed 11, so blockStart becomes 10 and blockLength becomes
            // 1.
            var found = currentId == id && !(position + size > data.Length);
            if (found) {
                blockStart = position;
                blockLength = size;
            }

            return found;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddField(ExtraDataField field) {
            if (field == null) {
                throw new ArgumentNullException(
                    Resources.ResourceStrings.GetString(133100));
            }

            // Goes through SetBlock, so a block with the same id is replaced.
            SetBlock(field.GetId(), field.GetData());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetBlock(int id, byte[] block) {
            if (id > 65535 || id < 0) {
                throw new ArgumentOutOfRangeException(
                    Resources.ResourceStrings.GetString(133124));
            }

            // A null block is stored as a header with a zero data length.
            var size = block == null ? 0 : block.Length;
            if (size > 65535) {
                throw new ArgumentOutOfRangeException(
                    Resources.ResourceStrings.GetString(133144));
            }

            // The new size adds a 4-byte header and subtracts a replaced block's header and data.
            // Example: 20 bytes holding a 6-byte block with this id, replaced by 8 bytes, gives 20
            // + 8 + 4 - 10 = 22.
            var newLength = data.Length + size + 4;
            if (FindBlock(id)) {
                newLength -= BlockLength + 4;
            }

            if (newLength > 65535) {
                throw new ExtraDataException(
                    Resources.ResourceStrings.GetString(133042));
            }

            // The old block is removed before copying, so the new one goes at the end of the
            // buffer, not in its old place.
            RemoveBlock(id);
            var array = new byte[newLength];
            data.CopyTo(array, 0);
            var offset = data.Length;
            data = array;
            // The header is written straight after the existing bytes, and the data follows it.
            PutShort(ref offset, id);
            PutShort(ref offset, size);
            if (block == null) {
                return;
            }

            block.CopyTo(array, offset);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BeginWrite() {
            // Must come before the Write methods and EndWrite, which use writeStream without
            // checking it.
            writeStream = new MemoryStream();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EndWrite(int id) {
            // Collects everything written since BeginWrite and stores it as block id through
            // SetBlock. A new BeginWrite is needed before writing again.
            var array = writeStream.ToArray();
            writeStream = null;
            SetBlock(id, array);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteByte(byte value) {
            writeStream.WriteByte(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteBytes(byte[] bytes) {
            if (bytes == null) {
                throw new ArgumentNullException(
                    Resources.ResourceStrings.GetString(132456));
            }

            writeStream.Write(bytes, 0, bytes.Length);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteShort(int value) {
            // Little-endian: WriteShort(0x1234) writes 0x34 then 0x12, and only the low 16 bits
            // are kept.
            writeStream.WriteByte((byte)value);
            writeStream.WriteByte((byte)(value >> 8));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteInt(int value) {
            WriteShort(value);
            // WriteInt and WriteLong reuse the same order, writing the low half first.
            WriteShort(value >> 16);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WriteLong(long value) {
            // The mask keeps the low 32 bits.
            WriteInt((int)(value & 4294967295L));
            WriteInt((int)(value >> 32));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RemoveBlock(int id) {
            var result = false;
            if (FindBlock(id)) {
                result = true;
                // The header sits 4 bytes before the data. Both are cut out, and the bytes before
                // and after them are joined.
                var headerStart = blockStart - 4;
                var array = new byte[data.Length - (BlockLength + 4)];
                Array.Copy(data, 0, array, 0, headerStart);
                var sourceIndex = headerStart + BlockLength + 4;
                Array.Copy(data, sourceIndex, array, headerStart, data.Length - sourceIndex);
                data = array;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long ReadLong() {
            EnsureAvailable(8);
            // The low half is read first. The mask stops it from being sign-extended when its top
            // bit is set.
            return ReadInt() & 4294967295L | (long)ReadInt() << 32;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReadInt() {
            EnsureAvailable(4);
            // Little-endian assembly; a top byte of 0x80 or more makes the result negative.
            var result = data[position] + (data[position + 1] << 8) +
                         (data[position + 2] << 16) + (data[position + 3] << 24);
            position += 4;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReadShort() {
            EnsureAvailable(2);
            // Returns 0 to 65535, never a negative value.
            var result = data[position] + (data[position + 1] << 8);
            position += 2;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ReadByte() {
            var result = -1;
            // Returns -1 at the end of the found block or the buffer instead of throwing.
            if (position < data.Length && blockStart + blockLength > position) {
                result = data[position];
                position++;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Skip(int count) {
            EnsureAvailable(count);
            position += count;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EnsureAvailable(int count) {
            // Rejects reads when no block has been located.
            if (blockStart > data.Length || blockStart < 4) {
                throw new ExtraDataException(
                    Resources.ResourceStrings.GetString(132942));
            }

            // Rejects a read that would run past the end of the found block.
            if (position > blockStart + blockLength - count) {
                throw new ExtraDataException(
                    Resources.ResourceStrings.GetString(133166));
            }

            // Rejects a read whose end would fall before index 4, inside the first header.
            if (position + count < 4) {
                throw new ExtraDataException(
                    Resources.ResourceStrings.GetString(133204));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int ReadRawShort() {
            // Checks bounds only against the whole buffer, not the found block; FindBlock uses it
            // to parse headers.
            if (position > data.Length - 2) {
                throw new ExtraDataException(
                    Resources.ResourceStrings.GetString(133166));
            }

            var result = data[position] + (data[position + 1] << 8);
            position += 2;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void PutShort(ref int offset, int value) {
            // Little-endian, like WriteShort, and moves offset past the two bytes.
            data[offset] = (byte)value;
            data[offset + 1] = (byte)(value >> 8);
            offset += 2;
        }

        /// <summary>
        /// Releases nothing, since the buffer holds only managed arrays and streams.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose() {
        }
    }
}
