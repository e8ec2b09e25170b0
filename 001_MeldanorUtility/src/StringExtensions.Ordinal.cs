/*
 * String helpers that compare ordinally, or ordinally ignoring case in the Ins methods, rather
 * than with the current culture. Each method except ToQuotedString throws ArgumentNullException
 * for a null receiver.
 */
using System;

namespace Meldanor.Utility
{
	public static partial class StringExtensions
	{
		public static int IndexOfOrd(this string value, char c)
		{
			if (value == null) throw new ArgumentNullException(nameof(value));
			// IndexOf(char) already compares ordinally, so it needs no StringComparison.
			return value.IndexOf(c);
		}

		public static bool ContainsOrd(this string value, char c)
		{
			if (value == null) throw new ArgumentNullException(nameof(value));
			return value.IndexOf(c) >= 0;
		}

		public static bool StartsWithOrd(this string value, string prefix)
		{
			if (value == null) throw new ArgumentNullException(nameof(value));
			return value.StartsWith(prefix, StringComparison.Ordinal);
		}

		public static string ReplaceOrd(this string value, string oldValue, string newValue)
		{
			if (value == null) throw new ArgumentNullException(nameof(value));
			return value.Replace(oldValue, newValue, StringComparison.Ordinal);
		}

		/// <summary>Whether the last character of <paramref name="value"/> is <paramref name="c"/>, ignoring case.</summary>
		public static bool EndsWithIns(this string value, char c)
		{
			if (value == null) throw new ArgumentNullException(nameof(value));
			// An empty string yields false. Both characters are upper-cased with invariant rules,
			// so 'a' matches 'A'.
			return value.Length > 0 && char.ToUpperInvariant(value[value.Length - 1]) == char.ToUpperInvariant(c);
		}

		public static bool EndsWithIns(this string value, string suffix)
		{
			if (value == null) throw new ArgumentNullException(nameof(value));
			return value.EndsWith(suffix, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>Returns <paramref name="value"/> in double quotes, or <paramref name="nullText"/> unquoted when <paramref name="value"/> is <see langword="null"/>.</summary>
		public static string ToQuotedString(this string? value, string nullText)
		{
			// A null value gives nullText itself, unquoted. Any other value, even an empty string,
			// is wrapped, so "" becomes two quote marks.
			return value == null ? nullText : "\"" + value + "\"";
		}
	}
}
