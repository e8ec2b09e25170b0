/*
 * Replaces delimited placeholder names in a format string with looked-up values, in one streaming
 * pass and without building a node tree. Every overload funnels into the TextReader/Func overload,
 * which runs a small state machine over the characters. The dictionary overloads wrap their
 * dictionary in a DictionaryValueGetter, whose GetValue applies the missing-key and null rules. A
 * doubled start delimiter writes one literal start delimiter. With the default '<' and '>', "Hi
 * <name>, <<3" with name=Ann gives "Hi Ann, <3".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text;

namespace Meldanor.Utility
{
    public static class StringPlaceholderFormatter
    {
        public static string FormatPlaceholders (this string format, bool allowNullValues, Func<string, string?> getValue)
            => FormatPlaceholders (format, '<', '>', allowNullValues, getValue);
        /// <summary>
        /// A capacity hint of twice the format length leaves room for expansion, so the builder
        /// seldom has to grow.
        /// </summary>
        public static string FormatPlaceholders (this string format, char startDelimiter, char endDelimiter, bool allowNullValues, Func<string, string?> getValue)
        {
            if (format == null)
                throw new ArgumentNullException (nameof (format));
            using var reader = new StringReader (format);
            return reader.FormatPlaceholders (format.Length * 2, startDelimiter, endDelimiter, allowNullValues, getValue);
        }

        public static string FormatPlaceholders (this string format, bool allowNullValues, bool allowMissingKeys, IDictionary<string, string> values)
            => FormatPlaceholders (format, '<', '>', allowNullValues, allowMissingKeys, values);
        /// <summary>
        /// This read-only overload passes true for allowNullValues. When allowMissingKeys is true,
        /// a missing key therefore renders as nothing; when it is false, a missing key throws
        /// KeyNotFoundException.
        /// </summary>
        public static string FormatPlaceholders (this string format, bool allowMissingKeys, IReadOnlyDictionary<string, string> roValues)
            => FormatPlaceholders (format, '<', '>', true, allowMissingKeys, roValues);
        public static string FormatPlaceholders (this string format, bool allowNullValues, bool allowMissingKeys, IReadOnlyDictionary<string, string> roValues)
            => FormatPlaceholders (format, '<', '>', allowNullValues, allowMissingKeys, roValues);
        public static string FormatPlaceholders (this string format, char startDelimiter, char endDelimiter, bool allowNullValues,
                                                 bool allowMissingKeys, IDictionary<string, string> values)
        {
            if (format == null)
                throw new ArgumentNullException (nameof (format));
            using var reader = new StringReader (format);
            return reader.FormatPlaceholders (format.Length * 2, startDelimiter, endDelimiter, allowNullValues, allowMissingKeys, values);
        }

        public static string FormatPlaceholders (this string format, char startDelimiter, char endDelimiter, bool allowNullValues,
                                                 bool allowMissingKeys, IReadOnlyDictionary<string, string> roValues)
        {
            if (format == null)
                throw new ArgumentNullException (nameof (format));
            using var reader = new StringReader (format);
            return reader.FormatPlaceholders (format.Length * 2, startDelimiter, endDelimiter, allowNullValues, allowMissingKeys, roValues);
        }

        public static string FormatPlaceholders (this TextReader reader, int temporaryBufferLength,
                                                 char startDelimiter, char endDelimiter, bool allowNullValues, bool allowMissingKeys, IDictionary<string, string> values)
        {
            // The same allowNullValues flag feeds both the getter and the formatter. When it is
            // false, a missing key yields "" instead of null, so the formatter's null check is not
            // tripped.
            var valueGetter = new RWDictionaryValueGetter (values, allowMissingKeys, allowNullValues);
            return reader.FormatPlaceholders (temporaryBufferLength, startDelimiter, endDelimiter, allowNullValues, valueGetter.GetValue);
        }

        public static string FormatPlaceholders (this TextReader reader, int temporaryBufferLength,
                                                 char startDelimiter, char endDelimiter, bool allowNullValues, bool allowMissingKeys,
                                                 IReadOnlyDictionary<string, string> roValues)
        {
            var valueGetter = new RODictionaryValueGetter (roValues, allowMissingKeys, allowNullValues);
            return reader.FormatPlaceholders (temporaryBufferLength, startDelimiter, endDelimiter, allowNullValues, valueGetter.GetValue);
        }
        
        /// <summary>
        /// Reads one character per step and switches on state. OutsideExpression copies text;
        /// OnOpenBracket decides between an escaped start delimiter and the first character of a
        /// name; InsideExpression gathers the name up to the end delimiter and then asks getValue.
        /// An end delimiter outside an expression is copied as ordinary text. End of input is
        /// accepted only outside an expression; anywhere else it throws FormatException.
        /// </summary>
        public static string FormatPlaceholders (this TextReader reader, int temporaryBufferLength,
                                                 char startDelimiter, char endDelimiter, bool allowNullValues, Func<string, string?> getValue)
        {
            if (reader == null)
                throw new ArgumentNullException (nameof (reader));
            if (getValue == null)
                throw new ArgumentNullException (nameof (getValue));

            // Non-positive lengths fall back to the builder's default capacity.
            var outputBuilder = temporaryBufferLength > 0 ? new StringBuilder (temporaryBufferLength) : new StringBuilder ();
            var textNameBuilder = new StringBuilder ();
            int n;

            State state = State.OutsideExpression;
            do
            {
                switch (state)
                {
                    case State.OutsideExpression:
                    {
                        n = reader.Read ();
                        if (n == -1)
                            state = State.End;
                        else if (n == startDelimiter)
                            state = State.OnOpenBracket;
                        else
                            outputBuilder.Append ((char)n);
                        break;
                    }
                    case State.OnOpenBracket:
                    {
                        n = reader.Read ();
                        if (n == -1)
                            throw new FormatException ("Expected a character but encountered EOF.");
                        if (n == startDelimiter)
                        {
                            outputBuilder.Append (startDelimiter);
                            state = State.OutsideExpression;
                        }
                        else
                        {
                            textNameBuilder.Append ((char)n);
                            state = State.InsideExpression;
                        }
                        break;
                    }
                    case State.InsideExpression:
                    {
                        n = reader.Read ();
                        if (n == -1)
                            throw new FormatException ("Expected a character but encountered EOF.");
                        if (n == startDelimiter)
                            throw new FormatException ("Expected a non-start character or end-character but encountered a start character.");
                        if (n == endDelimiter)
                        {
                            var name = textNameBuilder.ToString ();
                            var value = getValue (name);
                            // Null is rejected only when allowNullValues is false; otherwise
                            // Append(null) adds nothing.
                            if (!allowNullValues && value == null)
                                throw new InvalidOperationException ($"Null value was returned for the placeholder name \"{name}\".");
                            outputBuilder.Append (value);
                            // The name buffer is cleared so the next placeholder starts empty.
                            textNameBuilder.Length = 0;
                            state = State.OutsideExpression;
                        }
                        else
                        {
                            textNameBuilder.Append ((char)n);
                        }
                        break;
                    }
                    // State.End is never switched on, because the loop exits as soon as it is set.
                    default:
                        throw new InvalidOperationException ("Invalid state.");
                }
            } while (state != State.End);
            
            return outputBuilder.ToString ();
        }

        private enum State
        {
            OutsideExpression,
            OnOpenBracket,
            InsideExpression,
            End
        }

        /// <summary>
        /// IDictionary&lt;,&gt; does not extend IReadOnlyDictionary&lt;,&gt;, so each dictionary
        /// kind needs its own lookup subclass.
        /// </summary>
        private sealed class RWDictionaryValueGetter : DictionaryValueGetter
        {
            private readonly IDictionary<string, string> dictionary;
            
            public RWDictionaryValueGetter (IDictionary<string, string> dictionary, bool allowMissingKeys, bool allowNullValues)
                : base (allowMissingKeys, allowNullValues)
            {
                this.dictionary = dictionary;
            }

            protected override bool TryGetValue (string name, [NotNullWhen (true)] out string? value)
                => dictionary.TryGetValue (name, out value);
        }
        
        private sealed class RODictionaryValueGetter : DictionaryValueGetter
        {
            private readonly IReadOnlyDictionary<string, string> dictionary;

            public RODictionaryValueGetter (IReadOnlyDictionary<string, string> dictionary, bool allowMissingKeys, bool allowNullValues)
                : base (allowMissingKeys, allowNullValues)
            {
                this.dictionary = dictionary;
            }

            protected override bool TryGetValue (string name, [NotNullWhen (true)] out string? value)
                => dictionary.TryGetValue (name, out value);
        }
        
        /// <summary>
        /// Adapts a dictionary to the Func&lt;string, string?&gt; the formatter takes. A found key
        /// returns its stored value, and a stored null is left to the formatter's null check. A
        /// missing key returns null or "" (chosen by allowNullValues) when allowMissingKeys is
        /// true, and throws KeyNotFoundException otherwise. Subclasses supply only the lookup.
        /// </summary>
        private abstract class DictionaryValueGetter
        {
            protected readonly bool allowMissingKeys;
            protected readonly bool allowNullValues;

            protected DictionaryValueGetter (bool allowMissingKeys, bool allowNullValues)
            {
                this.allowMissingKeys = allowMissingKeys;
                this.allowNullValues = allowNullValues;
            }
        
            public string? GetValue (string name)
            {
                if (TryGetValue (name, out var value))
                    return value;
                if (allowMissingKeys)
                    return allowNullValues? null : String.Empty;
                throw new KeyNotFoundException ($"Placeholder name \"{name}\" was not found.");
            }

            protected abstract bool TryGetValue (string name, [NotNullWhen (true)] out string? value);
        }
    }
}
