/*
 * Builds and tests argument exceptions for common parameter checks: strings that must hold
 * non-whitespace text, enum values, values inside a half-open range, and start-plus-count ranges
 * over strings or collections. Each IsInvalid method follows a try-pattern: it either returns true
 * and hands out a ready-made ArgumentException (or subclass) for the caller to throw, or returns
 * false with a null exception, so a caller can write if (ArgEx.IsInvalid(x, nameof(x), out var
 * ex)) throw ex;. The string check routes through New, which picks the exception type from what is
 * wrong with the text. ValidatedNotNullAttribute is a bare marker attribute with no members,
 * placed on the checked parameters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    /// <summary>
    /// Only parameters may carry the attribute, at most once each, and overrides do not inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = false)]
    public sealed class ValidatedNotNullAttribute : Attribute
    {
        public ValidatedNotNullAttribute()
        { }
    }

    public static class ArgEx
    {
        /// <summary>
        /// Chooses the exception from how the string fails. Null gives ArgumentNullException; ""
        /// and "   " give ArgumentException with distinct messages. Any other text reaches the last
        /// branch, which treats the string as well formed but rejected and returns
        /// ArgumentOutOfRangeException carrying the value itself.
        /// </summary>
        public static ArgumentException New ([ValidatedNotNull] string? invalidValue, string paramName)
        {
            if (invalidValue == null)
                return new ArgumentNullException (paramName);
            else if (invalidValue.Length == 0)
                return new ArgumentException ("String argument value cannot be null, empty or whitespace. An empty string was provided.", paramName);
            else if (string.IsNullOrWhiteSpace (invalidValue))
                return new ArgumentException ("String argument value cannot be null, empty or whitespace. A non-empty whitespace string was provided.", paramName);
            return new ArgumentOutOfRangeException (paramName, invalidValue, "Non-empty/non-whitespace string argument value is invalid.");
        }

        /// <summary>
        /// Returns true for null, empty or whitespace-only text, together with the exception New
        /// builds for it. NotNullWhen(false) on the value lets the compiler treat it as non-null
        /// after a false result.
        /// </summary>
        public static bool IsInvalid ([ValidatedNotNull] [NotNullWhen (false)] string? potentiallyInvalidValue,
                                      string paramName, [NotNullWhen (true)] out ArgumentException? exception)
        {
            if (potentiallyInvalidValue == null || potentiallyInvalidValue.Length == 0 || string.IsNullOrWhiteSpace (potentiallyInvalidValue))
            {
                exception = New (potentiallyInvalidValue, paramName);
                return true;
            }
            exception = null;
            return false;
        }

        /// <summary>
        /// Validity is decided entirely by EnumTraits&lt;TEnum&gt;.IsValid. A rejected value yields
        /// an EnumArgumentException&lt;TEnum&gt; tagged "Undefined".
        /// </summary>
        public static bool IsInvalid<TEnum> (TEnum enumValue, string paramName, [NotNullWhen (true)] out ArgumentException? ex)
            where TEnum : struct, Enum
        {
            if (EnumTraits<TEnum>.IsValid (enumValue))
            {
                ex = null;
                return false;
            }
            ex = new EnumArgumentException<TEnum> (paramName, "Undefined", enumValue);
            return true;
        }

        /// <summary>
        /// Checks the half-open range [inclusiveMin, exclusiveMax). With min 1 and max 10, the
        /// values 1 and 9 pass, while 0 and 10 fail. Null passes only when allowNull is true. Only
        /// the value's CompareTo is used and the bounds are never compared with each other, so if
        /// min &gt;= max every non-null value fails.
        /// </summary>
        public static bool IsInvalid<T> ([ValidatedNotNull] T? value, string paramName, T inclusiveMin, T exclusiveMax,
                                         [NotNullWhen (true)] out ArgumentException? ex, bool allowNull = false)
            where T : IComparable<T>
        {
            // The is object pattern tests for null without calling any == overload, and it works
            // for both reference types and nullable value types.
            if (value is object)
            {
                if (value.CompareTo (inclusiveMin) < 0 || value.CompareTo (exclusiveMax) >= 0)
                {
                    var message = StringFormatExtensions.Fmt ("Value {0} must be greater-than or equal-to {1} and must be less than {2}.", value, inclusiveMin, exclusiveMax);
                    ex = new ArgumentOutOfRangeException (paramName, value, message);
                    return true;
                }
            }
            else
            {
                if (allowNull == false)
                {
                    ex = new ArgumentNullException (paramName);
                    return true;
                }
            }
            ex = null;
            return false;
        }

        /// <summary>
        /// Checks that value.Substring(index, length) would stay in range. It tests null, then
        /// index, then length, in that order, so the first failing parameter is the one named in
        /// the exception. Index may equal the string length (an empty tail). For "abc", index 3
        /// with length 0 passes, while index 2 with length 2 fails because the exclusive end 4
        /// exceeds 3.
        /// </summary>
        public static bool IsInvalidSubstring ([ValidatedNotNull] [NotNullWhen (false)] string? value, int index, int length,
                                               [NotNullWhen (true)] out ArgumentException? ex,
                                               string valueParamName = "value",
                                               string indexParamName = "startIndex",
                                               string lengthParamName = "length")
        {
            if (value == null)
            {
                ex = new ArgumentNullException (valueParamName);
                return true;
            }

            if (index < 0)
            {
                ex = new ArgumentOutOfRangeException (indexParamName, index, "Value cannot be less-than zero.");
                return true;
            }

            if (index > value.Length)
            {
                ex = new ArgumentOutOfRangeException (indexParamName, index,
                                                      StringFormatExtensions.Fmt ("Index value ({0:N0}) exceeds the length of the string ({1:N0}).", index, value.Length));
                return true;
            }

            if (length < 0)
            {
                ex = new ArgumentOutOfRangeException (lengthParamName, length, "Value cannot be less-than zero.");
                return true;
            }

            // Summing in long keeps index + length from overflowing int. For example, index 5 plus
            // length int.MaxValue would otherwise wrap negative and slip past the bound check.
            var last = (long)index + length; // exclusive
            if (last > value.Length)
            {
                ex = new ArgumentOutOfRangeException (lengthParamName, length,
                                                      StringFormatExtensions.Fmt ("The substring's exclusive upper-bound (end index + 1) ({0:N0}) exceeds the length of the string ({1:N0}).", last, value.Length));
                return true;
            }

            ex = null;
            return false;
        }

        /// <summary>
        /// Runs the same ordered checks as IsInvalidSubstring against the collection's Count. With
        /// Count 4, index 4 and count 0 pass, but index 1 and count 4 fail because 1 + 4 = 5 &gt;
        /// 4. The null check still runs although the parameter type is not nullable.
        /// </summary>
        public static bool IsInvalidRange<T> ([ValidatedNotNull] IReadOnlyCollection<T> collection, int index, int count, [NotNullWhen (true)] out ArgumentException? ex,
                                              string collectionParamName = "buffer",
                                              string indexParamName = "index",
                                              string lengthParamName = "count")
        {
            if (collection == null)
            {
                ex = new ArgumentNullException (collectionParamName);
                return true;
            }

            if (index < 0)
            {
                ex = new ArgumentOutOfRangeException (indexParamName, index, "Value cannot be less-than zero.");
                return true;
            }

            // Count is read once, so every bound check below compares against the same size.
            int n = collection.Count;
            if (index > n)
            {
                ex = new ArgumentOutOfRangeException (indexParamName, index,
                                                      StringFormatExtensions.Fmt ("Index value ({0:N0}) exceeds the size of the collection ({1:N0}).", index, n));
                return true;
            }

            if (count < 0)
            {
                ex = new ArgumentOutOfRangeException (lengthParamName, count, "Value cannot be less-than zero.");
                return true;
            }

            var last = (long)index + count; // exclusive
            if (last > n)
            {
                ex = new ArgumentOutOfRangeException (lengthParamName, count,
                                                      StringFormatExtensions.Fmt ("The range's exclusive upper-bound (end index + 1) ({0:N0}) exceeds the size of the collection ({1:N0}).", last, n));
                return true;
            }

            ex = null;
            return false;
        }
    }
}
