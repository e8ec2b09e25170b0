/*
 * Formats IFormattable values with an explicit format string, using either the current culture or
 * the InvariantCultureInfo from GenericTypeInfoCache for the value's type. FmtQ first checks for a
 * null input and returns valueNullText; otherwise it formats the value and passes the result to
 * ToQuotedString. Overloads without a provider only choose one and forward to the matching
 * four-argument FmtQ.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using System.Globalization;

using Meldanor.Utility.Reflection;


namespace Meldanor.Utility
{
	//
	// summary:
	//      Provides extension methods for types implementing the IFormattable interface.
	//
	public static partial class IFormattableExtensions
	{
	#region Reference Type Extension Methods

		public static String FmtQ<T>(this T value, String? format, IFormatProvider? formatProvider, String valueNullText, String toStringNullText) where T : class, IFormattable
		{
			// The null check comes before ToString, so a null reference never reaches the
			// formatting call, and valueNullText is returned without going through ToQuotedString.
			if (value is null)
			{
				return valueNullText;
			}

			// toStringNullText goes only to ToQuotedString for the formatted text; valueNullText
			// covers only a null input.
			return value.ToString(format, formatProvider).ToQuotedString(toStringNullText);
		}

		public static String FmtQ<T>(this T value, String? format, String valueNullText = "null", String toStringNullText = "null") where T : class, IFormattable
		{
			return value.FmtQ(format, formatProvider: CultureInfo.CurrentCulture, valueNullText, toStringNullText);
		}

		public static String FmtQInv<T>(this T value, String? format, String valueNullText = "null", String toStringNullText = "null") where T : class, IFormattable
		{
			return value.FmtQ(format, formatProvider: GenericTypeInfoCache<T>.InvariantCultureInfo, valueNullText, toStringNullText);
		}

	#endregion Reference Type Extension Methods

	#region Nullable Value Type Extension Methods

		public static String FmtQ<T>(this T? value, String format, IFormatProvider? formatProvider, String valueNullText, String toStringNullText) where T : struct, IFormattable
		{
			// An empty Nullable returns valueNullText without formatting; otherwise the wrapped
			// value takes the same path as the reference-type overload.
			return value.HasValue ? value.Value.ToString(format, formatProvider).ToQuotedString(toStringNullText) : valueNullText;
		}

		public static String FmtQ<T>(this T? value, String? format, String valueNullText = "null", String toStringNullText = "null") where T : struct, IFormattable
		{
			return value.FmtQ(format, formatProvider: CultureInfo.CurrentCulture, valueNullText, toStringNullText);
		}

		public static String FmtQInv<T>(this T? value, String? format, String valueNullText = "null", String toStringNullText = "null") where T : struct, IFormattable
		{
			return value.FmtQ(format, formatProvider: GenericTypeInfoCache<T>.InvariantCultureInfo, valueNullText, toStringNullText);
		}

	#endregion Nullable Value Type Extension Methods

	#region Generic Type Extension Methods

		public static String Fmt<TValue>(this TValue value, String? format) where TValue : notnull, IFormattable
		{
			return value.ToString(format, formatProvider: CultureInfo.CurrentCulture);
		}

		public static String FmtInv<TValue>(this TValue value, String? format) where TValue : notnull, IFormattable
		{
			return value.ToString(format, formatProvider: GenericTypeInfoCache<TValue>.InvariantCultureInfo);
		}

		[return: NotNullIfNotNull(nameof(value))]
		public static String? Fmt<TValue>(this TValue? value, String? format) where TValue : struct, IFormattable
		{
			// The null-conditional call yields null for an empty Nullable, and the
			// NotNullIfNotNull attribute reports that to callers.
			return value?.ToString(format, formatProvider: CultureInfo.CurrentCulture);
		}

		[return: NotNullIfNotNull(nameof(value))]
		public static String? FmtInv<TValue>(this TValue? value, String? format) where TValue : struct, IFormattable
		{
			return value?.ToString(format, formatProvider: GenericTypeInfoCache<TValue>.InvariantCultureInfo);
		}

	#endregion Generic Type Extension Methods
	}
}
