/*
 * Puts the APA short words that stay lowercase in titles (conjunctions, articles, short
 * prepositions and the abbreviations vs, et and ex) into a caller's set. Whether matching ignores
 * case depends on that set's comparer; every listed word is lowercase.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility.CaseExceptions
{
    public static class ApaTitleCaseExceptions
    {
        private static readonly string[] _conjunctions = { "and", "but", "for", "nor", "or", "so", "yet" };

        private static readonly string[] _articles = { "a", "an", "the" };

        private static readonly string[] _prepositions = { "as", "at", "by", "in", "of", "on", "per", "to" };

        private static readonly string[] _classical = { "vs", "et", "ex" };

        public static void AddApaTitleCaseExceptions(HashSet<string> words)
        {
            // A null set is rejected before any list is added.
            if (words == null)
            {
                throw new ArgumentNullException("words");
            }

            words.AddRange(_conjunctions);
            words.AddRange(_articles);
            words.AddRange(_prepositions);
            words.AddRange(_classical);
        }
    }
}
