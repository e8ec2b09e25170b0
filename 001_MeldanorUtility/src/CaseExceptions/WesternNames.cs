/*
 * Adds name suffixes (generational markers such as Jr and III, and academic abbreviations such as
 * PhD) to a caller's dictionary, each mapped to itself so that a case-insensitive lookup restores
 * the listed capitals, e.g. "iii" gives "III".
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility.CaseExceptions
{
    public static class WesternNames
    {
        private static readonly string[] _generationalTitles =
        {
            "Jr",
            "Sr",
            "II",
            "III",
            "IV",
            "V",
            "VI",
            "VII",
        };

        private static readonly string[] _academic =
        {
            "Dr",
            "Ph",
            "PhD",
        };

        public static void AddSuffixes(IDictionary<string, string> words)
        {
            if (words == null)
            {
                throw new ArgumentNullException("words");
            }

            foreach (string word in _generationalTitles)
            {
                // Keys already present, such as ones the Gaelic lists added first, keep their
                // existing value.
                if (!words.ContainsKey(word))
                {
                    words.Add(word, word);
                }
            }
            foreach (string word in _academic)
            {
                if (!words.ContainsKey(word))
                {
                    words.Add(word, word);
                }
            }
        }

        /// <summary>
        /// Capacity hint: one key per listed suffix, matching what AddSuffixes adds at most.
        /// </summary>
        public static readonly int ValueCount = _generationalTitles.Length + _academic.Length;
    }
}
