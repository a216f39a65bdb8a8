using System;
using System.Collections.Generic;
using System.Linq;

namespace MeltaDex.ReaderService.Helpers
{
    public static class Constants
    {
        public const double MaxZoomFactor = 6;

        public const double MinZoomFactor = 0.1;

        public const double ZoomStep = 0.1;

        /// <summary>
        /// Keeps an index inside 0..count-1: with 3 items, -1 gives 0 and 5 gives 2.
        /// </summary>
        public static int CoerceIndex(this int index, int count)
        {
            if (index >= count) index = count - 1;
            return index < 0 ? 0 : index;
        }

        /// <summary>
        /// The items and, after each, all of its descendants, depth first.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<T> items, Func<T, IEnumerable<T>> children)
        {
            return items.SelectMany(item => new[] { item }.Concat(children(item).Flatten(children)));
        }
    }
}
