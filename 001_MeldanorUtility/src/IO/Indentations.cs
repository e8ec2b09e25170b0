/*
 * Keeps prebuilt indent strings for a tab and for one to four spaces, each repeated for depths up
 * to 7, so a lookup replaces concatenation. Build fills each array by appending one unit per
 * level. GetIndentStringOrNull returns null for a null or unknown unit or a depth outside 1..7, so
 * the caller must handle those cases.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility.IO
{
    /// <summary>Cached indent strings for the common indents, 1 to 7 levels deep.</summary>
    internal static class Indentations
    {
        private const int MaxLevels = 7;

        private static readonly Dictionary<string, string[]> cache = new Dictionary<string, string[]>(StringComparer.Ordinal)
        {
            { "\t", Build("\t") },
            { " ", Build(" ") },
            { "  ", Build("  ") },
            { "   ", Build("   ") },
            { "    ", Build("    ") },
        };

        private static string[] Build(string indent)
        {
            // MaxLevels + 1 slots make the index equal the depth; for example with "  " slot 3
            // holds six spaces.
            var levels = new string[MaxLevels + 1];
            levels[0] = string.Empty;
            for (var i = 1; i <= MaxLevels; i++)
            {
                levels[i] = levels[i - 1] + indent;
            }
            return levels;
        }

        public static bool IsFastIndentStringSupported(string indent)
        {
            return indent != null && cache.ContainsKey(indent);
        }

        public static string? GetIndentStringOrNull(string indent, int levels)
        {
            if (indent == null || levels < 1 || levels > MaxLevels)
            {
                return null;
            }
            return cache.TryGetValue(indent, out var strings) ? strings[levels] : null;
        }
    }
}
