using System;

namespace Meldanor.Utility
{
    /// <summary>
    /// The character classes that mark the start or end of a word (see StringWordExtensions).
    /// </summary>
    [Flags]
    public enum Delimiters
    {
        /// <summary>White space.</summary>
        WhiteSpace = 1 << 0,
        /// <summary>Punctuation characters.</summary>
        Punctuation = 1 << 1,
        /// <summary>Decimal digits.</summary>
        Digits = 1 << 2,
        /// <summary>Symbol characters.</summary>
        Symbols = 1 << 3,
        /// <summary>Any non-word character (regex <c>\W</c>).</summary>
        NonWord = 1 << 4,
        /// <summary>Any letter.</summary>
        Letters = 1 << 5,
        /// <summary>Lowercase letters.</summary>
        LowercaseLetters = 1 << 6,
        /// <summary>Uppercase letters.</summary>
        UppercaseLetters = 1 << 7,
        /// <summary>Titlecase, modifier and other letters.</summary>
        OthercaseLetters = 1 << 8,
        /// <summary>Control characters.</summary>
        ControlChars = 1 << 9,
        /// <summary>Use the .NET (Unicode) character classes instead of the ECMAScript ones.</summary>
        Unicode = 1 << 10,
        /// <summary>A change between word and non-word characters also delimits.</summary>
        WordBoundary = 1 << 11,
        /// <summary>Look at the characters just outside the searched range.</summary>
        RangeAdjacentChars = 1 << 12,
        /// <summary>Search with a regular expression and its <c>\b</c> word boundary.</summary>
        UseRegexWordBoundary = 1 << 13,

        /// <summary>White space and punctuation.</summary>
        Default = WhiteSpace | Punctuation,
    }

    /// <summary>Regex character classes in .NET (Unicode) mode.</summary>
    internal static class UnicodeCharacterClasses
    {
        /// <summary>Regex <c>\s</c>.</summary>
        public static bool IsWhitespaceChar(char c) => char.IsWhiteSpace(c);

        /// <summary>Regex <c>\w</c>: letters, non-spacing marks, decimal digits and connector punctuation.</summary>
        public static bool IsWordChar(char c)
        {
            switch (char.GetUnicodeCategory(c))
            {
                case System.Globalization.UnicodeCategory.UppercaseLetter:
                case System.Globalization.UnicodeCategory.LowercaseLetter:
                case System.Globalization.UnicodeCategory.TitlecaseLetter:
                case System.Globalization.UnicodeCategory.ModifierLetter:
                case System.Globalization.UnicodeCategory.OtherLetter:
                case System.Globalization.UnicodeCategory.NonSpacingMark:
                case System.Globalization.UnicodeCategory.DecimalDigitNumber:
                case System.Globalization.UnicodeCategory.ConnectorPunctuation:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>Regex <c>\W</c>.</summary>
        public static bool IsNonWordChar(char c) => !IsWordChar(c);
    }

    /// <summary>Regex character classes in ECMAScript mode.</summary>
    internal static class EcmaScriptCharacterClasses
    {
        /// <summary><c>[ \f\n\r\t\v]</c></summary>
        public static bool IsWhitespaceChar(char c) => c == ' ' || c == '\f' || c == '\n' || c == '\r' || c == '\t' || c == '\v';

        /// <summary><c>[0-9]</c></summary>
        public static bool IsDecimalDigitChar(char c) => c >= '0' && c <= '9';

        /// <summary>Not <c>[a-zA-Z0-9_]</c>.</summary>
        public static bool IsNonWordChar(char c) => !((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || IsDecimalDigitChar(c) || c == '_');
    }
}
