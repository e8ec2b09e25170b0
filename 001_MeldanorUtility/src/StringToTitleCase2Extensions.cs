/*
 * Title-cases a string word by word. ToTitleCase2 scans the characters and splits words on
 * whitespace and on the stops '.', '!' and '?'. Punctuation stays inside a word when a letter or
 * digit follows it. Each finished word goes to ProcessWord, which first offers it to the
 * ITitleCaseExceptions list with two position flags (first word after a stop, first word after the
 * string's last comma). Without a non-null answer from the list, CopyChars capitalises the first
 * character and lower-cases the rest. Whitespace and separators are copied through unchanged.
 */
using System;
using System.Globalization;
using System.Text;
using Meldanor.Utility.CaseExceptions;

namespace Meldanor.Utility
{
    public static class StringToTitleCase2Extensions
    {
        public static string ToTitleCase2 (this string value)
            => value.ToTitleCase2 (ENUSTitleCaseExceptions.ApaAndNames, CultureInfo.InvariantCulture);

        public static string ToTitleCase2 (this string value, ITitleCaseExceptions? exceptions, CultureInfo culture)
        {
            if (value == null)
                throw new ArgumentNullException (nameof (value));
            if (culture == null)
                throw new ArgumentNullException (nameof (culture));

            StringBuilder output = new StringBuilder (value.Length);
            StringBuilder word = new StringBuilder (20);
            // Only the last comma in the whole string matters. Without a comma this is -1, which
            // the index never reaches, so the comma flag is never raised.
            int posOfLastComma = value.LastIndexOf (',');
            // Starts true so the opening word is treated as following a stop.
            bool isFirstWordAfterStop = true;
            bool isFirstWordAfterLastComma = false;
            // True while skipping whitespace before a word; that leading whitespace is copied
            // straight to output.
            bool willTitleCase = true;
            int i = 0;
            foreach (var c in value)
            {
                if (willTitleCase)
                {
                    if (char.IsWhiteSpace (c))
                    {
                        output.Append (c);
                    }
                    else
                    {
                        word.Append (c);
                        willTitleCase = false;
                    }
                }
                else if (char.IsWhiteSpace (c) || IsStop (c))
                {
                    if (word.Length > 0)
                    {
                        if (IsStop (c))
                            isFirstWordAfterStop = true;

                        ProcessWord (word, output, exceptions, culture, isFirstWordAfterStop, isFirstWordAfterLastComma);

                        word.Length = 0;
                        willTitleCase = true;
                        output.Append (c);
                        // The next word counts as first after a stop only when this separator was
                        // a stop; a space clears the flag.
                        isFirstWordAfterStop = IsStop (c);
                        isFirstWordAfterLastComma = false;
                    }
                    else
                        output.Append (c);
                }
                else if (char.IsPunctuation (c))
                {
                    // Punctuation followed by a letter or digit stays inside the word, as in
                    // "don't" or "well-known". Otherwise the word so far is flushed and the
                    // punctuation is written after it, so "hello, world" flushes "hello" before
                    // the comma. Punctuation at the very end of the string is kept in the word.
                    if (i + 1 < value.Length)
                    {
                        if (char.IsLetterOrDigit (value[i + 1]))
                            word.Append (c);
                        else
                        {
                            ProcessWord (word, output, exceptions, culture, isFirstWordAfterStop, isFirstWordAfterLastComma);
                            word.Length = 0;
                            output.Append (c);
                        }
                    }
                    else
                        word.Append (c);
                }
                else
                    word.Append (c);

                // The flag is raised on reaching the last comma and cleared after the next
                // whitespace or stop flush. In "Paris, france" only "france" is marked.
                if (i == posOfLastComma)
                    isFirstWordAfterLastComma = true;
                i++;
            }

            // Flushes the final word, including any trailing punctuation kept in it.
            if (word.Length > 0)
                ProcessWord (word, output, exceptions, culture, isFirstWordAfterStop, isFirstWordAfterLastComma);

            return output.ToString ();
        }

        /// <summary>
        /// A non-null answer from the exception list replaces the word wholesale; a null answer, or
        /// no list at all, falls back to standard capitalisation.
        /// </summary>
        private static void ProcessWord (StringBuilder word, StringBuilder output, ITitleCaseExceptions? exceptions, CultureInfo culture, bool isFirstWordAfterStop, bool isFirstWordAfterLastComma)
        {
            if (word == null)
                throw new ArgumentNullException (nameof (word));
            if (output == null)
                throw new ArgumentNullException (nameof (output));
            if (culture == null)
                throw new ArgumentNullException (nameof (culture));

            if (exceptions != null)
            {
                var caseWord = word.ToString ();
                var result = exceptions.GetTitleCase (caseWord, culture, isFirstWordAfterStop, isFirstWordAfterLastComma);
                if (result != null)
                {
                    output.Append (result);
                    return;
                }
            }
            CopyChars (word, output, true, culture);
        }

        private static bool IsStop (char c)
        {
            switch (c)
            {
                case '.':
                case '!':
                case '?':
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Upper-cases the first character and lower-cases every other character in the given
        /// culture, so "mcDONALD" becomes "Mcdonald". The one call here passes true for
        /// firstCharIsCapitalized.
        /// </summary>
        private static void CopyChars (StringBuilder from, StringBuilder to, bool firstCharIsCapitalized, CultureInfo culture)
        {
            if (from == null)
                throw new ArgumentNullException (nameof (from));
            if (to == null)
                throw new ArgumentNullException (nameof (to));
            if (culture == null)
                throw new ArgumentNullException (nameof (culture));

            bool first = true;
            int n = from.Length;

            for (int i = 0; i < n; i++)
            {
                char ch = from[i];

                if (first && firstCharIsCapitalized)
                {
                    ch = char.ToUpper (ch, culture);
                    first = false;
                }
                else
                    ch = char.ToLower (ch, culture);

                to.Append (ch);
            }
        }
    }
}
