/*
 * An immutable rectangle described by its four float edges.
 */
using System.Runtime.CompilerServices;

namespace Geometry {
    internal struct FloatRect {
        public readonly float Left;

        public readonly float Top;

        public readonly float Right;

        public readonly float Bottom;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FloatRect(float left, float top, float right, float bottom) {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
