using System.Collections.Generic;
using System.Linq;

namespace GARTARO.C1.Framework
{
    /// <summary>
    /// Helpers for sequences.
    /// </summary>
    public static class EnumerableExtensions
    {
        /// <summary>
        /// True when the sequence is <c>null</c> or has no items.
        /// </summary>
        public static bool IsNullOrEmpty<T>(this IEnumerable<T>? argItems)
        {
            return argItems == null || !argItems.Any();
        }
    }
}
