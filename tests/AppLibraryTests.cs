using System;
using System.IO;
using Bits;
using Collections;
using com.amazon.foundation.util.Internal;
using Xunit;
using Zip;

namespace Enterprise.Tests
{
    public class ExtraDataBufferTests
    {
        [Fact]
        public void AddsFindsReadsAndRemovesBlocks()
        {
            var buffer = new ExtraDataBuffer();
            buffer.SetBlock(1, new byte[] { 0xAA, 0xBB });
            buffer.BeginWrite();
            buffer.WriteShort(0x1234);
            buffer.WriteInt(-2);
            buffer.WriteLong(0x0102030405060708L);
            buffer.EndWrite(7);
            buffer.AddField(new ExtraDataField(9, new byte[] { 5 }));

            Assert.True(buffer.FindBlock(7));
            Assert.Equal(14, buffer.BlockLength);
            Assert.Equal(0x1234, buffer.ReadShort());
            Assert.Equal(-2, buffer.ReadInt());
            Assert.Equal(0x0102030405060708L, buffer.ReadLong());
            Assert.Equal(-1, buffer.ReadByte());

            using (var stream = buffer.OpenStream(9))
            {
                Assert.Equal(5, stream.ReadByte());
            }

            Assert.True(buffer.RemoveBlock(7));
            Assert.False(buffer.FindBlock(7));
            Assert.Equal(new byte[] { 1, 0, 2, 0, 0xAA, 0xBB, 9, 0, 1, 0, 5 }, buffer.ToArray());
        }

        [Fact]
        public void ReplacedBlockMovesToTheEnd()
        {
            var buffer = new ExtraDataBuffer(new byte[] { 1, 0, 2, 0, 0xAA, 0xBB, 7, 0, 1, 0, 0xCC });

            buffer.SetBlock(1, new byte[] { 0xDD });

            Assert.Equal(new byte[] { 7, 0, 1, 0, 0xCC, 1, 0, 1, 0, 0xDD }, buffer.ToArray());
        }

        [Fact]
        public void RefusesReadsOutsideABlockAndOversizeData()
        {
            var buffer = new ExtraDataBuffer(new byte[] { 1, 0, 1, 0, 0xAA, 2, 0, 9, 0, 0 });

            Assert.Throws<ExtraDataException>(() => buffer.ReadShort());
            Assert.True(buffer.FindBlock(1));
            Assert.Throws<ExtraDataException>(() => buffer.ReadShort());
            Assert.False(buffer.FindBlock(2));
            Assert.Throws<ArgumentOutOfRangeException>(() => buffer.SetBlock(65536, null));
            Assert.Throws<ExtraDataException>(() => buffer.SetBlock(3, new byte[65535]));
            Assert.Throws<ArgumentNullException>(() => buffer.AddField(null));
        }
    }

    public class SmallLibraryTests
    {
        [Theory]
        [InlineData(1, unchecked((short)0x8000))]
        [InlineData(0x1234, 0x2C48)]
        [InlineData(0xFFFF, -1)]
        public void ReversesSixteenBits(int value, short reversed)
        {
            Assert.Equal(reversed, NibbleReverser.ReverseBits16(value));
        }

        [Fact]
        public void ObjectStackHandsOutOneBasedPositionsUpTo127Items()
        {
            var stack = new ObjectStack();
            Assert.Equal(1, stack.Push("a"));
            Assert.Equal(2, stack.Push("b"));
            Assert.Equal("a", stack.ItemAt(1));
            Assert.Throws<IndexOutOfRangeException>(() => stack.ItemAt(3));

            var iterator = stack.GetIterator();
            Assert.Equal("a", iterator.next());
            stack.Push("c");
            Assert.Equal("b", iterator.next());
            Assert.Equal("c", iterator.next());
            Assert.False(iterator.hasNext());
            Assert.Throws<NoSuchElementException>(() => iterator.next());

            for (int i = 3; i < 127; i++)
            {
                stack.Push(i);
            }
            Assert.Equal(127, stack.GetDepth());
            Assert.Throws<OutOfMemoryException>(() => stack.Push("overflow"));
        }
    }
}
