/*
 * Renders HTTP headers as text with one "Name: value" line per value, so a header with several
 * values appears on several lines. Flatten collects the output in a StringWriter. Both public
 * methods validate their arguments and then call the private WriteTo, which treats the headers as
 * plain name-to-values pairs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;


namespace Meldanor.Utility
{
	public static class HttpHeadersExtensions
	{
		public static string Flatten( this HttpHeaders headers )
		{
			if( headers == null )
				throw new ArgumentNullException( nameof( headers ) );

			using( var dest = new StringWriter() )
			{
				HttpHeadersExtensions.WriteTo( dest, headers );
				return dest.ToString();
			}
		}

		public static void WriteTo( this HttpHeaders headers, TextWriter writer )
		{
			if( headers == null )
				throw new ArgumentNullException( nameof( headers ) );
			if( writer == null )
				throw new ArgumentNullException( nameof( writer ) );

			HttpHeadersExtensions.WriteTo( writer, headers );
		}

		private static void WriteTo( TextWriter wtr, IEnumerable<KeyValuePair<String, IEnumerable<String>>> headerPairs )
		{
			foreach( var headerPair in headerPairs )
			{
				foreach( var value in headerPair.Value )
				{
					// A value holding CR, LF or a double quote is wrapped in quotes, and its inner
					// quotes are backslash-escaped: a"b becomes "a\"b". Line breaks inside the
					// quotes are written unchanged.
					if( value.ContainsOrd('\n') || value.ContainsOrd('\r') || value.ContainsOrd('"') )
					{
						string escapedValue = value.Replace( "\"", @"\""", StringComparison.Ordinal );
						wtr.WriteLine( "{0}: \"{1}\"", headerPair.Key, escapedValue );
					}
					else
					{
						wtr.WriteLine( "{0}: {1}", headerPair.Key, value );
					}
				}
			}
		}
	}
}
