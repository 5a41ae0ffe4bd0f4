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

        /// <summary>
        /// The items of <paramref name="argItems"/> that are not null, in their order.
        /// </summary>
        public static IEnumerable<T> NoNulls<T>(this IEnumerable<T?> argItems) where T : class
        {
            return argItems.Where(i => i != null)!;
        }
    }
}
