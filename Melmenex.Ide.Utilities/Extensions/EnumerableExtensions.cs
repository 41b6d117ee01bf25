using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmenex.Ide.Utilities.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items in ascending order by the comparison; equal items keep their order.
        /// </summary>
        public static IEnumerable<T> Sort<T>(this IEnumerable<T> source, Comparison<T> comparison)
        {
            return source.OrderBy(item => item, Comparer<T>.Create(comparison));
        }
    }
}
