/*
 * Runs regex matching and replacement on a string, either with a caller-supplied Regex or by
 * pattern through CompiledRegexCache. The pattern forms of IsMatch default to Compiled options, so
 * by default they fill and reuse the shared cache. Once the cache is full, they build a fresh
 * Regex on every call.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace Meldanor.Utility
{
	public static class StringRegexExtensions
	{
		#region Methods

		public static bool IsMatch(this string value, string pattern, RegexOptions options = RegexOptions.Compiled)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (pattern == null)
				throw new ArgumentNullException(nameof(pattern));

			var regex = CompiledRegexCache.GetCachedCompiledOrNewRegex(pattern, options);
			return regex.IsMatch(value);
		}

		public static bool IsMatch(this string value, string pattern, out MatchCollection matches, RegexOptions options = RegexOptions.Compiled)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (pattern == null)
				throw new ArgumentNullException(nameof(pattern));

			// The MatchCollection is handed back through the out parameter, so the caller can read
			// the matches without running the pattern a second time.
			var regex = CompiledRegexCache.GetCachedCompiledOrNewRegex(pattern, options);
			matches = regex.Matches(value);
			return matches.Any();
		}

		public static bool IsMatch(this string value, Regex regex)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (regex == null)
				throw new ArgumentNullException(nameof(regex));

			return regex.IsMatch(value);
		}

		public static string Replace(this string value, string pattern, string replacement, RegexOptions options)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (pattern == null)
				throw new ArgumentNullException(nameof(pattern));

			// Unlike IsMatch, this overload has no default options. Without Compiled, it can only
			// reuse a cached compiled entry for the same pattern; otherwise it builds a Regex that
			// is not stored.
			if (!CompiledRegexCache.TryGetCachedCompiledRegex(pattern, options, out var regex))
				regex = new Regex(pattern, options);

			return regex.Replace(value, replacement);
		}

		public static string Replace(this string value, Regex regex, string replacement)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (regex == null)
				throw new ArgumentNullException(nameof(regex));

			return regex.Replace(value, replacement);
		}

		public static string Replace(this string value, Regex regex, Func<Match, string?> getReplacement)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (regex == null)
				throw new ArgumentNullException(nameof(regex));

			if (getReplacement == null)
				throw new ArgumentNullException(nameof(getReplacement));

			// The Func is wrapped in a MatchEvaluator so Regex.Replace calls it once for each
			// match and inserts the string it returns.
			MatchEvaluator matchEvaluator = new MatchEvaluator(getReplacement);
			return regex.Replace(value, matchEvaluator);
		}

		public static string Replace(this string value, Regex regex, MatchEvaluator matchEvaluator)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			if (regex == null)
				throw new ArgumentNullException(nameof(regex));

			if (matchEvaluator == null)
				throw new ArgumentNullException(nameof(matchEvaluator));

			return regex.Replace(value, matchEvaluator);
		}

		#endregion Methods
	}
}
