/*
 * Builds ready-made English title-casing rule sets: APA lowercase words alone or together with
 * name spellings, each in a plain and a sortable form. GetNamesDictionary merges Gaelic Mac, Mc
 * and O names (with possessives) and name suffixes into one case-insensitive dictionary sized by
 * the two counts. Each static property calls the builders itself, so the four instances share no
 * collections.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility.CaseExceptions
{
    public static class ENUSTitleCaseExceptions
    {
        public static Dictionary<string, string> GetNamesDictionary()
        {
            Dictionary<string, string> names = new Dictionary<string, string>(GaelicNames.NameCount + WesternNames.ValueCount, StringComparer.OrdinalIgnoreCase);
            GaelicNames.AddMacNames(names, addPossessives: true);
            GaelicNames.AddONames(names, addPossessives: true);
            WesternNames.AddSuffixes(names);
            return names;
        }

        public static HashSet<string> GetLowercaseWords()
        {
            HashSet<string> fWords = new HashSet<string>();
            ApaTitleCaseExceptions.AddApaTitleCaseExceptions(fWords);
            return fWords;
        }

        /// <summary>
        /// Empty, so the name-aware sets have no forced-uppercase words; passing null, as ApaOnly
        /// does, gives the same empty table.
        /// </summary>
        public static HashSet<string> GetUppercaseWords() => new HashSet<string>();

        public static bool IsVowel(char c)
        {
            // Upper-casing first makes the test case-blind; only the five ASCII vowels count, so
            // 'y' and accented letters return false.
            c = char.ToUpperInvariant(c);
            switch (c)
            {
                case 'A':
                case 'E':
                case 'I':
                case 'O':
                case 'U':
                    return true;
                default:
                    return false;
            }
        }

        public static TitleCaseExceptions ApaOnly { get; } =
            new TitleCaseExceptions(GetLowercaseWords(), null, null);

        public static TitleCaseExceptions ApaAndNames { get; } =
            new TitleCaseExceptions(GetLowercaseWords(), GetUppercaseWords(), GetNamesDictionary());

        public static SortableTitleCaseExceptions ApaOnlySortable { get; } =
            new SortableTitleCaseExceptions(GetLowercaseWords(), null, null);

        public static SortableTitleCaseExceptions ApaAndNamesSortable { get; } =
            new SortableTitleCaseExceptions(GetLowercaseWords(), GetUppercaseWords(), GetNamesDictionary());
    }
}
