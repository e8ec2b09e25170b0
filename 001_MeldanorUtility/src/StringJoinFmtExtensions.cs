/*
 * Joins a sequence into one string by formatting each item with a composite format string, placing
 * a separator between items and an optional prefix and suffix around the whole result. The
 * overloads without a provider forward to the provider overloads, using the current culture or,
 * for the Inv names, the invariant culture. Each provider overload validates its arguments, walks
 * the source once, and puts the prefix before the first item and the suffix after the last, so an
 * empty source yields an empty string. Arguments come from a single-value function, a 2- or
 * 3-tuple, an object array, or a reused rented array filled by a callback.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility {
    public static class StringJoinFmtExtensions {

        #region StringJoinFmt

        /// <summary>
        /// Current-culture forwarding overloads. The provider is inserted before the format
        /// argument, which selects the overloads further down.
        /// </summary>
        public static String StringJoinFmt<T, TArg0>(this IEnumerable<T> source, String separator, String format, Func<T, TArg0> getArg0, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.CurrentCulture, format, getArg0, prefix, suffix);
        }

        public static String StringJoinFmt<T, TArg0, TArg1>(this IEnumerable<T> source, String separator, String format, Func<T, (TArg0 arg0, TArg1 arg1)> getArgs, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.CurrentCulture, format, getArgs, prefix, suffix);
        }

        public static String StringJoinFmt<T, TArg0, TArg1, TArg2>(this IEnumerable<T> source, String separator, String format, Func<T, (TArg0 arg0, TArg1 arg1, TArg2 arg2)> getArgs, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.CurrentCulture, format, getArgs, prefix, suffix);
        }

        public static String StringJoinFmt<T>(this IEnumerable<T> source, String separator, String format, Func<T, Object[]> getArgs, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.CurrentCulture, format, getArgs, prefix, suffix);
        }

        public static String StringJoinFmt<T>(this IEnumerable<T> source, String separator, String format, Int32 argCount, Action<T, Object[]> setArgs, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.CurrentCulture, format, argCount, setArgs, prefix, suffix);
        }

        /// <summary>
        /// Same forwarding, but fixed to CultureInfo.InvariantCulture, so the output does not vary
        /// with the thread's culture.
        /// </summary>
        public static String StringJoinFmtInv<T, TArg0>(this IEnumerable<T> source, String separator, String format, Func<T, TArg0> getArg0, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.InvariantCulture, format, getArg0, prefix, suffix);
        }

        public static String StringJoinFmtInv<T, TArg0, TArg1>(this IEnumerable<T> source, String separator, String format, Func<T, (TArg0 arg0, TArg1 arg1)> getArgs, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.InvariantCulture, format, getArgs, prefix, suffix);
        }

        public static String StringJoinFmtInv<T, TArg0, TArg1, TArg2>(this IEnumerable<T> source, String separator, String format, Func<T, (TArg0 arg0, TArg1 arg1, TArg2 arg2)> getArgs, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.InvariantCulture, format, getArgs, prefix, suffix);
        }

        public static String StringJoinFmtInv<T>(this IEnumerable<T> source, String separator, String format, Func<T, Object[]> getArgs, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.InvariantCulture, format, getArgs, prefix, suffix);
        }

        public static String StringJoinFmtInv<T>(this IEnumerable<T> source, String separator, String format, Int32 argCount, Action<T, Object[]> setArgs, String prefix = null, String suffix = null) {
            return source.StringJoinFmt(separator, CultureInfo.InvariantCulture, format, argCount, setArgs, prefix, suffix);
        }

        /// <summary>
        /// Example: items 1 and 2, separator ", ", format "&lt;{0}&gt;", prefix "[" and suffix "]"
        /// produce "[&lt;1&gt;, &lt;2&gt;]". With no items the result is "", not "[]".
        /// </summary>
        public static string StringJoinFmt<T, TArg0>(this IEnumerable<T> source, String separator, IFormatProvider provider, String format, Func<T, TArg0> getArg0, String prefix = null, String suffix = null) {
            if (source == null) {
                throw new ArgumentNullException(nameof(source));
            }
            if (provider == null) {
                throw new ArgumentNullException(nameof(provider));
            }
            if (format == null) {
                throw new ArgumentNullException(nameof(format));
            }
            if (getArg0 == null) {
                throw new ArgumentNullException(nameof(getArg0));
            }
            // A null separator joins items with nothing between them, while a null prefix or
            // suffix is simply skipped.
            if (separator == null) {
                separator = String.Empty;
            }
            var sb = new StringBuilder();
            //single pass, so that each item is produced only once
            var atFirst = true;
            foreach (var item in source) {
                // The atFirst flag chooses between the prefix and the separator, so the separator
                // only ever goes between items and the source needs no count or second pass.
                if (atFirst) {
                    if (prefix != null) {
                        sb.Append(prefix);
                    }
                    atFirst = false;
                } else {
                    sb.Append(separator);
                }
                var arg0 = getArg0(item);
                // Only one argument is supplied, so the format may refer only to {0}; a higher
                // placeholder index makes AppendFormat throw FormatException.
                sb.AppendFormat(provider, format, arg0);
            }
            // If atFirst is still true, the loop never ran, so the suffix is left out just like
            // the prefix.
            if (!atFirst && suffix != null) {
                sb.Append(suffix);
            }
            return sb.ToString();
        }

        public static String StringJoinFmt<T, TArg0, TArg1>(this IEnumerable<T> source, String separator, IFormatProvider provider, String format, Func<T, (TArg0 arg0, TArg1 arg1)> getArgs, String prefix = null, String suffix = null) {
            if (source == null) {
                throw new ArgumentNullException(nameof(source));
            }
            if (provider == null) {
                throw new ArgumentNullException(nameof(provider));
            }
            if (format == null) {
                throw new ArgumentNullException(nameof(format));
            }
            if (getArgs == null) {
                throw new ArgumentNullException(nameof(getArgs));
            }
            if (separator == null) {
                separator = String.Empty;
            }
            var sb = new StringBuilder();
            bool atFirst = true;
            foreach (var item in source) {
                if (atFirst) {
                    if (prefix != null) {
                        sb.Append(prefix);
                    }
                    atFirst = false;
                } else {
                    sb.Append(separator);
                }
                // The tuple returned for each item is deconstructed into {0} and {1} of the
                // format.
                var (arg0, arg1) = (getArgs(item));
                sb.AppendFormat(provider, format, arg0, arg1);
            }
            if (!atFirst && suffix != null) {
                sb.Append(suffix);
            }
            return sb.ToString();
        }

        public static String StringJoinFmt<T, TArg0, TArg1, TArg2>(this IEnumerable<T> source, String separator, IFormatProvider provider, String format, Func<T, (TArg0 arg0, TArg1 arg1, TArg2 arg2)> getArgs, String prefix = null, String suffix = null) {
            if (source == null) {
                throw new ArgumentNullException(nameof(source));
            }
            if (provider == null) {
                throw new ArgumentNullException(nameof(provider));
            }
            if (format == null) {
                throw new ArgumentNullException(nameof(format));
            }
            if (getArgs == null) {
                throw new ArgumentNullException(nameof(getArgs));
            }
            if (separator == null) {
                separator = String.Empty;
            }
            var sb = new StringBuilder();
            bool atFirst = true;
            foreach (var item in source) {
                if (atFirst) {
                    if (prefix != null) {
                        sb.Append(prefix);
                    }
                    atFirst = false;
                } else {
                    sb.Append(separator);
                }
                // Three-value variant: the tuple elements fill {0}, {1} and {2}.
                var (arg0, arg1, arg2) = (getArgs(item));
                sb.AppendFormat(provider, format, arg0, arg1, arg2);
            }
            if (!atFirst && suffix != null) {
                sb.Append(suffix);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The array returned by getArgs is passed as the whole argument list, so its length sets
        /// how many placeholders the format may use, and that length may differ from item to item.
        /// </summary>
        public static String StringJoinFmt<T>(this IEnumerable<T> source, string separator, IFormatProvider provider, String format, Func<T, Object[]> getArgs, String prefix = null, String suffix = null) {
            if (source == null) {
                throw new ArgumentNullException(nameof(source));
            }
            if (provider == null) {
                throw new ArgumentNullException(nameof(provider));
            }
            if (format == null) {
                throw new ArgumentNullException(nameof(format));
            }
            if (getArgs == null) {
                throw new ArgumentNullException(nameof(getArgs));
            }
            if (separator == null) {
                separator = String.Empty;
            }
            var sb = new StringBuilder();
            bool atFirst = true;
            foreach (var item in source) {
                if (atFirst) {
                    if (prefix != null) {
                        sb.Append(prefix);
                    }
                    atFirst = false;
                } else {
                    sb.Append(separator);
                }
                var args = (getArgs(item));
                sb.AppendFormat(provider, format, args);
            }
            if (!atFirst && suffix != null) {
                sb.Append(suffix);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Fills a single rented array per call instead of allocating one per item. setArgs writes
        /// each item's values into the same array before it is formatted, so any slot it leaves
        /// unwritten keeps the previous item's value.
        /// </summary>
        public static String StringJoinFmt<T>(this IEnumerable<T> source, string separator, IFormatProvider provider, String format, Int32 argCount, Action<T, Object[]> setArgs, String prefix = null, String suffix = null) {
            if (source == null) {
                throw new ArgumentNullException(nameof(source));
            }
            if (provider == null) {
                throw new ArgumentNullException(nameof(provider));
            }
            if (format == null) {
                throw new ArgumentNullException(nameof(format));
            }
            if (setArgs == null) {
                throw new ArgumentNullException(nameof(setArgs));
            }
            // argCount sizes the rented array and the capacity estimate, so it cannot be negative;
            // zero is allowed for formats with no placeholders.
            if (argCount < 0) {
                throw new ArgumentOutOfRangeException(nameof(argCount), argCount, "Value must be non-negative.");
            }
            if (separator == null) {
                separator = String.Empty;
            }
            //presize the StringBuilder when the item count is known
            var estStringSizePerItem = separator.Length + format.Length + (argCount * 5);
            StringBuilder sb;
            // Capacity example: separator ", " (2), format "{0}={1}" (7) and argCount 2 give 2 + 7
            // + 10 = 19 per item. Ten items plus prefix "[" and suffix "]" give 192, which is
            // rounded up to 256. Without a known count the builder starts at its default size.
            if (source.TryGetCount(out var count)) {
                sb = new StringBuilder(GetNextHighestPowerOf2(count * estStringSizePerItem + ((prefix?.Length ?? 0) + (suffix?.Length ?? 0))));
            } else {
                sb = new StringBuilder();
            }
            // The using block disposes the rental when the loop ends, including when setArgs or
            // formatting throws, so args must not be used after it.
            using (RentedNullableReferenceArray<Object> rented = RentedArray.RentNullableObjectArray(argCount, out Object[] args)) {
                //single pass, so that each item is produced only once
                var atFirst = true;
                foreach (var item in source) {
                    if (atFirst) {
                        if (prefix != null) {
                            sb.Append(prefix);
                        }
                        atFirst = false;
                    } else {
                        sb.Append(separator);
                    }
                    // setArgs runs before AppendFormat for every item, so formatting sees this
                    // item's values in the slots it wrote.
                    setArgs(item, args);
                    sb.AppendFormat(provider, format, args);
                }
                if (!atFirst && suffix != null) {
                    sb.Append(suffix);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Rounds up to a power of two by spreading the highest set bit of value - 1 into every
        /// lower bit and then adding 1. For example, 192 gives 191 (10111111), then 255, then 256.
        /// An exact power such as 256 returns itself, 1 returns 1, and 0 returns 0.
        /// </summary>
        private static Int32 GetNextHighestPowerOf2(Int32 value) {
            // Accepted range is 0 to Int32.MaxValue - 1; anything else throws
            // ArgumentOutOfRangeException.
            if (value < 0) {
                throw new ArgumentOutOfRangeException(nameof(value), value, "Value must be non-negative.");
            }
            if (value >= Int32.MaxValue) {
                throw new ArgumentOutOfRangeException(nameof(value), value, "Value must be less than Int32.MaxValue.");
            }
            var v = value - 1;
            v |= v >> 1;
            v |= v >> 2;
            v |= v >> 4;
            v |= v >> 8;
            v |= v >> 16;
            v = v + 1;
            return v;
        }

        #endregion

    }
}
