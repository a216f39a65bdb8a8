/*
 * An immutable pairing of a byte array with a float weight; the array reference is shared with the
 * caller, not copied.
 */
using System.Runtime.CompilerServices;

namespace Payload {
    internal struct WeightedData {
        public readonly byte[] Bytes;

        public readonly float Weight;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WeightedData(byte[] bytes, float weight) {
            Bytes = bytes;
            Weight = weight;
        }
    }
}
