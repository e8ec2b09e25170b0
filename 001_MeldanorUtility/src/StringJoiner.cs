/*
 * Joins strings with a separator, in one of two ways: it keeps only the parts that hold
 * non-whitespace text (trimmed), or it converts each word to a naming case. The two- and
 * three-value JoinPresent overloads are unrolled branch trees. The open-ended overload filters
 * through GetAllPresentTrimmed. The case joins hand per-word casing to ToTitleCase2 or to
 * StringExtensions helpers.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Meldanor.Utility.CaseExceptions;

namespace Meldanor.Utility
{
    public static class StringJoiner
    {
        /// <summary>
        /// Null or whitespace parts are dropped and kept parts are trimmed, so a separator never
        /// sits next to a missing part. (',', " a ", null) gives "a", and (',', " ", "  ") gives
        /// "".
        /// </summary>
        public static string JoinPresent (char sep, string? a, string? b)
        {
            if (!string.IsNullOrWhiteSpace (a))
            {
                if (!string.IsNullOrWhiteSpace (b))
                    return a!.Trim () + sep + b!.Trim ();
                return a!.Trim ();
            }

            if (!string.IsNullOrWhiteSpace (b))
                return b!.Trim ();

            return string.Empty;
        }

        /// <summary>
        /// When a is blank, the three-part case reduces to the two-part overload for b and c. ('-',
        /// "x", "", " z ") gives "x-z".
        /// </summary>
        public static string JoinPresent (char sep, string? a, string? b, string? c)
        {
            if (!string.IsNullOrWhiteSpace (a))
            {
                if (!string.IsNullOrWhiteSpace (b))
                {
                    if (!string.IsNullOrWhiteSpace (c))
                        return a!.Trim () + sep + b!.Trim () + sep + c!.Trim ();
                    return a!.Trim () + sep + b!.Trim ();
                }

                if (!string.IsNullOrWhiteSpace (c))
                    return a!.Trim () + sep + c!.Trim ();

                return a!.Trim ();
            }

            return JoinPresent (sep, b, c);
        }

        /// <summary>
        /// Follows the same rules as the char overload, with a separator of any length.
        /// </summary>
        public static string JoinPresent (string separator, string? a, string? b)
        {
            if (!string.IsNullOrWhiteSpace (a))
            {
                if (!string.IsNullOrWhiteSpace (b))
                    return a!.Trim () + separator + b!.Trim ();
                return a!.Trim ();
            }

            if (!string.IsNullOrWhiteSpace (b))
                return b!.Trim ();

            return string.Empty;
        }

        public static string JoinPresent (string separator, string? a, string? b, string? c)
        {
            if (!string.IsNullOrWhiteSpace (a))
            {
                if (!string.IsNullOrWhiteSpace (b))
                {
                    if (!string.IsNullOrWhiteSpace (c))
                        return a!.Trim () + separator + b!.Trim () + separator + c!.Trim ();
                    return a!.Trim () + separator + b!.Trim ();
                }

                if (!string.IsNullOrWhiteSpace (c))
                    return a!.Trim () + separator + c!.Trim ();

                return a!.Trim ();
            }

            return JoinPresent (separator, b, c);
        }

        /// <summary>
        /// Marked obsolete as an error, so any call that binds here fails to compile. Calls with
        /// two or three values bind to the fixed overloads, and calls with more values bind to the
        /// overload below, which has more declared parameters. Only calls with zero or one value,
        /// or with an array, land here.
        /// </summary>
        [Obsolete ("This overload should not be used because it allows only 1 or 2 arguments (so I'd forget an explicit separator, erk). Use the ( String separator, String? a, String? b, String? c, params String?[] values ) overload instead.", true)]
        public static string JoinPresent (string separator, params string?[] values)
            => string.Join (separator, values.Where (s => !string.IsNullOrWhiteSpace (s)).Select (s => s!.Trim ()));

        /// <summary>
        /// Collects a, b, c and then values, in that order, skipping blank entries, and joins the
        /// trimmed rest. (", ", "a", null, "c", " d ") gives "a, c, d".
        /// </summary>
        public static string JoinPresent (string separator, string? a, string? b, string? c, params string?[] values)
        {
            var allValidValues = GetAllPresentTrimmed (a, b, c, values);
            return string.Join (separator, allValidValues);
        }

        /// <summary>
        /// Yields lazily and treats a null values array as empty. Presence is decided here by
        /// IsSet, where the fixed-arity overloads call string.IsNullOrWhiteSpace.
        /// </summary>
        private static IEnumerable<string> GetAllPresentTrimmed (string? a, string? b, string? c, params string?[] values)
        {
            if (a.IsSet ())
                yield return a!.Trim ();
            if (b.IsSet ())
                yield return b!.Trim ();
            if (c.IsSet ())
                yield return c!.Trim ();
            if (values != null)
            {
                for (int i = 0; i < values.Length; ++i)
                {
                    var value = values[i];
                    if (value.IsSet ())
                        yield return value!.Trim ();
                }
            }
        }

        /// <summary>
        /// Uses ToTitleCase2's default exception list and invariant culture, and joins with single
        /// spaces.
        /// </summary>
        public static string JoinTitleCase (this IEnumerable<string> words)
            => string.Join (" ", words.Select (w => w.ToTitleCase2 ()));

        /// <summary>
        /// A null culture falls back to the invariant culture. A null exception list is passed
        /// through, and ToTitleCase2 then applies plain capitalisation. Each word is cased by its
        /// own ToTitleCase2 call, so the position flags start fresh for every word.
        /// </summary>
        public static string JoinTitleCase (this IEnumerable<string> words, string separator = " ", ITitleCaseExceptions? exceptions = null, CultureInfo? cultureInfo = null)
        {
            if (cultureInfo == null)
                cultureInfo = CultureInfo.InvariantCulture;
            var bits = words.Select (w => w.ToTitleCase2 (exceptions, cultureInfo));
            return string.Join (separator, bits);
        }

        /// <summary>
        /// With preserveCase false, each word is lower-cased invariantly. Null words stay null, and
        /// string.Join writes them as empty, so ["A", null, "B"] gives "a__b".
        /// </summary>
        public static string JoinSnakeCase (this IEnumerable<string> words, bool preserveCase = true)
        {
            if (words == null)
                throw new ArgumentNullException (nameof (words));
            
            if (preserveCase)
                return string.Join ("_", words);
            return string.Join ("_", words.Select (w => w?.ToLowerInvariant ()));
        }

        /// <summary>
        /// Follows the same rules as JoinSnakeCase, with '-' between words.
        /// </summary>
        public static string JoinKebabCase (this IEnumerable<string> words, bool preserveCase = true)
        {
            if (words == null)
                throw new ArgumentNullException (nameof (words));
            
            if (preserveCase)
                return string.Join ("-", words);
            return string.Join ("-", words.Select (w => w?.ToLowerInvariant ()));
        }

        public static string JoinPascalCase (this IEnumerable<string> words)
            => StringExtensions.StringJoinPascalCase (words);

        public static string JoinPascalCase (this IEnumerable<string> words, IPascalCaseExceptions exceptions, TwoLetterCasing twoLetterWords, bool preserveAllCaps)
            => StringExtensions.StringJoinPascalCase (exceptions, twoLetterWords, preserveAllCaps, words);

        public static string JoinCamelCase (this IEnumerable<string> words)
            => StringExtensions.StringJoinCamelCase (words);

        public static string JoinCamelCase (this IEnumerable<string> words, IPascalCaseExceptions exceptions, TwoLetterCasing twoLetterWords, bool preserveAllCaps)
            => StringExtensions.StringJoinCamelCase (exceptions, twoLetterWords, preserveAllCaps, words);
    }
}
