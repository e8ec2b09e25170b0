using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text.RegularExpressions;
using static System.FormattableString;

namespace Meldanor.Utility
{
    /// <summary>
    /// Provides extensions methods for identifying and manipulating words in the string.
    /// </summary>
    public static class StringWordExtensions
    {
        /// <summary>
        /// Determines whether the beginning of a string instance matches the specified whole word.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">
        /// The string to compare to a possible whole word starting on haystack string.
        /// </param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="word"/> matches the beginning of
        /// <paramref name="haystack"/> as a whole word, according to the specified
        /// <paramref name="comparison"/> and <paramref name="delimiters"/> options; otherwise,
        /// <see langword="false"/>. If <paramref name="word"/> is an empty string, the method
        /// returns <see langword="true"/>.
        /// </returns>
        public static bool StartsWithWord(
            this string haystack,
            string word,
            StringComparison comparison,
            Delimiters delimiters) =>
            haystack.StartsWithWord(word, comparison, delimiters, default);

        /// <summary>
        /// Determines whether the beginning of a string instance matches the specified whole word.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">
        /// The string to compare to a possible whole word starting on haystack string.
        /// </param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <param name="customDelimiter">Custom character to regard as a delimiter.</param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="word"/> matches the beginning of
        /// <paramref name="haystack"/> as a whole word, according to the specified
        /// <paramref name="comparison"/> and <paramref name="delimiters"/> options; otherwise,
        /// <see langword="false"/>. If <paramref name="word"/> is an empty string, the method
        /// returns <see langword="true"/>.
        /// </returns>
        public static bool StartsWithWord(
            this string haystack,
            string word,
            StringComparison comparison,
            Delimiters delimiters,
            char? customDelimiter)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));
            if (word is null)
                throw new ArgumentNullException(nameof(word));

            return haystack.StartsWith(word, comparison) &&
                   (haystack.Length <= word.Length ||
                    haystack[word.Length].IsDelimiter(delimiters, customDelimiter));
        }

        /// <summary>
        /// Determines whether the end of a string instance matches the specified whole word.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">
        /// The string to compare to a possible whole word ending on haystack string.
        /// </param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="word"/> matches the end of
        /// <paramref name="haystack"/> as a whole word, according to the specified
        /// <paramref name="comparison"/> and <paramref name="delimiters"/> options; otherwise,
        /// <see langword="false"/>. If <paramref name="word"/> is an empty string, the method
        /// returns <see langword="true"/>.
        /// </returns>
        public static bool EndsWithWord(
            this string haystack,
            string word,
            StringComparison comparison,
            Delimiters delimiters) =>
            haystack.EndsWithWord(word, comparison, delimiters, default);

        /// <summary>
        /// Determines whether the end of a string instance matches the specified whole word.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">
        /// The string to compare to a possible whole word ending on haystack string.
        /// </param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <param name="customDelimiter">Custom character to regard as a delimiter.</param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="word"/> matches the end of
        /// <paramref name="haystack"/> as a whole word, according to the specified
        /// <paramref name="comparison"/> and <paramref name="delimiters"/> options; otherwise,
        /// <see langword="false"/>. If <paramref name="word"/> is an empty string, the method
        /// returns <see langword="true"/>.
        /// </returns>
        public static bool EndsWithWord(
            this string haystack,
            string word,
            StringComparison comparison,
            Delimiters delimiters,
            char? customDelimiter)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));
            if (word is null)
                throw new ArgumentNullException(nameof(word));

            if (haystack.EndsWith(word, comparison))
            {
                if (haystack.Length > word.Length)
                {
                    // Make sure it's not just a substring of another word.
                    int pos = haystack.Length - word.Length;
                    return haystack[pos - 1].IsDelimiter(delimiters, customDelimiter);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the given string contains the specified whole word.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">String that contains word to find.</param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="word"/> occurs within
        /// <paramref name="haystack"/> as a whole word, according to the specified
        /// <paramref name="comparison"/> and <paramref name="delimiters"/> options; otherwise,
        /// <see langword="false"/>. If <paramref name="word"/> is an empty string, the method
        /// returns <see langword="true"/>.
        /// </returns>
        public static bool ContainsWord(
            this string haystack,
            string word,
            StringComparison comparison,
            Delimiters delimiters)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));
            if (word is null)
                throw new ArgumentNullException(nameof(word));

            return haystack.DoIndexOfWord(
                word, startIndex: 0, length: haystack.Length,
                comparison, delimiters, default) > -1;
        }

        /// <summary>
        /// Determines whether the given string contains the specified whole word.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">String that contains word to find.</param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <param name="startIndex">
        /// The zero-based starting character position of a word in haystack that starts the search.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if <paramref name="word"/> occurs within
        /// <paramref name="haystack"/> from <paramref name="startIndex"/> as a whole word, according
        /// to the specified <paramref name="comparison"/> and <paramref name="delimiters"/>
        /// options; otherwise, <see langword="false"/>. If <paramref name="word"/> is an empty
        /// string, the method returns <see langword="true"/>.
        /// </returns>
        public static bool ContainsWord(
            this string haystack,
            string word,
            StringComparison comparison,
            Delimiters delimiters,
            int startIndex)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));
            if (word is null)
                throw new ArgumentNullException(nameof(word));

            return haystack.DoIndexOfWord(word, startIndex, length: haystack.Length - startIndex,
                comparison, delimiters, default) > -1;
        }

        /// <summary>
        /// Determines whether a specified substring occurs within a given substring.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">String that contains word to find.</param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <param name="startIndex">
        /// The zero-based starting character position of a word in haystack that starts the search.
        /// </param>
        /// <param name="length">The number of characters in the haystack to search.</param>
        /// <returns>
        /// <see langword="true"/> if the substring of <paramref name="haystack"/> defined by
        /// <paramref name="startIndex"/> and <paramref name="length"/> contains
        /// <paramref name="word"/> as a whole word, according to the specified
        /// <paramref name="comparison"/> and <paramref name="delimiters"/> options; otherwise,
        /// <see langword="false"/>. If <paramref name="word"/> is an empty string, the method
        /// returns <see langword="true"/>.
        /// </returns>
        public static bool ContainsWord(
            this string haystack,
            string word,
            StringComparison comparison,
            Delimiters delimiters,
            int startIndex,
            int length)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));
            if (word is null)
                throw new ArgumentNullException(nameof(word));

            return haystack.DoIndexOfWord(word, startIndex, length, comparison, delimiters,
                customDelimiter: default) > -1;
        }

        /// <summary>
        /// Determines whether a specified substring occurs within a given substring.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">String that contains word to find.</param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <param name="startIndex">
        /// The zero-based starting character position of a word in haystack that starts the search.
        /// </param>
        /// <param name="length">The number of characters in the haystack to search.</param>
        /// <param name="customDelimiter">Custom character to regard as a delimiter.</param>
        /// <returns>
        /// <see langword="true"/> if the substring of <paramref name="haystack"/> defined by
        /// <paramref name="startIndex"/> and <paramref name="length"/> contains
        /// <paramref name="word"/> as a whole word, according to the specified
        /// <paramref name="comparison"/> and <paramref name="delimiters"/> options; otherwise,
        /// <see langword="false"/>. If <paramref name="word"/> is an empty string, the method
        /// returns <see langword="true"/>.
        /// </returns>
        public static bool ContainsWord(
            this string haystack,
            string word,
            StringComparison comparison,
            Delimiters delimiters,
            int startIndex,
            int length,
            char? customDelimiter)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));
            if (word is null)
                throw new ArgumentNullException(nameof(word));

            return haystack.DoIndexOfWord(word, startIndex, length, comparison, delimiters,
                customDelimiter) > -1;
        }

        /// <summary>
        /// Reports the zero-based index position of the specified whole word in this string.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">String that contains word to find.</param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <returns>
        /// The zero-based index position of the word if that string is found, or -1 if it is not.
        /// If value is Empty, the return value is 0.
        /// </returns>
        public static int IndexOfWord(this string haystack, string word, StringComparison comparison)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));

            return haystack.DoIndexOfWord(word, startIndex: 0, length: haystack.Length,
                comparison, Delimiters.Default, default);
        }

        /// <summary>
        /// Reports the zero-based index position of the specified whole word in this string.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">String that contains word to find.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <returns>
        /// The zero-based index position of the word if that string is found, or -1 if it is not.
        /// If value is Empty, the return value is 0.
        /// </returns>
        public static int IndexOfWord(
            this string haystack,
            string word,
            Delimiters delimiters,
            StringComparison comparison)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));

            return haystack.DoIndexOfWord(word, startIndex: 0, length: haystack.Length,
                comparison, delimiters, default);
        }

        /// <summary>
        /// Reports the zero-based index position of the specified whole word in this string when
        /// this string is considered as a substring starting at <paramref name="startIndex"/>.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">String that contains word to find.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="startIndex">
        /// The zero-based starting character position of a word in haystack that starts the search.
        /// </param>
        /// <returns>
        /// The zero-based index position of the word in <paramref name="haystack"/> (effectively,
        /// a substring starting at <paramref name="startIndex"/> and including the remainder of
        /// <paramref name="haystack"/>)  if that string is found, or -1 if it is not. If word is
        /// Empty, the return value is 0.
        /// </returns>
        public static int IndexOfWord(
            this string haystack,
            string word,
            Delimiters delimiters,
            StringComparison comparison,
            int startIndex)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));

            return haystack.DoIndexOfWord(word, startIndex, length: haystack.Length - startIndex,
                comparison, delimiters, default);
        }

        /// <summary>
        /// Reports the zero-based index position of the specified whole word in this string when
        /// this string is considered as a substring defined by <paramref name="startIndex"/> and
        /// <paramref name="length"/>.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">String that contains word to find.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="startIndex">
        /// The zero-based starting character position of a word in haystack that starts the search.
        /// </param>
        /// <param name="length">The number of characters in the haystack to search.</param>
        /// <returns>
        /// The zero-based index position of the word in <paramref name="haystack"/>  if that
        /// string is found, or -1 if it is not. If word is Empty, the return value is 0.
        /// </returns>
        public static int IndexOfWord(
            this string haystack,
            string word,
            Delimiters delimiters,
            StringComparison comparison,
            int startIndex,
            int length)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));

            return haystack.DoIndexOfWord(word, startIndex, length,
                comparison, delimiters, default);
        }

        /// <summary>
        /// Reports the zero-based index position of the specified whole word in this string when
        /// this string is considered as a substring defined by <paramref name="startIndex"/> and
        /// <paramref name="length"/>.
        /// </summary>
        /// <param name="haystack">String to examine with respect to word boundaries.</param>
        /// <param name="word">String that contains word to find.</param>
        /// <param name="delimiters">
        /// Specifies the character classes that demarcate (or mark the begin or end of) a word.
        /// </param>
        /// <param name="startIndex">
        /// The zero-based starting character position of a word in haystack that starts the search.
        /// </param>
        /// <param name="length">The number of characters in the haystack to search.</param>
        /// <param name="comparison">Controls case-sensitivity and linguistic cultural rules of the operation.</param>
        /// <param name="customDelimiter">Custom character to regard as a delimiter.</param>
        /// <returns>
        /// The zero-based index position of the word in <paramref name="haystack"/>  if that
        /// string is found, or -1 if it is not. If word is Empty, the return value is 0.
        /// </returns>
        public static int IndexOfWord(
            this string haystack,
            string word,
            Delimiters delimiters,
            int startIndex,
            int length,
            StringComparison comparison,
            char? customDelimiter) =>
            haystack.DoIndexOfWord(word, startIndex, length,
                comparison, delimiters, customDelimiter);

        internal static int DoIndexOfWord(
            this string haystack,
            string word,
            int startIndex,
            int length,
            StringComparison comparison,
            Delimiters delimiters,
            char? customDelimiter)
        {
            if (ValidateSubstringRangeArgs(haystack, word, startIndex, length))
            {
                if (delimiters.Has(Delimiters.UseRegexWordBoundary))
                {
                    return IndexOfWordRegex(haystack, word, startIndex, length, comparison,
                        delimiters.Has(Delimiters.Unicode), customDelimiter);
                }
                else
                {
                    return IndexOfWordImpl(haystack, word, startIndex, length,
                        comparison, delimiters, customDelimiter);
                }
            }

            return -1;
        }

        private static bool ValidateSubstringRangeArgs([NotNull] string haystack,
            [NotNull] string word, int startIndex, int length)
        {
            if (haystack is null)
                throw new ArgumentNullException(nameof(haystack));
            if (word is null)
                throw new ArgumentNullException(nameof(word));

            if (word.Length == 0)
                throw new ArgumentException("Value cannot be an empty string.", nameof(word));

            if (haystack.Length == 0 || length == 0)
                return false;

            if (word.Length > length)
                return false;

            if (startIndex < 0 || startIndex >= haystack.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex,
                    $"Value must be a valid starting character position in the haystack string " +
                    $"(i.e. be in the range [0-{haystack.Length - 1}] inclusive).");
            }

            if (length < 0)
            {
                throw new ArgumentOutOfRangeException(nameof(length), length,
                    "Value must be a valid substring length from startIndex" +
                    $" in the haystack string (i.e. be in the range [0-{haystack.Length - startIndex}] inclusive).");
            }

            if (length > haystack.Length - startIndex)
            {
                throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex,
                    "Value must be a valid starting character position in the haystack string.");
            }

            return true;
        }

        private static int IndexOfWordRegex(
            string haystack,
            string needle,
            int substrStartIndex,
            int substrLength,
            StringComparison comparison,
            bool unicode,
            char? customDelimiter)
        {
            RegexOptions regexOptions = RegexOptions.None;

            if (!unicode)
                regexOptions = RegexOptions.ECMAScript;

            switch (comparison)
            {
                case StringComparison.CurrentCultureIgnoreCase:
                    regexOptions = RegexOptions.IgnoreCase;
                    break;

                case StringComparison.InvariantCulture:
                    regexOptions = RegexOptions.CultureInvariant;
                    break;

                case StringComparison.InvariantCultureIgnoreCase:
                    regexOptions = RegexOptions.CultureInvariant | RegexOptions.IgnoreCase;
                    break;

                case StringComparison.OrdinalIgnoreCase:
                    regexOptions = RegexOptions.IgnoreCase;
                    break;

                default:
                    break;
            }

            string substr = haystack;
            if (substrStartIndex > 0 || substrLength != haystack.Length)
                substr = haystack.Substring(substrStartIndex, substrLength);

            string pattern;
            if (customDelimiter.HasValue)
            {
                string escapedCustomDelimiter = Regex.Escape(customDelimiter.Value.ToString());
                pattern = Invariant($"(?:\\b|{escapedCustomDelimiter})(?<w>{Regex.Escape(needle)})(?:\\b|{escapedCustomDelimiter})");
            }
            else
            {
                pattern = @"\b(?<w>" + Regex.Escape(needle) + @")\b";
            }

            Match match = Regex.Match(substr, pattern, regexOptions);
            if (!match.Success)
                return -1;

            return substrStartIndex + match.Groups["w"].Index;
        }

        private static int IndexOfWordImpl(
            string haystack,
            string needle,
            int substrStartIndex,
            int substrLength,
            StringComparison comparison,
            Delimiters delimiters,
            char? customDelimiter)
        {
            if (substrStartIndex == 0 && substrLength == haystack.Length && String.Equals(haystack, needle, comparison))
            {
                return 0;
            }

            char firstChar = needle[0];
            char lastChar = needle[needle.Length - 1];
            int substrEndIndex = substrStartIndex + substrLength;

            for (int i = substrStartIndex; i + needle.Length <= substrEndIndex; i++)
            {
                i = haystack.IndexOf(needle, i, substrEndIndex - i, comparison);
                if (i == -1 || i >= haystack.Length)
                    return -1;

                int endIndex = i + needle.Length;

                char? before;
                if (i == substrStartIndex)
                    before = delimiters.Has(Delimiters.RangeAdjacentChars) && substrStartIndex != 0 ? (char?)haystack[i - 1] : null;
                else
                    before = haystack[i - 1];

                char? after;
                if (endIndex == substrEndIndex)
                    after = delimiters.Has(Delimiters.RangeAdjacentChars) && substrEndIndex != haystack.Length ? (char?)haystack[substrEndIndex] : null;
                else
                    after = haystack[endIndex];

                if (IsDelimited(before, firstChar, lastChar, after, delimiters, customDelimiter))
                    return i;
            }

            return -1;
        }

        private static bool IsDelimited(
            char? beforeFirst,
            char first,
            char last,
            char? afterLast,
            Delimiters delimiters,
            char? customDelimiter)
        {
            bool result = true;

            if (beforeFirst != null)
            {
                if (delimiters.Has(Delimiters.WordBoundary))
                    result = IsWordBoundary(beforeFirst.Value, first) || beforeFirst.Value.IsDelimiter(delimiters, customDelimiter);
                else
                    result = beforeFirst.Value.IsDelimiter(delimiters, customDelimiter);

                if (!result)
                    return false;
            }

            if (afterLast != null)
            {
                if (delimiters.Has(Delimiters.WordBoundary))
                    result = IsWordBoundary(last, afterLast.Value) || afterLast.Value.IsDelimiter(delimiters, customDelimiter);
                else
                    result = afterLast.Value.IsDelimiter(delimiters, customDelimiter);
            }
            return result;
        }

        private static bool IsDelimiter(this char c, Delimiters delimiters, char? customDelimiter)
        {
            if (customDelimiter != null && customDelimiter.Value == c)
                return true;

            return c.IsDelimiter(delimiters);
        }

        private static bool IsDelimiter(this char c, Delimiters delimiters)
        {
            bool unicode = delimiters.Has(Delimiters.Unicode);

            if (delimiters.Has(Delimiters.WhiteSpace))
            {
                if (unicode && UnicodeCharacterClasses.IsWhitespaceChar(c))
                    return true;
                if (!unicode && EcmaScriptCharacterClasses.IsWhitespaceChar(c))
                    return true;
            }

            if (delimiters.Has(Delimiters.Punctuation) && char.IsPunctuation(c))
                return true;

            if (delimiters.Has(Delimiters.Digits))
            {
                if (unicode && char.IsDigit(c))
                    return true;
                if (!unicode && EcmaScriptCharacterClasses.IsDecimalDigitChar(c))
                    return true;
            }

            if (delimiters.Has(Delimiters.Symbols) && char.IsSymbol(c))
                return true;

            if (delimiters.Has(Delimiters.NonWord))
            {
                if (unicode && UnicodeCharacterClasses.IsNonWordChar(c))
                    return true;
                if (!unicode && EcmaScriptCharacterClasses.IsNonWordChar(c))
                    return true;
            }

            // NOTE: catch-all for all types of letters
            if (delimiters.Has(Delimiters.Letters))
            {
                if (char.IsLetter(c))
                    return true;
            }
            else
            {
                if (delimiters.Has(Delimiters.LowercaseLetters) && char.IsLower(c))
                    return true;

                if (delimiters.Has(Delimiters.UppercaseLetters) && char.IsUpper(c))
                    return true;

                if (delimiters.Has(Delimiters.OthercaseLetters))
                {
                    var cat = char.GetUnicodeCategory(c);

                    if (cat == UnicodeCategory.TitlecaseLetter ||
                        cat == UnicodeCategory.OtherLetter ||
                        cat == UnicodeCategory.ModifierLetter)
                    {
                        return true;
                    }
                }
            }

            if (delimiters.Has(Delimiters.ControlChars) && char.IsControl(c))
                return true;

            // No legit delimiters found
            return false;
        }

        private static bool IsWordBoundary(char left, char right)
        {
            bool rightIsWord = UnicodeCharacterClasses.IsWordChar(right);
            bool leftIsWord = UnicodeCharacterClasses.IsWordChar(left);
            return leftIsWord ^ rightIsWord;
        }
    }
}
