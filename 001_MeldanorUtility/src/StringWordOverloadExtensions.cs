/*
 * Thin overloads over whole-word search. Methods ending in Ord pass StringComparison.Ordinal, and
 * those ending in Ins pass OrdinalIgnoreCase. Arguments the caller leaves out become
 * Delimiters.Default, a start of 0, and a length that reaches the end of haystack. The StartsWith,
 * EndsWith and plain Contains forms go through extension methods of the same name. The others call
 * StringWordExtensions.DoIndexOfWord directly, with null as the final argument. The Contains forms
 * turn the returned index into a bool by testing for a value above -1.
 */
using System;

namespace Meldanor.Utility
{
	public static class StringWordOverloadExtensions
	{
		#region Methods

		/// <summary>
		/// These expression-bodied forms do no null checks of their own; argument handling is left
		/// to StartsWithWord.
		/// </summary>
		public static bool StartsWithWordOrd(this string haystack, string word) => haystack.StartsWithWord(word, StringComparison.Ordinal, Delimiters.Default);

		public static bool StartsWithWordIns(this string haystack, string word) => haystack.StartsWithWord(word, StringComparison.OrdinalIgnoreCase, Delimiters.Default);

		/// <summary>
		/// Same shape as the StartsWith pair, but tests the end of haystack through EndsWithWord.
		/// </summary>
		public static bool EndsWithWordOrd(this string haystack, string word) => haystack.EndsWithWord(word, StringComparison.Ordinal, Delimiters.Default);

		public static bool EndsWithWordIns(this string haystack, string word) => haystack.EndsWithWord(word, StringComparison.OrdinalIgnoreCase, Delimiters.Default);

		/// <summary>
		/// Searches all of haystack through ContainsWord with the default delimiter set.
		/// </summary>
		public static bool ContainsWordOrd(this string haystack, string word) => haystack.ContainsWord(word, StringComparison.Ordinal, Delimiters.Default);

		public static bool ContainsWordIns(this string haystack, string word) => haystack.ContainsWord(word, StringComparison.OrdinalIgnoreCase, Delimiters.Default);

		/// <summary>
		/// Lets the caller choose the delimiter set while the comparison stays fixed.
		/// </summary>
		public static bool ContainsWordOrd(this string haystack, string word, Delimiters delimiters) => haystack.ContainsWord(word, StringComparison.Ordinal, delimiters);

		public static bool ContainsWordIns(this string haystack, string word, Delimiters delimiters) => haystack.ContainsWord(word, StringComparison.OrdinalIgnoreCase, delimiters);

		/// <summary>
		/// The search runs from startIndex to the end. The length is haystack.Length - startIndex,
		/// so for a 10-character haystack and startIndex 4, the window covers 6 characters.
		/// </summary>
		public static bool ContainsWordOrd(this string haystack, string word, int startIndex)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			if (word == null)
				throw new ArgumentNullException(nameof(word));

			// Any returned index of 0 or more counts as found, so the result is true for a word at
			// the very start.
			return
				StringWordExtensions.DoIndexOfWord
				(
					haystack,
					word,
					startIndex,
					haystack.Length - startIndex,
					StringComparison.Ordinal,
					Delimiters.Default,
					null
				) > -1;
		}

		/// <summary>
		/// Case-insensitive twin of the overload above; only the StringComparison differs.
		/// </summary>
		public static bool ContainsWordIns(this string haystack, string word, int startIndex)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			if (word == null)
				throw new ArgumentNullException(nameof(word));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					haystack.Length - startIndex,
					StringComparison.OrdinalIgnoreCase,
					Delimiters.Default,
					null
				) > -1;
		}

		/// <summary>
		/// Both bounds come from the caller and are passed on unchanged; this overload checks only
		/// haystack and word for null.
		/// </summary>
		public static bool ContainsWordOrd(this string haystack, string word, int startIndex, int length)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			if (word == null)
				throw new ArgumentNullException(nameof(word));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					length,
					StringComparison.Ordinal,
					Delimiters.Default,
					null
				) > -1;
		}

		/// <summary>
		/// Same explicit window as the ordinal form, compared with OrdinalIgnoreCase.
		/// </summary>
		public static bool ContainsWordIns(this string haystack, string word, int startIndex, int length)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			if (word == null)
				throw new ArgumentNullException(nameof(word));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					length,
					StringComparison.OrdinalIgnoreCase,
					Delimiters.Default,
					null
				) > -1;
		}

		/// <summary>
		/// Adds a caller-chosen delimiter set to a start index, while the length still runs to the
		/// end of haystack.
		/// </summary>
		public static bool ContainsWordOrd(this string haystack, string word, Delimiters delimiters, int startIndex)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			if (word == null)
				throw new ArgumentNullException(nameof(word));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					haystack.Length - startIndex,
					StringComparison.Ordinal,
					delimiters,
					null
				) > -1;
		}

		/// <summary>
		/// Case-insensitive form of the delimiter-and-start overload; the window is computed the
		/// same way.
		/// </summary>
		public static bool ContainsWordIns(this string haystack, string word, Delimiters delimiters, int startIndex)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			if (word == null)
				throw new ArgumentNullException(nameof(word));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					haystack.Length - startIndex,
					StringComparison.OrdinalIgnoreCase,
					delimiters,
					null
				) > -1;
		}

		/// <summary>
		/// Every search parameter comes from the caller; only the comparison is fixed.
		/// </summary>
		public static bool ContainsWordOrd(this string haystack, string word, Delimiters delimiters, int startIndex, int length)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			if (word == null)
				throw new ArgumentNullException(nameof(word));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					length,
					StringComparison.Ordinal,
					delimiters,
					null
				) > -1;
		}

		/// <summary>
		/// Case-insensitive counterpart of the five-argument ordinal Contains overload.
		/// </summary>
		public static bool ContainsWordIns(this string haystack, string word, Delimiters delimiters, int startIndex, int length)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			if (word == null)
				throw new ArgumentNullException(nameof(word));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					length,
					StringComparison.OrdinalIgnoreCase,
					delimiters,
					null
				) > -1;
		}

		/// <summary>
		/// Returns the position from DoIndexOfWord as it is. Only haystack is null-checked here;
		/// word goes on as given.
		/// </summary>
		public static int IndexOfWordOrd(this string haystack, string word)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			// The window is the whole string: start 0 and length haystack.Length.
			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					0,
					haystack.Length,
					StringComparison.Ordinal,
					Delimiters.Default,
					null
				);
		}

		/// <summary>
		/// Whole-string search like the overload above, using OrdinalIgnoreCase.
		/// </summary>
		public static int IndexOfWordIns(this string haystack, string word)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					0,
					haystack.Length,
					StringComparison.OrdinalIgnoreCase,
					Delimiters.Default,
					null
				);
		}

		/// <summary>
		/// With startIndex 3 on a 10-character haystack, the window passed on is 7 characters long.
		/// </summary>
		public static int IndexOfWordOrd(this string haystack, string word, int startIndex)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					haystack.Length - startIndex,
					StringComparison.Ordinal,
					Delimiters.Default,
					null
				);
		}

		/// <summary>
		/// Same window arithmetic as the ordinal start-index form, with case ignored.
		/// </summary>
		public static int IndexOfWordIns(this string haystack, string word, int startIndex)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					haystack.Length - startIndex,
					StringComparison.OrdinalIgnoreCase,
					Delimiters.Default,
					null
				);
		}

		/// <summary>
		/// Whole-string search with the caller's delimiter set instead of Delimiters.Default.
		/// </summary>
		public static int IndexOfWordOrd(this string haystack, string word, Delimiters delimiters)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					0,
					haystack.Length,
					StringComparison.Ordinal,
					delimiters,
					null
				);
		}

		/// <summary>
		/// Case-insensitive whole-string search with caller-chosen delimiters.
		/// </summary>
		public static int IndexOfWordIns(this string haystack, string word, Delimiters delimiters)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					0,
					haystack.Length,
					StringComparison.OrdinalIgnoreCase,
					delimiters,
					null
				);
		}

		/// <summary>
		/// No null checks here: haystack, word, startIndex and length all go to DoIndexOfWord as
		/// given.
		/// </summary>
		public static int IndexOfWordOrd(this string haystack, string word, int startIndex, int length)
		{
			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					length,
					StringComparison.Ordinal,
					Delimiters.Default,
					null
				);
		}

		/// <summary>
		/// Case-insensitive explicit-window search, also passing every argument on unchecked.
		/// </summary>
		public static int IndexOfWordIns(this string haystack, string word, int startIndex, int length)
		{
			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					length,
					StringComparison.OrdinalIgnoreCase,
					Delimiters.Default,
					null
				);
		}

		/// <summary>
		/// Start index plus custom delimiters. Because the length is derived from haystack.Length,
		/// haystack is null-checked before use.
		/// </summary>
		public static int IndexOfWordOrd(this string haystack, string word, Delimiters delimiters, int startIndex)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					haystack.Length - startIndex,
					StringComparison.Ordinal,
					delimiters,
					null
				);
		}

		/// <summary>
		/// Case-insensitive twin of the delimiter-and-start IndexOf form.
		/// </summary>
		public static int IndexOfWordIns(this string haystack, string word, Delimiters delimiters, int startIndex)
		{
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));

			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					haystack.Length - startIndex,
					StringComparison.OrdinalIgnoreCase,
					delimiters,
					null
				);
		}

		/// <summary>
		/// Every IndexOf parameter except the comparison comes from the caller, with no checks in
		/// this method.
		/// </summary>
		public static int IndexOfWordOrd(this string haystack, string word, Delimiters delimiters, int startIndex, int length)
		{
			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					length,
					StringComparison.Ordinal,
					delimiters,
					null
				);
		}

		/// <summary>
		/// Case-insensitive counterpart of the five-argument ordinal IndexOf overload, ending the
		/// set.
		/// </summary>
		public static int IndexOfWordIns(this string haystack, string word, Delimiters delimiters, int startIndex, int length)
		{
			return
				StringWordExtensions.DoIndexOfWord(
					haystack,
					word,
					startIndex,
					length,
					StringComparison.OrdinalIgnoreCase,
					delimiters,
					null
				);
		}

		#endregion Methods
	}
}
