/*
 * Shared separator arrays for the split helpers; AnyWhiteSpace is null, which string.Split treats
 * as splitting on any white space.
 */
namespace Meldanor.Utility
{
	internal static class StringSeparators
	{
		internal static readonly string[] LineBreaks = new string[] { "\r\n", "\n", "\r", "\u2028", "\u2029" };
		internal static readonly char[] AnyWhiteSpace = null;
		internal static readonly char[] Comma = new char[] { ',' };
		internal static readonly string[] CommaAndOptionalSpace = new string[] { ",", ", " };
	}
}
