/*
 * Joins words into one PascalCase or camelCase identifier. Both public pairs funnel into JoinCase,
 * which picks each word's casing in a fixed order: camel first word, the two-letter rule, all-caps
 * preservation, then a capital first letter with the rest lowered, all in the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Meldanor.Utility.CaseExceptions;

namespace Meldanor.Utility
{
	public static partial class StringExtensions
	{
		public static string StringJoinPascalCase(IEnumerable<string> words)
			=> StringJoinPascalCase(PascalCaseExceptions.DotNet, TwoLetterCasing.UseExceptions, false, words);

		public static string StringJoinPascalCase(IPascalCaseExceptions exceptions, TwoLetterCasing twoLetterWords, bool preserveAllCaps, IEnumerable<string> words)
			=> JoinCase(exceptions, twoLetterWords, preserveAllCaps, words, false);

		public static string StringJoinCamelCase(IEnumerable<string> words)
			=> StringJoinCamelCase(PascalCaseExceptions.DotNet, TwoLetterCasing.UseExceptions, false, words);

		public static string StringJoinCamelCase(IPascalCaseExceptions exceptions, TwoLetterCasing twoLetterWords, bool preserveAllCaps, IEnumerable<string> words)
			=> JoinCase(exceptions, twoLetterWords, preserveAllCaps, words, true);

		private static string JoinCase(IPascalCaseExceptions? exceptions, TwoLetterCasing twoLetterWords, bool preserveAllCaps, IEnumerable<string> words, bool camel)
		{
			if (words == null)
				throw new ArgumentNullException(nameof(words));
			// exceptions may be null only when the two-letter rule does not consult them.
			if (exceptions == null && twoLetterWords == TwoLetterCasing.UseExceptions)
				throw new ArgumentNullException(nameof(exceptions));

			var culture = CultureInfo.InvariantCulture;
			var sb = new StringBuilder();
			foreach (var word in words)
			{
				if (string.IsNullOrEmpty(word))
					continue;

				// In camel mode the first non-empty word is lowered whole and skips every other
				// rule. Null or empty words before it are skipped, so they never take its place.
				if (camel && sb.Length == 0)
				{
					sb.Append(word.ToLower(culture));
					continue;
				}

				// With TwoLetterCasing.Upper, ["get", "io", "stream"] joins to "GetIOStream"
				// (camel: "getIOStream"). A two-letter word that no rule takes falls through to
				// the later steps.
				if (word.Length == 2)
				{
					if (twoLetterWords == TwoLetterCasing.UseExceptions && exceptions!.IsExcepted(word, 0, 2, out var corrected))
					{
						sb.Append(corrected);
						continue;
					}
					if (twoLetterWords == TwoLetterCasing.Upper)
					{
						sb.Append(word.ToUpper(culture));
						continue;
					}
				}

				if (preserveAllCaps && IsAllCaps(word))
				{
					sb.Append(word);
					continue;
				}

				sb.Append(char.ToUpper(word[0], culture));
				sb.Append(word.Substring(1).ToLower(culture));
			}
			return sb.ToString();
		}

		/// <summary>
		/// True when no character is lowercase and at least one is a letter: "NASA" and "A1" pass,
		/// "123" does not.
		/// </summary>
		private static bool IsAllCaps(string word)
		{
			var anyLetter = false;
			foreach (var c in word)
			{
				if (char.IsLower(c))
					return false;
				anyLetter |= char.IsLetter(c);
			}
			return anyLetter;
		}
	}
}
