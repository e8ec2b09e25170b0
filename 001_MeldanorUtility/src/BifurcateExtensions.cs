using System;

namespace Meldanor.Utility
{
	public enum BifurcateMode
	{
		/// <summary>The separator is in neither part.</summary>
		DropSeparator
	}

	public enum TrimMode
	{
		/// <summary>Neither part is trimmed.</summary>
		None
	}

	public static class BifurcateExtensions
	{
		/// <summary>Splits <paramref name="value"/> at the first <paramref name="separator"/>. When there is no separator, returns (<paramref name="value"/>, <see langword="null"/>).</summary>
		public static (String First, String? Second) Bifurcate( this String value, Char separator, BifurcateMode mode, TrimMode trim )
		{
			if( value == null ) throw new ArgumentNullException( nameof( value ) );

			Int32 idx = value.IndexOf( separator );
			if( idx < 0 ) return ( value, null );

			return ( value.Substring( 0, idx ), value.Substring( idx + 1 ) );
		}
	}
}
