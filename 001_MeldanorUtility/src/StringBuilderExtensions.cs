using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Meldanor.Utility;

/// <summary>
/// Provides extension methods for <see cref="StringBuilder"/>.
/// </summary>
public static partial class StringBuilderExtensions
{
	/// <summary>
	/// Appends a comma to the end of the <see cref="StringBuilder"/>, if the
	/// specified element's <paramref name="idx">index</paramref> isn't zero.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the comma should be appended.
	/// </param>
	/// <param name="idx">
	/// Used to determine whether to append a comma or not. The default comma
	/// isn't appended when the element's <paramref name="idx">0-based index</paramref>
	/// is <c>0</c>.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[return: ReturnsThis]
	public static StringBuilder AppendComma([ValidatedNotNull] this StringBuilder sb, int idx)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (idx == 0) return sb;
		return sb.Append(',');
	}

	/// <summary>
	/// Appends a comma followed by a space (<c>', '</c>) to the end of the
	/// <see cref="StringBuilder"/>, if the specified element's
	/// <paramref name="idx">0-based index</paramref> isn't zero.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the comma and space should be
	/// appended.
	/// </param>
	/// <param name="idx">
	/// Used to determine whether to append a comma and space or not. The
	/// default comma followed by a space isn't appended when the element's
	/// <paramref name="idx">0-based index</paramref> is <c>0</c>.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[return: ReturnsThis]
	public static StringBuilder AppendCommaSpace([ValidatedNotNull] this StringBuilder sb, int idx)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (idx == 0) return sb;
		return sb.Append(',').Append(' ');
	}

	/// <summary>
	/// Appends a comma followed by a newline to the end of the
	/// <see cref="StringBuilder"/>, if the specified element's
	/// <paramref name="idx">0-based index</paramref> isn't zero.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the comma and newline should
	/// be appended.
	/// </param>
	/// <param name="idx">
	/// Used to determine whether to append a comma and newline or not. The
	/// default comma followed by a newline isn't appended when the element's
	/// index is <c>0</c>.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[return: ReturnsThis]
	public static StringBuilder AppendCommaLine([ValidatedNotNull] this StringBuilder sb, int idx)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (idx == 0) return sb;
		return sb.Append(',').AppendLine();
	}

	/// <summary>
	/// Appends a separator to the end of the <see cref="StringBuilder"/>, if
	/// the specified element's <paramref name="idx">0-based index</paramref>
	/// isn't zero.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the separator should be
	/// appended.
	/// </param>
	/// <param name="idx">
	/// Used to determine whether to append a separator or not. The specified
	/// <paramref name="c">character</paramref> separator isn't appended when
	/// the element's <paramref name="idx">index</paramref> is <c>0</c>.
	/// </param>
	/// <param name="c">
	/// The character separator to append.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[return: ReturnsThis]
	public static StringBuilder AppendSeparator([ValidatedNotNull] this StringBuilder sb, int idx, char c)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (idx == 0) return sb;
		return sb.Append(c);
	}

	/// <summary>
	/// Appends a separator to the end of the <see cref="StringBuilder"/>, if
	/// the specified element's <paramref name="idx">0-based index</paramref>
	/// isn't zero.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the separator should be
	/// appended.
	/// </param>
	/// <param name="idx">
	/// Used to determine whether to append a separator or not. The specified
	/// separator isn't appended when the element's <paramref name="idx">index</paramref>
	/// is <c>0</c>.
	/// </param>
	/// <param name="separator">
	/// The string separator to append.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[return: ReturnsThis]
	public static StringBuilder AppendSeparator([ValidatedNotNull] this StringBuilder sb, int idx, string separator)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (idx == 0) return sb;
		return sb.Append(separator);
	}

	/// <summary>
	/// Append a prefix if the specified element's index is <c>0</c>, otherwise
	/// appends a separator, to the end of the <see cref="StringBuilder"/>.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the separator should be
	/// appended.
	/// </param>
	/// <param name="idx">
	/// The 0-based index of the specified element. Used to determine whether to
	/// append separator or not. The first (if not specified) or specified
	/// <paramref name="separator">separator</paramref> isn't appended when the
	/// element's index is <c>0</c>.
	/// </param>
	/// <param name="firstItemPrefix">
	/// The prefix to append before the first item in a sequence.
	/// </param>
	/// <param name="separator">
	/// The string to append as a separator.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[return: ReturnsThis]
	public static StringBuilder AppendSeparator([ValidatedNotNull] this StringBuilder sb, int idx, string firstItemPrefix, string separator)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (idx == 0) return sb.Append(firstItemPrefix);
		return sb.Append(separator);
	}

	/// <summary>
	/// Appends a comma to the end of the <see cref="StringBuilder"/>, if the
	/// specified element's index isn't zero.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the comma should be appended.
	/// </param>
	/// <param name="i">
	/// The index of the specified element that guides whether to append the
	/// comma or not. Will get increased by one.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[System.CLSCompliant(false)]
	[return: ReturnsThis]
	public static StringBuilder AppendComma([ValidatedNotNull] this StringBuilder sb, ref int i)
	{
		try { return sb.AppendComma(i); }
		finally { i++; }
	}

	/// <summary>
	/// Appends a comma followed by a space to the end of the
	/// <see cref="StringBuilder"/>, if the specified element's index isn't
	/// zero.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the comma and space should be
	/// appended.
	/// </param>
	/// <param name="i">
	/// The index of the specified element that guides whether to append the
	/// comma and space or not. Will get increased by one.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[System.CLSCompliant(false)]
	[return: ReturnsThis]
	public static StringBuilder AppendCommaSpace([ValidatedNotNull] this StringBuilder sb, ref int i)
	{
		try { return sb.AppendCommaSpace(i); }
		finally { i++; }
	}

	/// <summary>
	/// Appends a comma followed by a newline to the end of the
	/// <see cref="StringBuilder"/>, if the specified element's index isn't zero.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the comma and newline should
	/// be appended.
	/// </param>
	/// <param name="i">
	/// The index of the specified element that guides whether to append the
	/// comma and newline or not. Will get increased by one.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[System.CLSCompliant(false)]
	[return: ReturnsThis]
	public static StringBuilder AppendCommaLine([ValidatedNotNull] this StringBuilder sb, ref int i)
	{
		try { return sb.AppendCommaLine(i); }
		finally { i++; }
	}

	/// <summary>
	/// Appends a separator to the end of the <see cref="StringBuilder"/>.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the separator should be
	/// appended.
	/// </param>
	/// <param name="i">
	/// The index of the specified element that guides whether to append the
	/// separator or not. Will get increased by one.
	/// </param>
	/// <param name="c">
	/// The character to append as a separator.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[System.CLSCompliant(false)]
	[return: ReturnsThis]
	public static StringBuilder AppendSeparator([ValidatedNotNull] this StringBuilder sb, ref int i, char c)
	{
		try { return AppendSeparator(sb, i, c); }
		finally { i++; }
	}

	/// <summary>
	/// Appends a separator to the end of the <see cref="StringBuilder"/>.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the separator should be
	/// appended.
	/// </param>
	/// <param name="i">
	/// The 0-based index of the specified element. Used to determine whether to
	/// append separator or not. The specified separator isn't appended when the
	/// element's index is <c>0</c>. Will get increased by one.
	/// </param>
	/// <param name="separator">
	/// The string to append as a separator.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[System.CLSCompliant(false)]
	[return: ReturnsThis]
	public static StringBuilder AppendSeparator([ValidatedNotNull] this StringBuilder sb, ref int i, string separator)
	{
		try { return AppendSeparator(sb, i, separator); }
		finally { i++; }
	}

	/// <summary>
	/// Appends a separator to the end of the <see cref="StringBuilder"/>.
	/// </summary>
	/// <param name="sb">
	/// The <see cref="StringBuilder"/> to which the separator should be
	/// appended.
	/// </param>
	/// <param name="i">
	/// The index of the specified element. Used to determine whether to
	/// append separator or not. The first (if not specified) or specified
	/// <paramref name="separator">separator</paramref> isn't appended when the
	/// element's index is <c>0</c>.
	/// </param>
	/// <param name="firstItemPrefix">
	/// The prefix to append before the first item in a list.
	/// </param>
	/// <param name="separator">
	/// The string to append as a separator.
	/// </param>
	/// <returns>
	/// The <see cref="StringBuilder"/> instance that was passed to this method.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="sb"/> is <see langword="null"/>.
	/// </exception>
	[System.CLSCompliant(false)]
	[return: ReturnsThis]
	public static StringBuilder AppendSeparator([ValidatedNotNull] this StringBuilder sb, ref int i, string firstItemPrefix, string separator)
	{
		try { return AppendSeparator(sb, i, firstItemPrefix, separator); }
		finally { i++; }
	}

	[Obsolete("(Not obsolete) Warning: Untested.")]
	[return: ReturnsThis]
	public static StringBuilder AppendIntegerFastBase10([ValidatedNotNull] this StringBuilder sb, int value)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (value == 0) return sb.Append('0');
		if (value == int.MinValue) return sb.Append("-2147483648");
		if (value >= 1 && value <= 9) return sb.Append((char)('0' + value));

		int x = value;
		if (x < 0)
		{
			sb.Append('-');
			x = -x;
		}

		var digits = 0;

		var d0 = x % 10;
		x /= 10; digits++;

		var d1 = 0;
		if (x != 0) { d1 = x % 10; x /= 10; digits++; }

		var d2 = 0;
		if (x != 0) { d2 = x % 10; x /= 10; digits++; }

		var d3 = 0;
		if (x != 0) { d3 = x % 10; x /= 10; digits++; }

		var d4 = 0;
		if (x != 0) { d4 = x % 10; x /= 10; digits++; }

		var d5 = 0;
		if (x != 0) { d5 = x % 10; x /= 10; digits++; }

		var d6 = 0;
		if (x != 0) { d6 = x % 10; x /= 10; digits++; }

		var d7 = 0;
		if (x != 0) { d7 = x % 10; x /= 10; digits++; }

		var d8 = 0;
		if (x != 0) { d8 = x % 10; x /= 10; digits++; }

		var d9 = 0;
		if (x != 0) { d9 = x % 10; digits++; }

		if (digits > 10) throw new InvalidOperationException("`digits > 10` - This should never happen.");

		if (digits == 10) sb.Append((char)('0' + d9));
		if (digits >= 9) sb.Append((char)('0' + d8));
		if (digits >= 8) sb.Append((char)('0' + d7));
		if (digits >= 7) sb.Append((char)('0' + d6));
		if (digits >= 6) sb.Append((char)('0' + d5));
		if (digits >= 5) sb.Append((char)('0' + d4));
		if (digits >= 4) sb.Append((char)('0' + d3));
		if (digits >= 3) sb.Append((char)('0' + d2));
		if (digits >= 2) sb.Append((char)('0' + d1));
		if (digits >= 1) sb.Append((char)('0' + d0));

		return sb;
	}

	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	private static void AppendAscii0To9DigitChar(StringBuilder sb, byte digit)
	{
		sb.Append((char)(0x30u + digit));
	}

	/// <summary>
	/// Indicates whether the specified object is a mutable characters sequence
	/// and begins with the specified character.
	/// </summary>
	/// <param name="builder">
	/// A string to compare to this instance.
	/// </param>
	/// <param name="c">
	/// The character to compare to the substring at the beginning of the
	/// <paramref name="builder"/> sequence.
	/// </param>
	/// <param name="ignoreCase">
	/// <see langword="true"/> to ignore the case of the characters when
	/// comparing; otherwise <see langword="false"/>.
	/// </param>
	/// <returns>
	/// <see langword="true"/> if the specified object is a mutable characters
	/// sequence and begins with the specified character; otherwise <see langword="false"/>.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="builder"/> is <see langword="null"/>.
	/// </exception>
	public static bool StartsWith(this StringBuilder builder, char c, bool ignoreCase = false)
	{
		if (builder is null) throw new ArgumentNullException(nameof(builder));
		if (builder.Length > 0)
		{
			var c2 = builder[0];
			if (ignoreCase)
			{
				c = char.ToUpperInvariant(c);
				c2 = char.ToUpperInvariant(c2);
			}
			return c2 == c;
		}
		return false;
	}

	/// <summary>
	/// Indicates whether the specified object is mutable character sequence
	/// and ends with the specified character.
	/// </summary>
	/// <param name="builder">
	/// A string to compare with this builder.
	/// </param>
	/// <param name="c">
	/// The character to compare to the substring at the end of the
	/// <paramref name="builder"/> sequence.
	/// </param>
	/// <param name="ignoreCase">
	/// <see langword="true"/> to ignore the case of the characters when
	/// comparing; otherwise <see langword="false"/>.
	/// </param>
	/// <returns>
	/// <see langword="true"/> if the specified object is a mutable characters
	/// sequence and ends with the specified character; otherwise <see langword="false"/>.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="builder"/> is <see langword="null"/>.
	/// </exception>
	public static bool EndsWith(this StringBuilder builder, char c, bool ignoreCase = false)
	{
		if (builder is null) throw new ArgumentNullException(nameof(builder));
		if (builder.Length > 0)
		{
			var c2 = builder[builder.Length - 1];
			if (ignoreCase)
			{
				c = char.ToUpperInvariant(c);
				c2 = char.ToUpperInvariant(c2);
			}
			return c2 == c;
		}
		return false;
	}
	
	/// <summary>
	/// Indicates whether the specified object is mutable character sequence and
	/// begins with the specified string.
	/// </summary>
	/// <param name="builder">
	/// A string to compare with this builder.
	/// </param>
	/// <param name="value">
	/// The string to compare to the substring at the beginning of the
	/// <paramref name="builder"/> instance.
	/// </param>
	/// <param name="ignoreCase">
	/// <see langword="true"/> to ignore the case of the characters when comparing;
	/// otherwise <see langword="false"/>.
	/// </param>
	/// <returns>
	/// <see langword="true"/> if the specified object is a mutable character
	/// sequence and begins with the specified string; otherwise <see langword="false"/>.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="builder"/> is <see langword="null"/> -or-
	/// <paramref name="value"/> is <see langword="null"/>.
	/// </exception>
	/// <exception cref="ArgumentException">
	/// <paramref name="value"/> is empty.
	/// </exception>
	public static bool StartsWith(this StringBuilder builder, string value, bool ignoreCase = false)
	{
		if (builder is null) throw new ArgumentNullException(nameof(builder));
		if (value is null) throw new ArgumentNullException(nameof(value));
		if (value.Length == 0) throw new ArgumentException("String value cannot be empty.", nameof(value));

		if (builder.Length < value.Length) return false;

		for (var i = 0; i < value.Length; i++)
		{
			var c1 = builder[i];
			var c2 = value[i];
			if (ignoreCase)
			{
				c1 = char.ToUpperInvariant(c1);
				c2 = char.ToUpperInvariant(c2);
			}
			if (c1 != c2) return false;
		}

		return true;
	}

	/// <summary>
	/// Indicates whether the specified object is mutable character sequence and
	/// ends with the specified string.
	/// </summary>
	/// <param name="builder">
	/// A string to compare with this builder.
	/// </param>
	/// <param name="value">
	/// The string to compare to the substring at the end of the
	/// <paramref name="builder"/> instance.
	/// </param>
	/// <param name="ignoreCase">
	/// <see langword="true"/> to ignore the case of the characters when comparing;
	/// otherwise <see langword="false"/>.
	/// </param>
	/// <returns>
	/// <see langword="true"/> if the specified object is a mutable character
	/// sequence and ends with the specified string; otherwise <see langword="false"/>.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="builder"/> is <see langword="null"/> -or-
	/// <paramref name="value"/> is <see langword="null"/>.
	/// </exception>
	/// <exception cref="ArgumentException">
	/// <paramref name="value"/> is empty.
	/// </exception>
	public static bool EndsWith(this StringBuilder builder, string value, bool ignoreCase = false)
	{
		if (builder is null) throw new ArgumentNullException(nameof(builder));
		if (value is null) throw new ArgumentNullException(nameof(value));
		if (value.Length == 0) throw new ArgumentException("String value cannot be empty.", nameof(value));

		if (builder.Length < value.Length) return false;

		var si = builder.Length - value.Length;
		for (var i = 0; i < value.Length; i++)
		{
			var c1 = builder[si + i];
			var c2 = value[i];
			if (ignoreCase)
			{
				c1 = char.ToUpperInvariant(c1);
				c2 = char.ToUpperInvariant(c2);
			}
			if (c1 != c2) return false;
		}

		return true;
	}

	/// <summary>
	/// Converts the current mutable character sequence to a string and
	/// (optionally) clears the mutable character sequence.
	/// </summary>
	/// <param name="builder">
	/// The current instance of <see cref="StringBuilder"/>.
	/// </param>
	/// <param name="clear">
	/// Specifies whether the current mutable character sequence should be
	/// cleared after this method returns.
	/// </param>
	/// <returns>
	/// A string with the current instance of <see cref="StringBuilder"/>.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="builder"/> is <see langword="null"/>.
	/// </exception>
	public static string ToString(this StringBuilder builder, bool clear)
	{
		if (builder is null) throw new ArgumentNullException(nameof(builder));

		var retval = builder.ToString();
		
		if (clear) builder.Length = 0;

		return retval;
	}

	/// <summary>
	/// Returns the index of the first occurrence of the specified character in
	/// the current instance.
	/// </summary>
	/// <param name="haystack">
	/// The current instance to be examined.
	/// </param>
	/// <param name="c">
	/// The character to look for.
	/// </param>
	/// <returns>
	/// The 0-based index of the first occurrence of <paramref name="c">character to find</paramref>
	/// in the <paramref name="haystack">current instance</paramref>; if the
	/// character is not found, <c>-1</c>.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="haystack"/> is <see langword="null"/>
	/// </exception>
	public static int IndexOf(this StringBuilder haystack, char c)
	{
		if (haystack is null) throw new ArgumentNullException(nameof(haystack));
		if (haystack.Length == 0) return -1;
		return IndexOf(haystack, c, 0, haystack.Length);
	}

	/// <summary>
	/// Returns the index of the first occurrence of the specified character within a
	/// range of characters in the current instance.
	/// </summary>
	/// <param name="haystack">
	/// The current instance to be examined.
	/// </param>
	/// <param name="c">
	/// The character to look for.
	/// </param>
	/// <param name="startIndex">
	/// The 0-based index where the range begins.
	/// </param>
	/// <param name="count">
	/// The number of characters to examine starting from <paramref name="startIndex">startIndex</paramref>.
	/// </param>
	/// <returns>
	/// The 0-based index of the first occurrence of the <paramref name="c">character to find</paramref>
	/// in the <paramref name="haystack">current instance</paramref>; if the
	/// character is not found, <c>-1</c>.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="haystack"/> is <see langword="null"/>
	/// </exception>
	/// <exception cref="ArgumentOutOfRangeException">
	/// <paramref name="startIndex"/> is less than <c>0</c> or not less than the length of the
	/// current instance.
	/// <para>-or-</para>
	/// <paramref name="startIndex"/> plus <paramref name="count"/> is larger than the length of the current instance.
	/// </exception>
	public static int IndexOf(this StringBuilder haystack, char c, int startIndex, int count)
	{
		if (haystack is null) throw new ArgumentNullException(nameof(haystack));
		if (startIndex < 0 || startIndex >= haystack.Length) throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, "Value must be in the range of chars in the StringBuilder.")
			.SetData(nameof(startIndex), startIndex)
			.SetData(nameof(count), count)
			.SetData("StringBuilder.Length", haystack.Length);
		if (count == 0) return -1;

		var endIdxExcl = startIndex + count;
		if (endIdxExcl > haystack.Length) throw new ArgumentOutOfRangeException(nameof(count), count, "The `startIndex + count` expression must be in the range of chars in the StringBuilder.")
			.SetData(nameof(startIndex), startIndex)
			.SetData(nameof(count), count)
			.SetData(nameof(endIdxExcl), endIdxExcl)
			.SetData("StringBuilder.Length", haystack.Length);

		return RecursiveIndexOf(haystack, c, 0, endIdxExcl, count, 0);
	}

	[return: ReturnsThis]
	public static StringBuilder TrimEnd(this StringBuilder sb)
	{
		return TrimEnd(sb, char.IsWhiteSpace);
	}

	[return: ReturnsThis]
	public static StringBuilder TrimEnd(this StringBuilder sb, char c, bool andWhiteSpace)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (sb.Length == 0) return sb;

		Func<char, bool> predicate;
		if (andWhiteSpace)
		{
			predicate = sbChar =>
				sbChar == c ||
				char.IsWhiteSpace(sbChar);
		}
		else
		{
			predicate = sbChar =>
				sbChar == c;
		}
		return TrimEnd(sb, predicate);
	}

	[return: ReturnsThis]
	public static StringBuilder TrimEnd(this StringBuilder sb, char c0, char c1, bool andWhiteSpace)
	{
		Func<char, bool> predicate;
		if (andWhiteSpace)
		{
			predicate = sbChar =>
				sbChar == c0 ||
				sbChar == c1 ||
				char.IsWhiteSpace(sbChar);
		}
		else
		{
			predicate = sbChar =>
				sbChar == c0 ||
				sbChar == c1;
		}
		return TrimEnd(sb, predicate);
	}

	[return: ReturnsThis]
	public static StringBuilder TrimEnd(this StringBuilder sb, char c0, char c1, char c2, bool andWhiteSpace)
	{
		Func<char, bool> predicate;
		if (andWhiteSpace)
		{
			predicate = sbChar =>
				sbChar == c0 ||
				sbChar == c1 ||
				sbChar == c2 ||
				char.IsWhiteSpace(sbChar);
		}
		else
		{
			predicate = sbChar =>
				sbChar == c0 ||
				sbChar == c1 ||
				sbChar == c2;
		}
		return TrimEnd(sb, predicate);
	}

	[return: ReturnsThis]
	public static StringBuilder TrimEnd(this StringBuilder sb, Func<char, bool> predicate)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (predicate is null) throw new ArgumentNullException(nameof(predicate));
		if (sb.Length == 0) return sb;

		var firstLastIdx = -1;
		for (var i = sb.Length - 1; i >= 0; i--)
		{
			var sbChar = sb[i];
			if (!predicate(sbChar))
			{
				firstLastIdx = i;
				break;
			}
		}
		if (firstLastIdx < 0)
		{
			sb.Length = 0; // All chars from start to end match the predicate.
			return sb;
		}

		var diff = sb.Length - (firstLastIdx + 1);
		sb.Length = sb.Length - diff;

		return sb;
	}

	[return: ReturnsThis]
	public static StringBuilder TrimEnd(this StringBuilder sb, string suffix, bool ignoreCase)
	{
		return TrimSuffix(sb, suffix, ignoreCase);
	}

	[return: ReturnsThis]
	public static StringBuilder TrimSuffix(this StringBuilder sb, string suffix, bool ignoreCase)
	{
		if (sb is null) throw new ArgumentNullException(nameof(sb));
		if (suffix is null) throw new ArgumentNullException(nameof(suffix));

		if (EndsWith(sb, suffix, ignoreCase))
			sb.Length -= suffix.Length;

		return sb;
	}

	/// <summary>
	/// Writes the string builder to a text stream.
	/// </summary>
	/// <param name="builder">
	/// The <see cref="StringBuilder"/> to write to the stream.
	/// </param>
	/// <param name="textWriter">
	/// The stream to write to.
	/// </param>
	/// <returns>
	/// The total count of chars written to the stream.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="builder"/> is <see langword="null"/>.
	/// <para>-or-</para>
	/// <paramref name="textWriter"/> is <see langword="null"/>.
	/// </exception>
	public static int WriteToTextWriter(this StringBuilder builder, TextWriter textWriter)
	{
		if (builder is null) throw new ArgumentNullException(nameof(builder));
		if (textWriter is null) throw new ArgumentNullException(nameof(textWriter));

		if (builder.Length == 0) return 0;

		var totalX = 0;
		foreach (var (b, idx, cnt) in builder.GetChunks2())
		{
			textWriter.Write(b, 0, cnt);
			totalX += cnt;
		}
		return totalX;
	}

	/// <summary>
	/// Writes the string builder to a text stream asynchronously.
	/// </summary>
	/// <param name="builder">
	/// The <see cref="StringBuilder"/> to write to the stream.
	/// </param>
	/// <param name="textWriter">
	/// The stream to write to.
	/// </param>
	/// <param name="cancellationToken">
	/// A task cancellation token.
	/// </param>
	/// <returns>
	/// A task that represents the asynchronous write operation. The value of the
	/// task object is the total count of chars written to the stream.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="builder"/> is <see langword="null"/>.
	/// <para>-or-</para>
	/// <paramref name="textWriter"/> is <see langword="null"/>.
	/// </exception>
	public static async Task<int> WriteToTextWriterAsync(this StringBuilder builder, TextWriter textWriter, CancellationToken cancellationToken = default)
	{
		if (builder is null) throw new ArgumentNullException(nameof(builder));
		if (textWriter is null) throw new ArgumentNullException(nameof(textWriter));

		if (builder.Length == 0) return 0;

		if (textWriter is StreamWriter streamWriter)
			return await builder.WriteToTextWriterAsync(streamWriter, cancellationToken).ConfigureAwait(false);

		var totalCount = 0;
		foreach (var (charBuffer, idx, cnt) in builder.GetChunks2())
		{
			cancellationToken.ThrowIfCancellationRequested();
			await textWriter.WriteAsync(charBuffer, 0, cnt).ConfigureAwait(false);
			totalCount += cnt;
		}
		return totalCount;
	}

	/// <summary>
	/// Writes the string builder to a stream writer asynchronously.
	/// </summary>
	/// <param name="builder">
	/// The <see cref="StringBuilder"/> to write to the stream.
	/// </param>
	/// <param name="streamWriter">
	/// The stream to write to.
	/// </param>
	/// <param name="cancellationToken">
	/// A task cancellation token.
	/// </param>
	/// <returns>
	/// A task that represents the asynchronous write operation. The value of the
	/// task object is the total count of chars written to the stream.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="builder"/> is <see langword="null"/>.
	/// <para>-or-</para>
	/// <paramref name="streamWriter"/> is <see langword="null"/>.
	/// </exception>
	public static async Task<int> WriteToTextWriterAsync(this StringBuilder builder, StreamWriter streamWriter, CancellationToken cancellationToken = default)
	{
		if (builder is null) throw new ArgumentNullException(nameof(builder));
		if (streamWriter is null) throw new ArgumentNullException(nameof(streamWriter));

		if (builder.Length == 0) return 0;

		return streamWriter.TryGetCharBufferInfo(out _, out _)
			? await builder.WriteToTextWriterInChunksAsync(streamWriter, cancellationToken).ConfigureAwait(false)
			: await builder.WriteToTextWriterInChunksAsync(streamWriter, cancellationToken).ConfigureAwait(false);
	}

	private static async Task<int> WriteToTextWriterInChunksAsync(this StringBuilder builder, StreamWriter streamWriter, CancellationToken cancellationToken = default)
	{
		var totalCount = 0;
		foreach (var chunk in builder.GetChunks2())
		{
			cancellationToken.ThrowIfCancellationRequested();
			if (chunk.Length > 0)
			{
				await streamWriter.WriteAsync(chunk.Buffer, 0, chunk.Length).ConfigureAwait(false);
				totalCount += chunk.Length;
			}
		}
		return totalCount;
	}

	/// <summary>
	/// Writes the string builder in a <see cref="StringWriter"/> to a text stream asynchronously.
	/// </summary>
	/// <param name="stringWriter">
	/// The <see cref="StringWriter"/> to write to the stream.
	/// </param>
	/// <param name="textWriter">
	/// The stream to write the string builder to.
	/// </param>
	/// <param name="cancellationToken">
	/// A task cancellation token.
	/// </param>
	/// <returns>
	/// A task that represents the asynchronous write operation. The value of the
	/// task object is the total count of chars written to the stream.
	/// </returns>
	/// <exception cref="ArgumentNullException">
	/// <paramref name="stringWriter"/> is <see langword="null"/>.
	/// <para>-or-</para>
	/// <paramref name="textWriter"/> is <see langword="null"/>.
	/// </exception>
	public static Task<int> WriteToTextWriterAsync(this StringWriter stringWriter, TextWriter textWriter, CancellationToken cancellationToken = default)
	{
		if (stringWriter is null) throw new ArgumentNullException(nameof(stringWriter));
		if (textWriter is null) throw new ArgumentNullException(nameof(textWriter));

		return stringWriter.GetStringBuilder().WriteToTextWriterAsync(textWriter, cancellationToken);
	}
}
