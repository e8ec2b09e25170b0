/*
 * Maps a two-letter run of characters to the spelling it should take in Pascal case, using three
 * lookups: English words such as "Of" or "Is", the abbreviations "Id" and "Db", and all-caps
 * initialisms such as "IO". Each lookup upper-cases both inputs first, so the letters' casing
 * never affects a match. The DotNet instance chains the lookups and returns the first spelling
 * found. IsProbableAcronym separately counts vowels and capitals in a span of a string.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility.CaseExceptions;

public static class PascalCaseExceptions
{
	public static bool IsTwoLetterENUSWord(char a, char b, [NotNullWhen(returnValue: true)] out string? corrected)
	{
		// Null means no match, so the bool result is just a null check on the same lookup.
		corrected = ToTwoLetterENUSWord(a, b);
		return corrected != null;
	}

	public static string? ToTwoLetterENUSWord(char a, char b)
	{
		// Invariant upper-casing lets "of", "oF" and "OF" all reach the same case and yield "Of".
		a = char.ToUpperInvariant(a);
		b = char.ToUpperInvariant(b);

		switch (a)
		{
			case 'A':
				switch (b)
				{
					case 'M': return "Am";
					case 'N': return "An";
					case 'S': return "As";
					case 'T': return "At";
					default: return null;
				}
			case 'B':
				switch (b)
				{
					case 'E': return "Be";
					case 'I': return "Bi";
					case 'Y': return "By";
					default: return null;
				}
			case 'D':
				return b == 'O' ? "Do" : null;
			case 'E':
				return b == 'X' ? "Ex" : null;
			case 'G':
				return b == 'O' ? "Go" : null;
			case 'H':
				return b == 'E' ? "He" : null;
			case 'I':
				switch (b)
				{
					case 'D': return "Id";
					case 'F': return "If";
					case 'N': return "In";
					case 'S': return "Is";
					case 'T': return "It";
					default: return null;
				}
			case 'M':
				switch (b)
				{
					case 'E': return "Me";
					case 'Y': return "My";
					default: return null;
				}
			case 'N':
				return b == 'O' ? "No" : null;
			case 'O':
				switch (b)
				{
					case 'F': return "Of";
					case 'H': return "Oh";
					case 'N': return "On";
					case 'R': return "Or";
					default: return null;
				}
			case 'S':
				return b == 'O' ? "So" : null;
			case 'T':
				return b == 'O' ? "To" : null;
			case 'U':
				switch (b)
				{
					case 'P': return "Up";
					case 'S': return "Us";
					default: return null;
				}
			case 'W':
				return b == 'E' ? "We" : null;
			default:
				return null;
		}
	}

	public static bool IsTwoLetterDotNetAbbreviation(char a, char b, [NotNullWhen(returnValue: true)] out string? corrected)
	{
		a = char.ToUpperInvariant(a);
		b = char.ToUpperInvariant(b);

		if (a == 'I' && b == 'D')
		{
			corrected = "Id";
			return true;
		}

		if (a == 'D' && b == 'B')
		{
			corrected = "Db";
			return true;
		}

		corrected = null;
		return false;
	}

	/// <summary>
	/// Despite the "Is" prefix, this returns the all-caps spelling or null; the bool overload below
	/// wraps it.
	/// </summary>
	public static string? IsTwoLetterDotNetInitialism(char a, char b)
	{
		a = char.ToUpperInvariant(a);
		b = char.ToUpperInvariant(b);

		switch (a)
		{
			case 'A':
				switch (b)
				{
					case 'I': return "AI";
					case 'M': return "AM";
					default: return null;
				}
			case 'F':
				return b == 'K' ? "FK" : null;
			case 'G':
				return b == 'C' ? "GC" : null;
			case 'I':
				switch (b)
				{
					case 'L': return "IL";
					case 'O': return "IO";
					case 'P': return "IP";
					default: return null;
				}
			case 'O':
				return b == 'S' ? "OS" : null;
			case 'P':
				switch (b)
				{
					case 'K': return "PK";
					case 'M': return "PM";
					default: return null;
				}
			case 'S':
				return b == 'Z' ? "SZ" : null;
			default:
				return null;
		}
	}

	public static bool IsTwoLetterDotNetInitialism(char a, char b, [NotNullWhen(returnValue: true)] out string? corrected)
	{
		corrected = IsTwoLetterDotNetInitialism(a, b);
		return corrected != null;
	}

	public static bool IsProbableAcronym(string value, int startIndex, int length, out int upperCount)
	{
		if (value == null)
			throw new ArgumentNullException(nameof(value));

		int vowelCount = 0;
		upperCount = 0;

		// The span is not range-checked here, so startIndex + length past the end of value throws
		// from the indexer.
		for (int i = startIndex; i < startIndex + length; i++)
		{
			char c = value[i];

			if (ENUSTitleCaseExceptions.IsVowel(c))
				vowelCount++;

			if (char.IsLetter(c) && char.IsUpper(c))
				upperCount++;
		}

		// upperCount is filled whatever the result; for "HTTP" with none of its letters counted as
		// vowels, this returns true with upperCount 4.
		return length >= 3 && vowelCount == 0;
	}

	public static IPascalCaseExceptions DotNet { get; } = new DotNetPascalCaseExceptions();

	private sealed class DotNetPascalCaseExceptions : IPascalCaseExceptions
	{
		public bool IsExcepted(char a, char b, [NotNullWhen(returnValue: true)] out string? corrected)
		{
			// Order decides overlaps: for 'A','M' the English word "Am" is found before the
			// initialism "AM", so "Am" is returned.
			if (IsTwoLetterDotNetAbbreviation(a, b, out corrected))
				return true;

			if (IsTwoLetterENUSWord(a, b, out corrected))
				return true;

			if (IsTwoLetterDotNetInitialism(a, b, out corrected))
				return true;

			return false;
		}

		public bool IsExcepted(string value, int startIndex, int length, [NotNullWhen(returnValue: true)] out string? corrected)
		{
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			// Only spans of exactly two characters are looked up; shorter and longer spans always
			// report no exception.
			if (length < 2)
			{
				corrected = null;
				return false;
			}

			if (length == 2)
			{
				return IsExcepted(value[startIndex], value[startIndex + 1], out corrected);
			}

			corrected = null;
			return false;
		}
	}
}
