/*
 * A fixed-capacity object stack of at most 127 entries, addressed by the 1-based positions that
 * Push returns. Push stores at the current depth and then grows it. ItemAt turns a position back
 * into an array index. StackIterator walks entries from the first pushed to the last, reading the
 * stack's live depth on each call.
 */
using System;
using System.Runtime.CompilerServices;
using com.amazon.foundation.util;
using com.amazon.foundation.util.Internal;

namespace Collections {
    internal class ObjectStack {
        internal readonly object[] Items;

        internal int Depth;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int GetDepth() {
            return Depth;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public sbyte Push(object item) {
            // The 128th push is refused, because Items holds 127 slots and positions must fit in
            // an sbyte.
            if (Depth == 127) {
                throw new System.OutOfMemoryException(
                    Resources.ResourceStrings.GetString(106014));
            }

            var result = (sbyte)Depth;
            Items[result] = item;
            Depth++;
            // Returned positions are 1-based: the first push gives 1 and the third gives 3.
            return (sbyte)(result + 1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public object ItemAt(sbyte index) {
            // Converts the 1-based position to an array index, so ItemAt(1) returns the first
            // pushed item. A position of 0 or below gives a negative index, which the array access
            // rejects with the same exception type.
            index--;
            if (index >= Depth) {
                throw new System.IndexOutOfRangeException();
            }

            return Items[index];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Iterator GetIterator() {
            return new StackIterator(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjectStack() {
            Items = new object[127];
        }

        internal class StackIterator : Iterator {
            private int index;

            private ObjectStack stack;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public StackIterator(ObjectStack stack) {
                this.stack = stack;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual bool hasNext() {
                return index < stack.Depth;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public virtual object next() {
                // Uses the current Depth, so items pushed during iteration are also visited.
                if (index >= stack.Depth) {
                    throw new NoSuchElementException();
                }

                var result = stack.Items[index];
                index++;
                return result;
            }
        }
    }
}
