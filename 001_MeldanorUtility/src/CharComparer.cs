using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    /// <summary>Ordinal comparisons of single characters.</summary>
    public static class CharComparer
    {
        /// <summary>Compares two characters ordinally, ignoring case as <see cref="StringComparison.OrdinalIgnoreCase"/> does.</summary>
        public static bool Equals(char a, char b, bool ignoreCase)
            => a == b || (ignoreCase && char.ToUpperInvariant(a) == char.ToUpperInvariant(b));

        public static IEqualityComparer<char> Ordinal { get; } = new CharEqualityComparer(false);

        public static IEqualityComparer<char> OrdinalIgnoreCase { get; } = new CharEqualityComparer(true);

        private sealed class CharEqualityComparer : IEqualityComparer<char>
        {
            private readonly bool ignoreCase;

            public CharEqualityComparer(bool ignoreCase)
            {
                this.ignoreCase = ignoreCase;
            }

            public bool Equals(char x, char y)
                => CharComparer.Equals(x, y, this.ignoreCase);

            public int GetHashCode(char obj)
                => this.ignoreCase ? char.ToUpperInvariant(obj) : obj;
        }
    }

    /// <summary>Character helpers.</summary>
    public static class Chars
    {
        /// <summary>The one-character string of <paramref name="c"/> (the runtime caches the ASCII ones).</summary>
        public static string ToString2(char c)
            => c.ToString();
    }
}
