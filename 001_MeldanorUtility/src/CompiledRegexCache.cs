/*
 * Keeps one process-wide, thread-safe store of compiled Regex objects keyed by pattern and
 * options, capped at MaxCachedRegex entries. Only requests that include the Compiled flag add
 * entries. Requests without it can only borrow a compiled entry that is already stored.
 * GetCachedCompiledOrNewRegex builds an uncached Regex when the store has nothing to give.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;

namespace Meldanor.Utility
{
	public static class CompiledRegexCache
	{
		#region Fields

		public const int MaxCachedRegex = 1024;
		private static readonly ConcurrentDictionary<(string Pattern, RegexOptions Options), Regex> _regexStore = new ConcurrentDictionary<(string Pattern, RegexOptions Options), Regex>();

		#endregion Fields

		#region Methods

		public static Regex GetCachedCompiledOrNewRegex(string pattern, RegexOptions options)
		{
			if (pattern == null)
				throw new ArgumentNullException(nameof(pattern));

			if (TryGetCachedCompiledRegex(pattern, options, out var regex))
				return regex;

			return new Regex(pattern, options);
		}

		public static bool TryGetCachedCompiledRegex(string pattern, RegexOptions options, [NotNullWhen(true)] out Regex? regex)
		{
			if (pattern == null)
				throw new ArgumentNullException(nameof(pattern));

			// When Has reports the Compiled flag, a missing entry is created and stored.
			if (options.Has(RegexOptions.Compiled))
			{
				if (_regexStore.TryGetValue((pattern, options), out regex))
					return true;
				// Once 1024 entries are stored, new compiled patterns are not added and the caller
				// gets false.
				if (_regexStore.Count >= MaxCachedRegex)
					return false;
				regex = _regexStore.GetOrAdd((pattern, options), CreateRegex);
				return true;
			}
			else
				return _regexStore.TryGetValue((pattern, options | RegexOptions.Compiled), out regex);
		}

		private static Regex CreateRegex((string Pattern, RegexOptions Options) key)
		{
			return new Regex(key.Pattern, key.Options);
		}

		#endregion Methods
	}
}
