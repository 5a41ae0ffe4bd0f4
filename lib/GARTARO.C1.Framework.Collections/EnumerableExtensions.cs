using System;
using System.Collections.Generic;

namespace GARTARO.C1.Framework.Collections
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The greatest element by the comparison, or the default for an empty sequence. Of equal
        /// elements the first one wins.
        /// </summary>
        public static T? Max<T>(this IEnumerable<T> argSource, Func<T, T, int> argCompare)
        {
            T? max = default;
            bool first = true;
            foreach (var item in argSource)
            {
                if (first || argCompare(item, max!) > 0)
                {
                    max = item;
                    first = false;
                }
            }

            return max;
        }
    }
}
