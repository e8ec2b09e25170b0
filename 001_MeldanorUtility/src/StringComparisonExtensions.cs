using System;

namespace Meldanor.Utility
{
    public static class StringComparisonExtensions
    {
        /// <summary>The <see cref="StringComparer"/> that compares as <paramref name="comparison"/> does.</summary>
        public static StringComparer GetStringComparer(this StringComparison comparison)
        {
            return StringComparer.FromComparison(comparison);
        }
    }
}
