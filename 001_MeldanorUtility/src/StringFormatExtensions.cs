using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Meldanor.Utility;

/// <summary>
/// Provides extension methods for formatting using <see cref="String.Format(IFormatProvider,string,object[])"/>.
/// </summary>
public static class StringFormatExtensions
{
	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="formatProvider">The application-specified object supplying culture-specific formatting information.</param>
	/// <param name="arg0">An object to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalent of the corresponding
	/// instance of <see cref="System.Object"/> in <paramref name="arg0"/>.</returns>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string Fmt([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, IFormatProvider formatProvider, object arg0)
	{
		return string.Format(formatProvider, format, arg0);
	}	

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="formatProvider">The application-specified object supplying culture-specific formatting information.</param>
	/// <param name="arg0">The first object to format.</param>
	/// <param name="arg1">The second object to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalents of the corresponding
	/// instances of <see cref="System.Object"/> in <paramref name="arg0"/> and <paramref name="arg1"/>.</returns>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string Fmt([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, IFormatProvider formatProvider, object arg0, object arg1)
	{
		return string.Format(formatProvider, format, arg0, arg1);
	}

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="formatProvider">The application-specified object supplying culture-specific formatting information.</param>
	/// <param name="arg0">The first object to format.</param>
	/// <param name="arg1">The second object to format.</param>
	/// <param name="arg2">The third object to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalents of the corresponding
	/// instances of <see cref="System.Object"/> in <paramref name="arg0"/>, <paramref name="arg1"/>, and <paramref name="arg2"/>.</returns>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string Fmt([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, IFormatProvider formatProvider, object arg0, object arg1, object arg2)
	{
		return string.Format(formatProvider, format, arg0, arg1, arg2);
	}

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="formatProvider">The application-specified object supplying culture-specific formatting information.</param>
	/// <param name="args">The objects to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalents of the corresponding instances of
	/// <see cref="System.Object"/> in <paramref name="args"/>.</returns>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string Fmt([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, IFormatProvider formatProvider, params object[] args)
	{
		return string.Format(formatProvider, format, args ?? Array.Empty<object>());		
	}
	
	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents using the current culture.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="arg0">An object to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalent of the corresponding
	/// instance of <see cref="System.Object"/> in <paramref name="arg0"/> using the current culture.</returns>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string Fmt([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, object arg0)
	{
		return string.Format(CultureInfo.CurrentCulture, format, arg0);
	}

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents using the current culture.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="arg0">The first object to format.</param>
	/// <param name="arg1">The second object to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalents of the corresponding
	/// instances of <see cref="System.Object"/> in <paramref name="arg0"/> and <paramref name="arg1"/>
	/// using the current culture.</returns>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string Fmt([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, object arg0, object arg1)
	{
		return string.Format(CultureInfo.CurrentCulture, format, arg0, arg1);
	}

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents using the current culture.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="arg0">The first object to format.</param>
	/// <param name="arg1">The second object to format.</param>
	/// <param name="arg2">The third object to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalents of the corresponding
	/// instances of <see cref="System.Object"/> in <paramref name="arg0"/>, <paramref name="arg1"/>, and <paramref name="arg2"/>
	/// using the current culture.</returns>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string Fmt([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, object arg0, object arg1, object arg2)
	{
		return string.Format(CultureInfo.CurrentCulture, format, arg0, arg1, arg2);
	}

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents using the current culture.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="args">The objects to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalents of the corresponding instances of
	/// <see cref="System.Object"/> in <paramref name="args"/> using the current culture.</returns>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string Fmt([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, params object[] args)
	{
		return string.Format(CultureInfo.CurrentCulture, format, args ?? Array.Empty<object>());		
	}

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents using the invariant culture.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="arg0">An object to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalent of the corresponding
	/// instance of <see cref="System.Object"/> in <paramref name="arg0"/> using the invariant culture.</returns>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string FmtInv([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, object arg0)
	{
		return string.Format(CultureInfo.InvariantCulture, format, arg0);
	}

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents using the invariant culture.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="arg0">The first object to format.</param>
	/// <param name="arg1">The second object to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalents of the corresponding
	/// instances of <see cref="System.Object"/> in <paramref name="arg0"/> and <paramref name="arg1"/>
	/// using the invariant culture.</returns>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string FmtInv([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, object arg0, object arg1)
	{
		return string.Format(CultureInfo.InvariantCulture, format, arg0, arg1);
	}

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents using the invariant culture.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="arg0">The first object to format.</param>
	/// <param name="arg1">The second object to format.</param>
	/// <param name="arg2">The third object to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalents of the corresponding
	/// instances of <see cref="System.Object"/> in <paramref name="arg0"/>, <paramref name="arg1"/>, and <paramref name="arg2"/>
	/// using the invariant culture.</returns>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string FmtInv([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, object arg0, object arg1, object arg2)
	{
		return string.Format(CultureInfo.InvariantCulture, format, arg0, arg1, arg2);
	}

	/// <summary>Replaces format items in the <paramref name="format"/> with text equivalents using the invariant culture.</summary>
	/// <param name="format">The format item string to be extended.</param>
	/// <param name="args">The objects to format.</param>
	/// <returns>A copy of the current <paramref name="format"/> in which the format items have been replaced
	/// by the <see cref="System.String.ToString()">String.ToString()</see> equivalents of the corresponding instances of
	/// <see cref="System.Object"/> in <paramref name="args"/> using the invariant culture.</returns>
	/// <exception cref="System.ArgumentNullException">
	/// <paramref name="format"/> is <see langword="null"/>.
	/// </exception>
	/// <exception cref="System.FormatException">
	/// The composite format string is invalid.
	/// </exception>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static string FmtInv([StringSyntax(StringSyntaxAttribute.CompositeFormat)] this string format, params object[] args)
	{
		return string.Format(CultureInfo.InvariantCulture, format, args ?? Array.Empty<object>());		
	}
}
