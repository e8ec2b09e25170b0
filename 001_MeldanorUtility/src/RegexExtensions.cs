using System;
using System.Reflection;
using System.Text.RegularExpressions;
using static System.Reflection.BindingFlags;

namespace Meldanor.Utility;

/// <summary>
/// Provides extension methods for <see cref="Regex"/>.
/// </summary>
public static class RegexExtensions
{
	private static readonly MethodInfo _getMatchN = typeof(MatchCollection).GetMethod("GetMatch", Instance | NonPublic, null, new Type[] { typeof(int) }, null);

	private static readonly object[] _getMatch0Args = { 0 };

	/// <summary>
	/// Indicates whether the match collection contains one or more elements.
	/// </summary>
	/// <param name="matches">
	/// A match collection.
	/// </param>
	/// <returns>
	/// <see langword="true"/> if the match collection contains one or more elements;
	/// otherwise, <see langword="false"/>.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// The <paramref name="matches"/> object is <see langword="null"/>.
	/// </exception>
	public static bool Any(this MatchCollection matches)
	{
		if (matches is null) throw new ArgumentNullException(nameof(matches));
		if (_getMatchN is null) throw new InvalidOperationException("Couldn't reflect method 'GetMatch' in System.Text.RegularExpressions.MatchCollection.");

		var match = (Match)_getMatchN.Invoke(matches, _getMatch0Args);
		if (match == null) return false;
		return match.Success;
	}
}
