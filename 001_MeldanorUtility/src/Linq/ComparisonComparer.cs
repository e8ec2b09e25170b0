/*
 * Adapts a Comparison delegate to Comparer<T> and sorts nulls before all other values, so the
 * delegate never receives null.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility.Linq
{
    /// <summary>
    /// Implements Comparer with delegating to given comparison
    /// </summary>
    public sealed class ComparisonComparer<T> : Comparer<T>
    {
        private readonly System.Comparison<T> comparison;

        public ComparisonComparer(System.Comparison<T> comparison)
        {
            this.comparison = comparison ?? throw new System.ArgumentNullException(nameof(comparison));
        }

        public override int Compare([AllowNull] T x, [AllowNull] T y)
        {
            // Two nulls compare equal. Compare(null, x) returns -1 and Compare(x, null) returns 1,
            // so nulls sort first.
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }
            // Reached only when both values are non-null, which is always the case for
            // non-nullable value types.
            return comparison.Invoke(x, y);
        }
    }
}
