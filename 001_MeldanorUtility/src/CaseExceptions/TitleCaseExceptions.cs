/*
 * Decides how a single title word is cased from three lookup tables: words forced lowercase, words
 * forced uppercase and words with a fixed spelling. The constructor copies the caller's
 * collections into case-insensitive dictionaries so GetTitleCase can match "AND" or "mcdonald" and
 * return the stored spelling. GetTitleCase then consults the tables in priority order and returns
 * null when none matches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Meldanor.Utility.CaseExceptions
{
    public class TitleCaseExceptions : ITitleCaseExceptions
    {
        protected Dictionary<string, string> AlwaysLowercase { get; }

        protected Dictionary<string, string> AlwaysUppercase { get; }

        protected Dictionary<string, string> PreferredCase { get; }

        public TitleCaseExceptions
        (
            HashSet<string> alwaysLowercase,
            HashSet<string> alwaysUppercase,
            Dictionary<string, string> preferredCase
        )
        {
            // Null inputs yield empty tables. Add throws ArgumentException if two entries differ
            // only in case, since the source sets may be case-sensitive but these keys are not.
            AlwaysLowercase = new Dictionary<string, string>(alwaysLowercase?.Count ?? 0, StringComparer.OrdinalIgnoreCase);
            if (alwaysLowercase != null)
            {
                foreach (string word in alwaysLowercase)
                {
                    AlwaysLowercase.Add(word, word);
                }
            }
            AlwaysUppercase = new Dictionary<string, string>(alwaysUppercase?.Count ?? 0, StringComparer.OrdinalIgnoreCase);
            if (alwaysUppercase != null)
            {
                foreach (string word in alwaysUppercase)
                {
                    AlwaysUppercase.Add(word, word);
                }
            }
            PreferredCase = new Dictionary<string, string>(preferredCase?.Count ?? 0, StringComparer.OrdinalIgnoreCase);
            if (preferredCase != null)
            {
                foreach (KeyValuePair<string, string> pair in preferredCase)
                {
                    PreferredCase.Add(pair.Key, pair.Value);
                }
            }
        }

        /// <summary>
        /// After a stop the lowercase table is skipped so a sentence-initial small word keeps its
        /// capital: "the" mid-title returns "the", but after a stop it matches nothing and returns
        /// null. In both branches the uppercase table is checked before preferred spellings.
        /// </summary>
        public virtual string GetTitleCase(string word, CultureInfo culture, bool isFirstWordAfterStop, bool isFirstWordAfterLastComma)
        {
            if (isFirstWordAfterStop)
            {
                if (AlwaysUppercase.TryGetValue(word, out string alwaysUpper))
                {
                    return alwaysUpper;
                }
                if (PreferredCase.TryGetValue(word, out string preferred))
                {
                    return preferred;
                }
            }
            else
            {
                if (AlwaysLowercase.TryGetValue(word, out string always))
                {
                    return always;
                }
                if (AlwaysUppercase.TryGetValue(word, out string alwaysUpper))
                {
                    return alwaysUpper;
                }
                if (PreferredCase.TryGetValue(word, out string preferred))
                {
                    return preferred;
                }
            }
            return null;
        }
    }
}
