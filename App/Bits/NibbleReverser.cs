/*
 * Converts a 16-bit value by looking up each of its four 4-bit groups in a fixed 16-entry table
 * and reassembling the results in reverse group order.
 */
using System.Runtime.CompilerServices;

namespace Bits {
    internal class NibbleReverser {
        private static readonly byte[] NibbleTable;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static NibbleReverser() {
            NibbleTable = new byte[]{0, 8, 4, 12, 2, 10, 6, 14, 1, 9, 5, 13, 3, 11, 7, 15};
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static short ReverseBits16(int value) {
            // The lowest group's table entry lands in bits 12 to 15, and the highest group's entry
            // lands in bits 0 to 3.
            return (short)(NibbleTable[value & 15] << 12 | NibbleTable[value >> 4 & 15] << 8 |
                           NibbleTable[value >> 8 & 15] << 4 | NibbleTable[value >> 12]);
        }
    }
}
