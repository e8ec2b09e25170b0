/*
 * Cuts pieces out of strings by position or by delimiter. It can also compare a stretch of one
 * string with another, character by character. The shorter GetSubstringBetween overloads chain
 * into the five-argument one, using ordinal comparison and a required end delimiter. With clamp
 * set to false, Left, Right and Mid pass their bounds straight to Substring, which throws when
 * they fall outside the string.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
	public static class StringSubstringExtensions
	{
		#region Methods

		public static bool SubstringEquals(this string value, int index, string match, bool ignoreCase = false)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (match == null)
				throw new ArgumentNullException(nameof(match));

			// checkLength is the exclusive end of the compared range: for "abcdef", index 2 and
			// match "cd", it is 4, so value[2] and value[3] are compared.
			var checkLength = index + match.Length;
			if (index < 0 || checkLength > value.Length)
				throw new ArgumentOutOfRangeException(nameof(index), index, "Value cannot be less than zero or specify a substring range that exceeds the length of the parent string (when combined with the match argument's length).");

			var c1 = index;
			var c2 = 0;
			while (c1 < checkLength)
			{
				var ch1 = value[c1];
				var ch2 = match[c2];
				// Case folding uses ToUpperInvariant on each character, so no culture rules apply.
				if (ignoreCase)
				{
					ch1 = char.ToUpperInvariant(ch1);
					ch2 = char.ToUpperInvariant(ch2);
				}
				if (ch1 != ch2)
				{
					return false;
				}
				c1++;
				c2++;
			}

			return true;
		}

		/// <summary>
		/// Compliments Strings.Mid() for LINQPad
		/// </summary>
		/// <param name="value"></param>
		/// <param name="startDelimiter"></param>
		/// <param name="endDelimiter"></param>
		/// <returns></returns>
		public static string GetSubstringBetween(this string value, string startDelimiter, string endDelimiter)
		{
			return GetSubstringBetween(value, startDelimiter, endDelimiter, StringComparison.Ordinal);
		}

		/// <summary>
		/// Compliments Strings.Mid() for LINQPad
		/// </summary>
		/// <param name="value"></param>
		/// <param name="startDelimiter"></param>
		/// <param name="endDelimiter"></param>
		/// <param name="comparisonType"></param>
		/// <returns></returns>
		public static string GetSubstringBetween(this string value, string startDelimiter, string endDelimiter, StringComparison comparisonType)
		{
			return GetSubstringBetween(value, startDelimiter, endDelimiter, comparisonType, false);
		}

		/// <summary>
		/// Compliments Strings.Mid() for LINQPad
		/// </summary>
		/// <param name="value"></param>
		/// <param name="startDelimiter"></param>
		/// <param name="endDelimiter"></param>
		/// <param name="comparisonType"></param>
		/// <param name="endDelimiterIsOptional"></param>
		/// <returns></returns>
		public static string? GetSubstringBetween(this string value, string startDelimiter, string? endDelimiter, StringComparison comparisonType, bool endDelimiterIsOptional)
		{
			if (value == null)
				return null;

			if (value.Length == 0)
				return string.Empty;

			int start;
			// A null start delimiter means the result starts at index 0; below, a null end
			// delimiter means it runs to the end.
			if (startDelimiter == null)
				start = 0;
			else
			{
				start = value.IndexOf(startDelimiter, comparisonType);
				if (start == -1)
					return null;

				// start points just past the delimiter: for "a[b]c" with "[", IndexOf gives 1 and
				// start becomes 2.
				start += startDelimiter.Length;
			}

			int end;
			if (endDelimiter == null)
				end = value.Length;
			else
			{
				// The end delimiter is searched only from start onward, so it cannot overlap the
				// start delimiter. For "a[b]c" with "]", the end delimiter is found at 3 and the
				// result is "b".
				end = value.IndexOf(endDelimiter, start, comparisonType);
				if (end == -1)
				{
					// A missing end delimiter gives null, unless it is optional; then the rest of
					// the string is returned.
					if (!endDelimiterIsOptional)
						return null;

					end = value.Length;
				}
			}

			return value.Substring(start, end - start);
		}

		public static string Left(this string value, int count, bool clamp = true)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (clamp)
			{
				if (count > value.Length)
					count = value.Length;
				else if (count < 0)
					count = 0;
			}

			return value.Substring(0, count);
		}

		public static string Right(this string value, int count, bool clamp = true)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (clamp)
			{
				// A negative count gives an empty string. For "hello".Right(3), start is 5 - 3 = 2
				// and the result is "llo".
				if (count > value.Length)
					count = value.Length;
				else if (count < 0)
					return string.Empty;
			}

			int start = value.Length - count;
			return value.Substring(start, count);
		}

		public static string Mid(this string value, int startIndex, int signedCount, bool clamp = true)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			int start, end, count;
			// A negative signedCount takes the characters that end at startIndex. For example,
			// "abcdef".Mid(4, -2) covers indexes 2 to 3 and gives "cd". A positive count runs
			// forward from startIndex.
			if (signedCount < 0)
			{
				int absCount = Math.Abs(signedCount);
				start = startIndex - absCount;
				end = startIndex;
			}
			else if (signedCount > 0)
			{
				start = startIndex;
				end = startIndex + signedCount;
			}
			else
				return string.Empty;

			// Clamping trims the range to the string, and returns an empty string when start lies
			// past the end or end lies before 0.
			if (clamp)
			{
				if (start < 0)
					start = 0;
				else if (start > value.Length)
					return string.Empty;

				if (end < 0)
					return string.Empty;
				else if (end > value.Length)
					end = value.Length;
			}

			count = end - start;
			return value.Substring(start, count);
		}

		#endregion Methods
	}
}
