/*
 * Extension shorthands for strings: turning a SecureString into an ordinary string, null or
 * whitespace checks, and equality under a fixed StringComparison.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Meldanor.Utility
{
	public static partial class StringExtensions
	{
		/// <summary>
		/// Copies the secret into an unmanaged BSTR and reads it back as a managed string. The
		/// finally block zeroes and frees the BSTR even if the read throws, but the returned string
		/// is an ordinary managed string.
		/// </summary>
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

		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}

		public static bool IsNullOrWhiteSpace(this string value)
		{
			return string.IsNullOrWhiteSpace(value);
		}

		/// <summary>
		/// True only when there is at least one non-whitespace character: null, "" and "  " all
		/// give false.
		/// </summary>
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
