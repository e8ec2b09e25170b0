/*
 * Orders strings by splitting each into runs of digits, dots, text and other characters and
 * comparing the runs pairwise, so digit runs compare by number and "file10" sorts after "file9".
 * GetComponents yields the runs and ends every sequence with null. Compare zips both sequences
 * through CompareComponents and returns the first nonzero result. The current-culture instances
 * are cached and rebuilt when the culture changes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Meldanor.Utility;

public class StringPatternComparer : StringComparer
{
	internal enum CharClass
	{
		Digits = 0,
		Text = 1,
		Other = 2,
		Separator = 3,
	}

	/// <summary>
	/// Guards only the writes to the two cached current-culture comparers; the getters read them
	/// without locking.
	/// </summary>
	private static readonly object _lock = new();
	private static StringPatternComparer _currentCultureCS;
	private static StringPatternComparer _currentCultureCI;

	public static StringPatternComparer OrdinalIgnoreCase { get; } = new StringPatternComparer(CultureInfo.InvariantCulture, System.StringComparer.OrdinalIgnoreCase, true);
	public static StringPatternComparer Ordinal { get; } = new StringPatternComparer(CultureInfo.InvariantCulture, System.StringComparer.Ordinal, true);
	public static StringPatternComparer InvariantCultureIgnoreCase { get; } = new StringPatternComparer(CultureInfo.InvariantCulture, System.StringComparer.InvariantCultureIgnoreCase, true);
	public static StringPatternComparer InvariantCulture { get; } = new StringPatternComparer(CultureInfo.InvariantCulture, System.StringComparer.InvariantCulture, true);	
	public static StringPatternComparer CurrentCultureIgnoreCase
	{
		get
		{
			var ci = CultureInfo.CurrentCulture;
			var stringComparer = System.StringComparer.CurrentCultureIgnoreCase;
			var cur = _currentCultureCI;
			// The cached instance is reused only while both the culture and the framework comparer
			// still match.
			if (cur is not null && cur.stringComparer == stringComparer && cur.culture == ci)
				return cur;
			cur = new StringPatternComparer(ci, stringComparer, true);
			lock (_lock)
				_currentCultureCI = cur;
			return cur;
		}
	}
	public static StringPatternComparer CurrentCulture
	{
		get
		{
			var ci = CultureInfo.CurrentCulture;
			var stringComparer = System.StringComparer.CurrentCulture;
			var cur = _currentCultureCS;
			if (cur is not null && cur.stringComparer == stringComparer && cur.culture == ci)
				return cur;
			cur = new StringPatternComparer(ci, stringComparer, true);
			lock (_lock)
				_currentCultureCS = cur;
			return cur;
		}
	}

	private readonly CultureInfo culture;
	private readonly System.StringComparer stringComparer;
	/// <summary>
	/// When true, a numeric run sorts before a non-numeric run at the same position; when false,
	/// after it.
	/// </summary>
	private readonly bool digitsBeforeText;

	private StringPatternComparer(CultureInfo culture, System.StringComparer stringComparer, bool digitsBeforeText)
	{
		this.culture = culture;
		this.stringComparer = stringComparer;
		this.digitsBeforeText = digitsBeforeText;
	}
	public StringPatternComparer(CultureInfo culture, bool ignoreCase)
		: this(culture, ignoreCase, true) { }
	public StringPatternComparer(CultureInfo culture, bool ignoreCase, bool digitsBeforeText)
	{
		this.culture = culture ?? throw new ArgumentNullException(nameof(culture));
		stringComparer = System.StringComparer.Create(culture, ignoreCase);
		this.digitsBeforeText = digitsBeforeText;
	}

	public override int Compare(string x, string y)
	{
		// Nulls sort before any string.
		if (x == null && y == null) return 0;
		if (x == null) return -1;
		if (y == null) return 1;
		var xComponents = GetComponents(x);
		var yComponents = GetComponents(y);
		// Zip stops at the shorter sequence, but the trailing null lets a run-prefix sort first:
		// "a1" against "a1b" pairs ("1","1") and then (null,"b"), giving -1. If every pair is 0,
		// FirstOrDefault returns 0.
		var result =
			xComponents.Zip(yComponents, CompareComponents)
				.SkipWhile(cmp => cmp == 0)
				.FirstOrDefault();
		return result;
	}
	private int CompareComponents(string x, string y)
	{
		if (x == null)
		{
			if (y == null) return 0;
			return -1;
		}
		if (y == null) return 1;

		// compare two components, a digit run or a text run.
		bool xInt = int.TryParse(x, NumberStyles.Integer, culture, out int xIntValue);
		bool yInt = int.TryParse(y, NumberStyles.Integer, culture, out int yIntValue);
		if (xInt)
		{
			if (yInt)
			{
				// the comparison has nothing to do with the digits beginning with zero ... it could be IP address
				return xIntValue.CompareTo(yIntValue);
			}
			if (digitsBeforeText) return -1;
			return 1;
		}
		if (yInt)
		{
			if (digitsBeforeText) return 1;
			return -1;
		}
		return stringComparer.Compare(x, y);
	}

	/// <summary>
	/// Equality and hashing use the wrapped comparer on whole strings, without the run split that
	/// Compare applies.
	/// </summary>
	public override bool Equals(string x, string y) => stringComparer.Equals(x, y);
	public override int GetHashCode(string obj) => stringComparer.GetHashCode(obj);

	public static IEnumerable<string> GetComponents(string text)
	{
		if (text == null) throw new ArgumentNullException(nameof(text));
		// Starting from Other means that a first character of another class yields an empty
		// leading run: "v1.2" gives "", "v", "1", ".", "2", null.
		CharClass currentCharClass = CharClass.Other;
		var sb = new StringBuilder();
		for (var i = 0; i < text.Length; ++i)
		{
			var initialCharClass = GetCharClass(text[i]);
			var currentCC = initialCharClass;
			if (currentCC == currentCharClass)
			{
				sb.Append(text[i]);
			}
			else
			{
				var component = sb.ToString();
				sb.Length = 0;
				yield return component;
				sb.Append(text[i]);
				currentCharClass = currentCC;
			}
		}
		if (sb.Length > 0)
		{
			var component = sb.ToString();
			sb.Length = 0;
			yield return component;
		}
		yield return null;
	}
	internal static CharClass GetCharClass(char c)
	{
		CharClass cc;
		if (char.IsDigit(c))
		{
			cc = CharClass.Digits;
		}
		else
		{
			// A dot gets its own class, so version strings split into numeric runs around it;
			// consecutive dots form one run.
			if (c == '.')
			{
				cc = CharClass.Separator;
			}
			else
			{
				if (char.IsLetter(c) || char.IsWhiteSpace(c) || char.IsPunctuation(c))
				{
					cc = CharClass.Text;
				}
				else cc = CharClass.Other;
			}
		}
		return cc;
	}
}
