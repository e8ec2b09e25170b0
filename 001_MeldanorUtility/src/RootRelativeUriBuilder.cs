/*
 * Holds a root-relative URI as three stored, already-encoded parts: a path that starts with '/', a
 * query without its '?', and a fragment without its '#'. It rebuilds them into a string, a
 * relative Uri or a UriBuilder. Constructors split their input with Extract and pass each part
 * through SetPath, SetQuery and SetFragment, which either validate pre-encoded text or
 * percent-encode raw text. The query helpers parse Query into name/value pairs, edit them and
 * serialize them back through SetQuery. Setters return this so calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;


namespace Meldanor.Utility
{
	public class RootRelativeUriBuilder
	{
		/// <summary>
		/// SetPath also restores "/" for null or empty input, so ToString output always begins with
		/// '/'.
		/// </summary>
		public String Path { get; private set; } = "/";

		/// <summary>
		/// Query and Fragment are never null, because their setters store an empty string for null
		/// input. ToString and ToUriBuilder therefore read Length directly.
		/// </summary>
		public String Query { get; private set; } = String.Empty;

		public String Fragment { get; private set; } = String.Empty;

		public RootRelativeUriBuilder()
		{
		}

		/// <exception cref="T:System.ArgumentNullException">
		/// <paramref name="uri" /> is <see langword="null" />.
		/// </exception>
		public RootRelativeUriBuilder( Uri uri )
		{
			if( uri == null )
				throw new ArgumentNullException( nameof( uri ) );

			String pathPart;
			String queryPart;
			String fragmentPart;
			// Only the text from GetAbsolutePathQueryAndFragment is kept, so the scheme, host and
			// port of an absolute URI are not stored.
			if( uri.IsAbsoluteUri )
			{
				(pathPart, queryPart, fragmentPart) = Extract( uri.GetAbsolutePathQueryAndFragment() );

				// .SetPath() will just treat the value as a relative path and will automatically prepend "/".
				this.SetPath( pathPart, valueIsEncoded: true );
				this.SetQuery( queryPart, valueIsEncoded: true );
				this.SetFragment( fragmentPart, valueIsEncoded: true );
			}
			else
			{
				(pathPart, queryPart, fragmentPart) = Extract( uri.OriginalString );

				// assume it's already relative, since Uri(String) doesn't check.
				this.SetPath( pathPart, valueIsEncoded: true );
				this.SetQuery( queryPart, valueIsEncoded: true );
				this.SetFragment( fragmentPart, valueIsEncoded: true );
			}
		}

		/// <exception cref="ArgumentNullException"><paramref name="preEncodedPathQueryAndFragment" /> null.</exception>
		public RootRelativeUriBuilder( String preEncodedPathQueryAndFragment )
		{
			if( preEncodedPathQueryAndFragment == null )
				throw new ArgumentNullException( nameof( preEncodedPathQueryAndFragment ) );

			// Trimming before Extract keeps surrounding whitespace out of the path and the
			// fragment.
			preEncodedPathQueryAndFragment = preEncodedPathQueryAndFragment.Trim();

			(String path, String query, String fragment) = Extract( preEncodedPathQueryAndFragment );
			this.SetPath( path, valueIsEncoded: true );
			this.SetQuery( query, valueIsEncoded: true );
			this.SetFragment( fragment, valueIsEncoded: true );
		}

		/// <summary>
		/// A call with one string binds to the single-parameter constructor, because C# prefers the
		/// overload that needs no default arguments. This constructor is reached with two or more
		/// arguments or with named ones. A null part keeps its default, and values are treated as
		/// pre-encoded, so a '?' in path throws.
		/// </summary>
		public RootRelativeUriBuilder( String path = null, String query = null, String fragment = null )
		{
			if( path != null )
			{
				path = path.Trim();
				this.SetPath( path, valueIsEncoded: true );
			}

			if( query != null )
			{
				query = query.Trim();
				this.SetQuery( query, valueIsEncoded: true );
			}

			if( fragment != null )
			{
				fragment = fragment.Trim();
				this.SetFragment( fragment, valueIsEncoded: true );
			}
		}

		/// <returns>
		/// Never <see langword="null" />
		/// </returns>
		private static ( String pathPred, String query, String fragment ) Extract( String value )
		{
			// * If '?' exists but not '#', then: put everything before '?' in path, everything behind '?' in query and since '#' doesn't exist, fragment is null.
			// * If only '#' exists then everything before '#' goes in path, everything behind '#' goes in fragment and query is null.

			Int32 pindH = value.IndexOfOrd( '#' );
			// '?' is searched only before the first '#', so a '?' inside the fragment stays there.
			// For example, "a#b?c" gives pindH=1 and pindQ=-1, and the result is ("a", null,
			// "b?c").
			Int32 pindQ = pindH == -1 ? value.IndexOfOrd( '?' ) : value.IndexOf( '?', 0, pindH );

			// With neither separator, the whole value is the path. The null query and fragment
			// become empty strings in the setters.
			if( pindQ == -1 && pindH == -1 )
				return (value, null, null);

			if( pindQ > -1 && pindH == -1 )
			{
				var path = value.Substring( 0, pindQ );
				var query = value.Length >= pindQ ? value.Substring( pindQ + 1 ) : String.Empty;

				return (path, query, null);
			}

			if( pindQ == -1 && pindH > -1 )
			{
				var path  = value.Substring( 0, pindH );
				var frag  = value.Length >= pindH ? value.Substring( pindH + 1 ) : String.Empty;

				return (path, null, frag);
			}

			// both exist
			if( true )
			{
				// For "/p?x=1#f", pindQ=2 and pindH=6, which gives path "/p", a query of length
				// 6-2-1=3 ("x=1") and fragment "f". A trailing "?" or "#" yields an empty part.
				var path  = value.Substring( 0, pindQ                     );
				var query = value.Substring( pindQ + 1, ( pindH - pindQ ) - 1 );
				var frag  = value.Length >= pindH ? value.Substring( pindH + 1 ) : String.Empty;
				return (path, query, frag);

			}
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		// PATH
		private static readonly char[] _encodedPathBadChars = new[] { '?', '#', '[', ']' };
		
		public RootRelativeUriBuilder SetPath( String value, Boolean valueIsEncoded )
		{
			// Only null or empty input resets the path to "/". Whitespace is validated like any
			// other text.
			if( String.IsNullOrEmpty( value ) )
			{
				this.Path = "/";
			}
			else
			{
				if( valueIsEncoded )
				{
					// A pre-encoded path may not contain '?', '#', '[' or ']', and every '%' must
					// start a two-hex-digit escape. '/' is allowed, so multi-segment paths pass
					// through.
					ValidateEncodedUriComponent( value, _encodedPathBadChars, nameof(value) );
				}
				else
				{
					// EscapeDataString also encodes '/', so an unencoded "a/b" becomes the single
					// segment "/a%2Fb".
					value = Uri.EscapeDataString( value );
				}

				// A leading '/' is added only when it is missing: "x" becomes "/x", and "/x" is
				// unchanged.
				if( value.StartsWith( '/' ) )
				{
					this.Path = value;
				}
				else
				{
					this.Path = "/" + value;
				}
			}
			return this;
		}

		static readonly Char[] _pathSegmentSep = new Char[] { '/' };
		/// <summary>
		/// This is an iterator, so its checks and decoding run only when the result is enumerated.
		/// </summary>
		public IEnumerable<String> GetPathSegments( Boolean decodeSegments = true )
		{
			// Special-case:
			if( this.Path == "/" )
			{
				// The root path yields one empty segment rather than none.
				yield return String.Empty;
			}
			else
			{
				// Empty entries are kept, so "/a//b/" splits into "", "a", "", "b", "", and the
				// loop yields "a", "", "b", "".
				var segments = this.Path.Split( _pathSegmentSep, StringSplitOptions.None );
				if( segments.Length < 2 )
					throw new InvalidOperationException( "Expected at least 2 path segments." );

				if( segments[0].Length != 0 )
					throw new InvalidOperationException( "Expected first path segment to be empty." );

				for( int i = 1; i < segments.Length; i++ )
				{
					var item = segments[i];

					// UnescapeDataString turns "%2F" inside a segment back into '/', so decoded
					// segments cannot always be rejoined with '/'.
					if( decodeSegments )
						yield return Uri.UnescapeDataString( item );
					else
						yield return item;
				}
			}
		}

		public RootRelativeUriBuilder SetPathSegments( IEnumerable<String> segments, Boolean segmentsAreEncoded )
		{
			if( segments == null )
				throw new ArgumentNullException( nameof( segments ) );

			// Every segment gets a leading '/', but a null or whitespace segment adds no text:
			// ["a", " ", "b"] becomes "/a//b". An empty sequence produces "", which SetPath turns
			// into "/".
			var sb = new StringBuilder();
			foreach( var segment in segments )
			{
				sb.Append( '/' );
				if( !String.IsNullOrWhiteSpace( segment ) )
				{
					if( segmentsAreEncoded )
					{
						// An encoded segment also may not contain '/', because that would split it
						// into two segments.
						Int32 i = segment.IndexOfAny( _encodedPathBadChars );
						if( i == -1 ) i = segment.IndexOfOrd('/');
						if( i > -1 )
							throw new ArgumentException( $"Segment contains an illegal character at index {i}.");

						sb.Append( segment );
					}
					else
					{
						var encodedSegment = Uri.EscapeDataString( segment );
						sb.Append( encodedSegment );
					}
				}
			}

			var s = sb.ToString();
			// The assembled string goes through SetPath as encoded text, so percent escapes in the
			// segments are validated there.
			this.SetPath( s, valueIsEncoded: true );
			return this;
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		// QUERY
		private static readonly char[] _encodedQueryBadChars = new[] { '#', '[', ']' };
		
		public RootRelativeUriBuilder SetQuery( String value, Boolean valueIsEncoded )
		{
			if( value == null || String.IsNullOrEmpty( value ) )
			{
				this.Query = String.Empty;
			}
			else
			{
				// TrimStart removes every leading '?', so "??a=1" is stored as "a=1".
				value = value.TrimStart( new[] { '?' } );

				if( valueIsEncoded )
				{
					ValidateEncodedUriComponent( value, _encodedQueryBadChars, nameof(value) );
				}
				else
				{
					// A raw query is escaped as a whole, which also encodes '=' and '&'. Building
					// name/value pairs needs AddQueryParameter or SetQueryParameters.
					value = Uri.EscapeDataString( value );
				}

				this.Query = value;
			}

			return this;
		}

		public RootRelativeUriBuilder AddQueryParameter( String key, String value, Boolean keyIsEncoded = true, Boolean valueIsEncoded = false )
		{
			// Appends one pair after the existing query without replacing matching keys, so
			// duplicates accumulate. For example, with Query "a=1", AddQueryParameter("b", "x y")
			// gives "a=1&b=x+y".
			var sb = new StringBuilder();
			sb.Append( this.Query );

			if( sb.Length > 0 ) sb.Append( '&' );

			AppendEncodedQueryParameter( sb: sb, key: key, value: value, keyIsEncoded: keyIsEncoded, valueIsEncoded: valueIsEncoded );

			String encodedQ = sb.ToString();

			// The combined query is validated again through SetQuery as encoded text.
			this.SetQuery( encodedQ, valueIsEncoded: true );
			return this;
		}

		private static void AppendEncodedQueryParameter( StringBuilder sb, String key, String value, Boolean keyIsEncoded, Boolean valueIsEncoded )
		{
			// A blank key throws ArgumentException here, while SetQueryParameter throws
			// ArgumentNullException for the same input.
			if( String.IsNullOrWhiteSpace( key ) )
				throw new ArgumentException( message: "Query parameter keys cannot be null, empty or whitespace.", paramName: nameof(key) );

			if( keyIsEncoded )
			{
				// Only the encoded key is checked here. An encoded value is appended as given and
				// is validated when the caller passes the whole query to SetQuery.
				ValidateEncodedUriComponent( key, _encodedQueryBadChars, nameof(key) );
				sb.Append( key );
			}
			else
			{
				sb.Append( Uri.EscapeDataString( key ) );
			}

			// A null value writes the bare key with no '='. An empty string writes "key=".
			if( value != null )
			{
				sb.Append( '=' );

				if( valueIsEncoded )
				{
					sb.Append( value );
				}
				else
				{
					// Uri.EscapeDataString() encodes " " as "%20".
					// Back-compatibility demands we move to encoding " " as '+' in this way for w3 compliance (apparently): https://stackoverflow.com/questions/7445131/in-a-query-string-is-20-equivalent-to
					// Though OData v4 specifically dissallows '+' as an escaped space in the current working draft (Part 2, Section 3.7).
					// FYI HttpUtility also encodes ' ' as '+': https://github.com/microsoft/referencesource/blob/master/System.Web/HttpUtility.cs#L326

					// So first we encode the value with EscapeDataString and then replace "%20"s.

					String processedValue = Uri.EscapeDataString( value );
					// EscapeDataString has already turned a literal '+' into "%2B", so the '+'
					// produced here can only stand for a space.
					processedValue = processedValue.ReplaceOrd( "%20", "+" );

					sb.Append( processedValue );
				}
			}
		}

		private static readonly Char[] _queryParameterSep = new Char[] { '&' };
		public IEnumerable<KeyValuePair<String,String>> GetQueryParameters( Boolean decodeNamesAndValues = true )
		{
			// Empty entries are dropped, so "a=1&&b" yields two pairs. The method is lazy and
			// reads Query only when enumerated.
			var pairs = this.Query.Split( _queryParameterSep, StringSplitOptions.RemoveEmptyEntries );

			foreach( var pair in pairs )
			{
				String name, value;
				Int32 i = pair.IndexOfOrd('=');
				if( i == -1 )
				{
					// no equal-sign, so it's bare parameter name:
					name   = pair;
					value = null;
				}
				else if( i == pair.Length - 1 )
				{
					// trailing equal-sign, so empty parameter value:
					name   = pair.Substring( 0, i );
					// A trailing '=' also gives a null value, so "k=" and "k" parse the same, and
					// either is rebuilt as bare "k".
					value = null;
				}
				else
				{
					// The split happens at the first '=', so "a=b=c" gives name "a" and value
					// "b=c".
					name   = pair.Substring( 0, i );
					value = pair.Substring( i + 1 );
				}

				if( decodeNamesAndValues ) name  = Uri2.DecodeParameterText( name  );
				if( decodeNamesAndValues && value != null ) value = Uri2.DecodeParameterText( value );

				yield return new KeyValuePair<String,String>( name, value );
			}
		}

		public RootRelativeUriBuilder SetQueryParameter( String key, String value, Boolean keyIsEncoded = true, Boolean valueIsEncoded = false, Boolean removeExistingDuplicateValues = false )
		{
			if( String.IsNullOrWhiteSpace( key ) )
				throw new ArgumentNullException( nameof( key ) );

			// The key is decoded so that it can be compared with the decoded names from
			// GetQueryParameters. The comparison is ordinal and case-sensitive.
			String decodedKey           = !keyIsEncoded  ? key                    : Uri2.DecodeParameterText( key );
			
			// When the key is absent, the pair is appended through AddQueryParameter with the
			// caller's original encoding flags.
			Boolean hasKeyPair = this.GetQueryParameters( decodeNamesAndValues: true ).Select( (p,idx) => (p.Key, idx) ).Where( t => String.Equals( t.Key, decodedKey, StringComparison.Ordinal ) ).Any();
			if( hasKeyPair )
			{
				// An encoded value is decoded so that every pair can be re-encoded the same way
				// when the query is rebuilt.
				String? decodedValue = valueIsEncoded && value != null ? Uri2.DecodeParameterText( value ) : value;
				Boolean firstFound = false;

				var newPairs = new List<KeyValuePair<String,String>>();
				foreach( var t in this.GetQueryParameters( decodeNamesAndValues: true ).Select( (p,idx) => (p.Key, p.Value, idx) ) )
				{
					// Drop all other duplicates:
					if( removeExistingDuplicateValues && t.Key == decodedKey && firstFound )
					{
						continue;
					}
					else
					{
						if( t.Key == decodedKey )
						{
							if( !firstFound )
							{
								newPairs.Add( new KeyValuePair<String,String>( t.Key, decodedValue ) );
								firstFound = true;
							}
							else
							{
								newPairs.Add( new KeyValuePair<String,String>( t.Key, t.Value ) );
							}
						}
						else
						{
							newPairs.Add( new KeyValuePair<String,String>( t.Key, t.Value ) );
						}
					}
				}

				// The whole query is rebuilt from decoded pairs. The escaping of untouched pairs
				// therefore follows AppendEncodedQueryParameter rather than their original text.
				return this.SetQueryParameters( newPairs, keysAreEncoded: false, valuesAreEncoded: false );
			}
			else
			{
				return this.AddQueryParameter( key, value, keyIsEncoded: keyIsEncoded, valueIsEncoded: valueIsEncoded );
			}
		}

		public RootRelativeUriBuilder SetQueryParameters( IEnumerable<KeyValuePair<String,String>> parameters, Boolean keysAreEncoded = false, Boolean valuesAreEncoded = false )
		{
			if( parameters == null )
				throw new ArgumentNullException( nameof( parameters ) );

			var sb = new StringBuilder();

			// '&' is written only between pairs. An empty sequence clears the query, and the
			// sequence replaces any existing query.
			Boolean first = true;
			foreach( var pair in parameters )
			{
				if( first )
				{
					first = false;
				}
				else
				{
					sb.Append( '&' );
				}

				AppendEncodedQueryParameter(
					sb: sb,
					key: pair.Key,
					value: pair.Value,
					keyIsEncoded: keysAreEncoded,
					valueIsEncoded: valuesAreEncoded
				);
			}

			String encoded = sb.ToString();
			return this.SetQuery( encoded, valueIsEncoded: true );
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		// FRAGMENT
		private static readonly char[] _encodedFragmentBadChars = new[] { '#', '[', ']' };

		public RootRelativeUriBuilder SetFragment( String value, Boolean valueIsEncoded )
		{
			if( String.IsNullOrEmpty( value ) )
			{
				this.Fragment = String.Empty;
			}

			else
			{
				// One leading '#' is dropped, and Trim then strips any remaining '#' at both ends:
				// "##f#" becomes "f". An inner '#' in encoded text still throws.
				if( value.StartsWith( '#' ) ) value = value.Substring( startIndex: 1 );
				value = value.Trim(new[]{'#'});

				if( valueIsEncoded )
				{
					ValidateEncodedUriComponent( value, _encodedFragmentBadChars, nameof(value) );
				}
				else
				{
					value = Uri.EscapeDataString( value );
				}

				this.Fragment = value;
			}

			return this;
		}

		////////////////////////////////////////////////////////////////////////////////////////////
		// FINISH

		/// <summary>Builds the encoded path + query + fragment into a rooted <see cref="String" />.</summary>
		public override String ToString() => this.ToString( includeQuery: true, includeFragment: true );

		public String ToString( Boolean includeQuery, Boolean includeFragment )
		{
			// The capacity covers all three parts plus both separators, so the builder does not
			// need to grow.
			var sb = new StringBuilder( capacity: this.Path.Length + 1 + this.Query.Length + 1 + this.Fragment.Length );

			sb.Append( this.Path );

			// Separators are added only for non-empty parts, so the root path renders as "/" with
			// no trailing '?' or '#'.
			if( includeQuery && this.Query.Length > 0 )
			{
				sb.Append( '?' );
				sb.Append( this.Query );
			}

			if( includeFragment && this.Fragment.Length > 0 )
			{
				sb.Append( '#' );
				sb.Append( this.Fragment );
			}

			return sb.ToString();
		}

		/// <summary>Builds the encoded path + query + fragment into an "origin-form" <see cref="Uri" />.</summary>
		public Uri ToUri() => new Uri( this.ToString(), UriKind.Relative );

		/// <summary>Builds the encoded path + query + fragment into an absolute-URI <see cref="Uri" /> with the given scheme and host.</summary>
		/// <exception cref="ArgumentNullException"><paramref name="scheme" /> or <paramref name="host" /> are <see langword="null" />, empty or whitespace.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="port" /> is not between 0 and 65,535 inclusive.</exception>
		public Uri ToUri( String scheme, String host, Int32? port = null ) => this.ToUriBuilder( scheme, host, port ).Uri;

		/// <summary>Builds the encoded path + query + fragment into a <see cref="UriBuilder" /> with the given scheme and host.</summary>
		/// <exception cref="ArgumentNullException"><paramref name="scheme" /> or <paramref name="host" /> are <see langword="null" />, empty or whitespace.</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="port" /> is not between 0 and 65,535 inclusive.</exception>
		public UriBuilder ToUriBuilder( String scheme, String host, Int32? port = null )
		{
			if( String.IsNullOrWhiteSpace( scheme ) )
				throw new ArgumentNullException( nameof( scheme ) );
			if( String.IsNullOrWhiteSpace( host ) )
				throw new ArgumentNullException( nameof( host ) );
			// A lifted comparison with a null port is false, so a null port skips this check and
			// leaves the scheme's default port to UriBuilder.
			if( port < 0 || port > 65535 )
				throw new ArgumentOutOfRangeException( paramName: nameof(port), actualValue: port!.Value, message: "Value must be between 0 and 65,535 inclusive." );

			var ub = new UriBuilder( scheme, host );
			if( port.HasValue ) ub.Port = port.Value;
			// The stored query and fragment lack their '?' and '#', and UriBuilder's setters add
			// those prefixes.
			ub.Path     = this.Path;
			ub.Query    = this.Query;
			ub.Fragment = this.Fragment;

			return ub;
		}

		private static void ValidateEncodedUriComponent( String value, char[] invalidChars, String parameterName )
		{
			// The first forbidden character causes an exception that reports its index.
			Int32 firstBadCharIndex = value.IndexOfAny( invalidChars );
			if( firstBadCharIndex > -1 )
				throw new ArgumentException( $"Pre-encoded value contains illegal character at {firstBadCharIndex}.", paramName: parameterName );

			// % encoding is special because it needs 2-digits successive: https://tools.ietf.org/html/rfc2396#section-2.4.2
			foreach( Int32 percentIndex in GetAllCharIndexes( value, '%' ) )
			{
				// A '%' needs two characters after it. In "%41" (length 3) the index 0 is less
				// than 1, so the digits are checked. In "a%4" the '%' at index 1 fails the test
				// and throws.
				if( percentIndex < value.Length - 2 )
				{
					Char digit0 = value[percentIndex + 1];
					Char digit1 = value[percentIndex + 2];

					if( !IsHexDigit( digit0 ) || !IsHexDigit( digit1 ) )
						throw new ArgumentException( $"Pre-encoded value contains an improperly escaped percentage character at position {percentIndex}.", paramName: parameterName );
				}
				else
				{
					throw new ArgumentException( $"Pre-encoded value contains an improperly escaped percentage character at position {percentIndex}.", paramName: parameterName );
				}
			}
		}

		private static IEnumerable<Int32> GetAllCharIndexes( String text, Char value )
		{
			// Each search starts one past the previous hit, and matches are yielded lazily.
			var idx = text.IndexOf( value, 0 );
			while( idx > -1 )
			{
				yield return idx;
				idx = text.IndexOf( value, idx + 1 );
			}
		}

		/// <summary>
		/// Char.IsDigit accepts any Unicode decimal digit, not only '0' through '9'. The letters
		/// are accepted in either case.
		/// </summary>
		private static Boolean IsHexDigit( Char c ) => Char.IsDigit( c ) || 'A' <= c && c <= 'F' || 'a' <= c && c <= 'f';
	}
}
