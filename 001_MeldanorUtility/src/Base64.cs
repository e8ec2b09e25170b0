using System;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
	public static class Base64
	{
		/// <summary>Decodes base-64 text. Returns <see langword="false"/> (and does not throw) when <paramref name="value"/> is <see langword="null"/> or not valid base-64.</summary>
		public static Boolean TryParse( String? value, [NotNullWhen(true)] out Byte[]? bytes )
		{
			if( value == null )
			{
				bytes = null;
				return false;
			}

			Byte[] buffer = new Byte[ ( value.Length * 3 + 3 ) / 4 ];
			if( Convert.TryFromBase64String( value, buffer, out Int32 written ) )
			{
				bytes = buffer.AsSpan( 0, written ).ToArray();
				return true;
			}

			bytes = null;
			return false;
		}
	}
}
