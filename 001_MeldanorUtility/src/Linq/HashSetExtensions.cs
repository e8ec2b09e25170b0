using System;
using System.Collections.Generic;

namespace Meldanor.Utility.Linq
{
    public static class HashSetExtensions
    {
        /// <summary>A new <see cref="HashSet{T}"/> of the items of <paramref name="source"/>, compared with <paramref name="comparer"/> (null: the default comparer).</summary>
        public static HashSet<T> ToHashSet2<T>(this IEnumerable<T> source, IEqualityComparer<T>? comparer)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));
            return new HashSet<T>(source, comparer);
        }
    }
}
