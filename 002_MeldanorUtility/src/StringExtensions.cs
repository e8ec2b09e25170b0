using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Meldanor.Utility
{
	public static class StringExtensions
	{
		public static string ToInsecureString(this SecureString value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			IntPtr p = Marshal.SecureStringToBSTR(value);
			if (p == IntPtr.Zero)
				throw new InvalidOperationException("SecureStringToBSTR failed.");
			try
			{
				return Marshal.PtrToStringBSTR(p);
			}
			finally
			{
				Marshal.ZeroFreeBSTR(p);
			}
		}

		public static string FormatPlaceholderNodes(this string format, Func<string, string> getValue)
		{
			return PlaceholderNode.Read(format, '<', '>').Write(getValue);
		}

		public static string FormatPlaceholderNodes(this string format, char startDelimiter, char endDelimiter, Func<string, string> getValue)
		{
			return PlaceholderNode.Read(format, startDelimiter, endDelimiter).Write(getValue);
		}

		public static string GetSubstringBetween(this string value, string startDelimiter, string endDelimiter)
		{
			return GetSubstringBetween(value, startDelimiter, endDelimiter, StringComparison.Ordinal);
		}

		public static string GetSubstringBetween(this string value, string startDelimiter, string endDelimiter, StringComparison comparisonType)
		{
			return GetSubstringBetween(value, startDelimiter, endDelimiter, comparisonType, false);
		}

		public static string GetSubstringBetween(this string value, string startDelimiter, string endDelimiter, StringComparison comparisonType, bool endDelimiterIsOptional)
		{
			if (value == null)
				return null;
			if (string.IsNullOrEmpty(value))
				return "";

			int startIndex;
			if (startDelimiter == null)
				startIndex = 0;
			else
			{
				startIndex = value.IndexOf(startDelimiter, comparisonType);
				if (startIndex == -1)
					return null;
				startIndex += startDelimiter.Length;
			}

			int endIndex;
			if (endDelimiter == null)
				endIndex = value.Length;
			else
			{
				endIndex = value.IndexOf(endDelimiter, startIndex, comparisonType);
				if (endIndex == -1)
				{
					if (!endDelimiterIsOptional)
						return null;
					endIndex = value.Length;
				}
			}

			return value.Substring(startIndex, endIndex - startIndex);
		}

		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}

		public static bool IsNullOrWhiteSpace(this string value)
		{
			return string.IsNullOrWhiteSpace(value);
		}

		public static bool IsSet(this string value)
		{
			return !string.IsNullOrWhiteSpace(value);
		}

		#region Compact Culture Methods
		public static bool EqualsCurrent(this string value, string other)
		{
			return string.Equals(value, other, StringComparison.CurrentCulture);
		}

		public static bool EqualsCurrentCI(this string value, string other)
		{
			return string.Equals(value, other, StringComparison.CurrentCultureIgnoreCase);
		}

		public static bool EqualsOrdinal(this string value, string other)
		{
			return string.Equals(value, other, StringComparison.Ordinal);
		}

		public static bool EqualsOrdinalCI(this string value, string other)
		{
			return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
		}

		#endregion
	}
}
