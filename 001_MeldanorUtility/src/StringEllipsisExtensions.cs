using System;

namespace Meldanor.Utility
{
	public static class StringEllipsisExtensions
	{
		/// <summary>Returns <paramref name="value"/> unchanged when it is not longer than <paramref name="maxLength"/>, otherwise its first (<paramref name="maxLength"/> - <paramref name="ellipsis"/>.Length) characters followed by <paramref name="ellipsis"/>.</summary>
		public static String Ellipsis2( this String value, Int32 maxLength, String ellipsis )
		{
			if( value    == null ) throw new ArgumentNullException( nameof( value ) );
			if( ellipsis == null ) throw new ArgumentNullException( nameof( ellipsis ) );

			if( value.Length <= maxLength ) return value;

			return value.Substring( 0, maxLength - ellipsis.Length ) + ellipsis;
		}
	}
}
