/*
 * Extension methods over arrays: presence checks, appending and joining into new arrays, in-place
 * sorting that returns the same instance, and thin index lookups over Array. They also cover first
 * and last element tests, prefix and suffix tests, copies of part of an array, and clearing. The
 * char-array prefix and suffix tests take either a case flag, which maps to Ordinal or
 * OrdinalIgnoreCase, or a StringComparison. Culture comparisons build a string from the matching
 * slice, while ordinal ones compare char by char through CharComparer. Concat2 fills its result
 * through Array2.Copy, and the one-argument Substring forwards to the two-argument one.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Meldanor.Utility.Reflection;

namespace Meldanor.Utility
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Returns true only when the array holds at least one non-null element; a null or empty
        /// array gives false. For a non-nullable value type no element is ever null, so any
        /// non-empty array gives true.
        /// </summary>
        public static bool IsSet<T>([NotNullWhen(true)] this T[]? array)
        {
            if (array is null)
                return false;

            if (array.Length == 0)
                return false;

            for (var i = 0; i < array.Length; i++)
            {
                if(!(array[i] is null))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike the generic overload, being non-null is not enough: each element goes through the
        /// string IsSet extension, and the first one that passes ends the scan with true.
        /// </summary>
        public static bool IsSet([NotNullWhen(true)] this string[]? strings)
        {
            if (strings is null)
                return false;

            if (strings.Length == 0)
                return false;

            for (var i = 0; i < strings.Length; i++)
            {
                if (strings[i].IsSet())
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Checks only the length, not the contents, so an array full of nulls counts as not empty
        /// here even though IsSet returns false for it.
        /// </summary>
        public static bool IsNullOrEmpty<T>([NotNullWhen(false)] this T[]? array) => array is null || array.Length == 0;

        /// <summary>
        /// Appends the item to the end of the array.
        /// </summary>
        public static T[] Append<T>(this T[] array, T newItem)
        {
            if (array is null)
                throw new ArgumentNullException(nameof(array));

            // Array.Resize allocates a longer array, copies the old items into it and rebinds only
            // the local parameter, so the caller's array keeps its old length and the returned
            // array must be used. Example: [1, 2].Append(3) returns a new [1, 2, 3].
            Array.Resize(ref array, array.Length + 1);
            array[array.Length - 1] = newItem;
            return array;
        }

        /// <summary>
        /// Concatenates the items of this array with the items of another array.
        /// </summary>
        public static T[] Concat2<T>(this T[] left, T[] right)
        {
            if (left is null)
                throw new ArgumentNullException(nameof(left));
            if (right is null)
                throw new ArgumentNullException(nameof(right));

            // The result is always a new array sized for both inputs. Left fills indexes 0 to
            // left.Length - 1 and right starts at offset left.Length, so [a, b] and [c] give [a,
            // b, c].
            var newArray = new T[left.Length + right.Length];
            Array2.Copy(left, newArray, 0);
            Array2.Copy(right, newArray, left.Length);
            return newArray;
        }

        /// <summary>
        /// Array.Sort sorts in place, so the input array itself is reordered; the same instance is
        /// returned only for chaining.
        /// </summary>
        public static T[] Sort<T>(this T[] array) where T : IComparable<T>
        {
            Array.Sort(array);
            return array;
        }

        public static T[] Sort<T>(this T[] array, int startIndex, int count) where T : IComparable<T>
        {
            Array.Sort(array, startIndex, count);
            return array;
        }

        /// <summary>
        /// This overload takes an explicit comparer, so unlike the other two Sort overloads T needs
        /// no IComparable constraint.
        /// </summary>
        public static T[] Sort<T>(this T[] array, int startIndex, int count, IComparer<T> comparer)
        {
            Array.Sort(array, startIndex, count, comparer);
            return array;
        }

        /// <summary>
        /// These overloads forward to Array.IndexOf and Array.LastIndexOf, which return -1 when the
        /// value is not found.
        /// </summary>
        public static int IndexOf<T>(this T[] array, T value) where T : IEquatable<T> => Array.IndexOf(array, value);
        public static int IndexOf<T>(this T[] array, T value, int startIndex) where T : IEquatable<T> => Array.IndexOf(array, value, startIndex);
        public static int IndexOf<T>(this T[] array, T value, int startIndex, int count) where T : IEquatable<T> => Array.IndexOf(array, value, startIndex, count);

        public static int LastIndexOf<T>(this T[] array, T value) where T : IEquatable<T> => Array.LastIndexOf(array, value);
        public static int LastIndexOf<T>(this T[] array, T value, int startIndex) where T : IEquatable<T> => Array.LastIndexOf(array, value, startIndex);
        public static int LastIndexOf<T>(this T[] array, T value, int startIndex, int count) where T : IEquatable<T> => Array.LastIndexOf(array, value, startIndex, count);
        /// <summary>
        /// Wraps the Func in a Predicate for Array.FindLastIndex, giving the index of the last
        /// matching element, or -1 when none matches.
        /// </summary>
        public static int LastIndexOf<T>(this T[] array, Func<T, bool> predicate) where T : IEquatable<T> => Array.FindLastIndex(array, new Predicate<T>(predicate));

        public static bool StartsWith<T>(this T[] array, T item) where T : IEquatable<T>
        {
            if (array is null)
                throw new ArgumentNullException(nameof(array));

            if (array.Length == 0)
                return false;

            var firstItem = array[0];
            // A reference-equal match returns at once, which also covers the item and the first
            // element both being null. The null check after it keeps Equals from being called on a
            // null item.
            if (ReferenceEquals(firstItem, item))
                return true;

            if (item is null || firstItem is null)
                return false;

            return item.Equals(firstItem);
        }

        public static bool EndsWith<T>(this T[] array, T item) where T : IEquatable<T>
        {
            if (array is null)
                throw new ArgumentNullException(nameof(array));

            if (array.Length == 0)
                return false;

            // Same equality steps as StartsWith, applied to the last element instead of the first.
            var lastItem = array[array.Length - 1];
            if (ReferenceEquals(lastItem, item))
                return true;

            if (item is null || lastItem is null)
                return false;

            return item.Equals(lastItem);
        }

        public static bool StartsWith(this char[] chars, char c, bool ignoreCase)
        {
            if (chars == null) throw new ArgumentNullException(nameof(chars));

            if (chars.Length == 0)
                return false;

            var chars0 = chars[0];
            // The single-char overloads leave case handling to CharComparer.Equals with the
            // ignoreCase flag; an empty array returns false before any comparison.
            return CharComparer.Equals(c, chars0, ignoreCase);
        }

        public static bool EndsWith(this char[] chars, char c, bool ignoreCase)
        {
            if (chars == null) throw new ArgumentNullException(nameof(chars));

            if (chars.Length == 0)
                return false;

            var last = chars[chars.Length - 1];
            return CharComparer.Equals(c, last, ignoreCase);
        }

        public static bool StartsWith(this char[] chars, string prefix, bool ignoreCase)
        {
            // The flag chooses only between ordinal comparisons, OrdinalIgnoreCase for true and
            // Ordinal for false, and never a culture comparison.
            return StartsWith(chars, prefix, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        public static bool StartsWith(this char[] chars, string prefix, StringComparison comparison)
        {
            if (chars is null) throw new ArgumentNullException(nameof(chars));
            if (prefix is null) throw new ArgumentNullException(nameof(prefix));

            // A prefix longer than the array can never match. An empty prefix matches any array,
            // including an empty one, since 0 < 0 is false and the next check returns true.
            if (chars.Length < prefix.Length)
                return false;

            if (prefix.Length == 0)
                return true;

            switch (comparison)
            {
                case StringComparison.CurrentCultureIgnoreCase:
                case StringComparison.CurrentCulture:
                case StringComparison.InvariantCulture:
                case StringComparison.InvariantCultureIgnoreCase:
                    // Culture comparisons copy the first prefix.Length chars into a string and
                    // compare that slice with the prefix. For example, "Hello" and "he" with
                    // CurrentCultureIgnoreCase compares "He" with "he".
                    return string.Equals(new string(chars, 0, prefix.Length), prefix, comparison);
                case StringComparison.Ordinal:
                    {
                        // Stops at the first mismatching position; the earlier length check keeps
                        // chars[i] within range.
                        for (var i = 0; i < prefix.Length; i++)
                        {
                            if (!CharComparer.Ordinal.Equals(chars[i], prefix[i]))
                                return false;
                        }

                        return true;
                    }
                case StringComparison.OrdinalIgnoreCase:
                    {
                        for (var i = 0; i < prefix.Length; i++)
                        {
                            if (!CharComparer.OrdinalIgnoreCase.Equals(chars[i], prefix[i]))
                                return false;
                        }

                        return true;
                    }
                default:
                    // Any value other than the six StringComparison members handled above lands
                    // here and throws.
                    throw EnumArgumentException.New(comparison, nameof(comparison));
            }
        }

        public static bool EndsWith(this char[] chars, string suffix, bool ignoreCase)
        {
            return EndsWith(chars, suffix, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
        }

        public static bool EndsWith(this char[] chars, string suffix, StringComparison comparison)
        {
            if (chars is null) throw new ArgumentNullException(nameof(chars));
            if (suffix is null) throw new ArgumentNullException(nameof(suffix));

            if (chars.Length < suffix.Length)
                return false;

            if (suffix.Length == 0)
                return true;

            // len is the index where the suffix would begin. For "Hello" and "lo", len is 5 - 2 =
            // 3, and the culture branch compares new string(chars, 3, 2), which is "lo", with the
            // suffix.
            var len = chars.Length - suffix.Length;
            var count = suffix.Length;

            switch (comparison)
            {
                case StringComparison.CurrentCultureIgnoreCase:
                case StringComparison.CurrentCulture:
                case StringComparison.InvariantCulture:
                case StringComparison.InvariantCultureIgnoreCase:
                    return string.Equals(new string(chars, len, count), suffix, comparison);

                case StringComparison.Ordinal:
                case StringComparison.OrdinalIgnoreCase:
                    {
                        var ignoreCase = comparison == StringComparison.OrdinalIgnoreCase;
                        for (var i = 0; i < suffix.Length; i++)
                        {
                            // Walks both sequences from their ends: at i = 0 it pairs
                            // chars[chars.Length - 1] with suffix[suffix.Length - 1]. Both indexes
                            // stay in range because chars is at least as long as suffix.
                            var index = (chars.Length - 1) - i;
                            var suffixIndex = suffix.Length - 1 - i;

                            if (ignoreCase)
                            {
                                if (!CharComparer.OrdinalIgnoreCase.Equals(chars[index], suffix[suffixIndex]))
                                    return false;
                            }
                            else
                            {
                                if (!CharComparer.Ordinal.Equals(chars[index], suffix[suffixIndex]))
                                    return false;
                            }
                        }

                        return true;
                    }

                default:
                    throw EnumArgumentException.New(comparison, nameof(comparison));
            }
        }

        /// <summary>
        /// Same as <see cref="string.Substring(int)" />
        /// </summary>
        public static T[] Substring<T>(this T[] array, int startIndex)
        {
            if (array is null) throw new ArgumentNullException(nameof(array));

            // The length runs from startIndex to the end, so five items with startIndex 2 give a
            // copy of three items; startIndex is passed on unchecked to the two-argument overload.
            return Substring(array, startIndex, array.Length - startIndex);
        }

        /// <summary>
        /// Same as <see cref="string.Substring(int, int)" />
        /// </summary>
        public static T[] Substring<T>(this T[] array, int startIndex, int length)
        {
            Validate.CollectionArguments(array, nameof(array), startIndex, nameof(startIndex), length, nameof(length), false);

            // The result is a new array of length items copied from startIndex onward; the source
            // array is left unchanged.
            var substring = new T[length];
            Array.Copy(array, startIndex, substring, 0, length);
            return substring;
        }

        public static void Clear2<T>(this T[] array)
        {
            if (array is null) throw new ArgumentNullException(nameof(array));

            var length = array.Length;
            if (length == 0)
                return;

            // Arrays shorter than the per-type threshold read from GenericTypeInfoCache are
            // cleared by assigning default to each slot, and longer ones use Array.Clear; both
            // leave every element at default(T).
            var clearThreshold = GenericTypeInfoCache<T>.ArrayClearThreshold;

            if (length < clearThreshold)
            {
                for (var i = 0; i < length; i++)
                {
                    array[i] = default!;
                }
            }
            else
            {
                Array.Clear(array, 0, length);
            }
        }
    }
}
