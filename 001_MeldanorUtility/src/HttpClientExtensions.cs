using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http.Headers;
using System.Text;


namespace Meldanor.Utility
{
	public static class HttpClientExtensions
	{
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="requestHeaders" /> is <see langword="null" />.
		/// </exception>
		public static void SetHttpBasicAuthenticationHeader( this HttpRequestHeaders requestHeaders, string userName, string password, BasicAuthenticationEncoding encoding )
		{
			if( requestHeaders == null )
				throw new ArgumentNullException( nameof( requestHeaders ) );

			requestHeaders.Authorization = CreateHttpBasicAuthenticationHeader( userName, password, encoding );
		}

		public static AuthenticationHeaderValue CreateHttpBasicAuthenticationHeader( string userName, string password, BasicAuthenticationEncoding encoding )
		{
			string parameter = CreateHttpBasicAuthenticationHeaderParameter( userName, password, encoding );
			var value = new AuthenticationHeaderValue( "Basic", parameter );
			return value;
		}

		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="userName" /> is <see langword="null" /> -or-
		/// <paramref name="password" /> is <see langword="null" />
		/// </exception>
		/// <exception cref="System.ArgumentException">
		/// <paramref name="userName" /> contains a colon ':' character.
		/// </exception>
		public static string CreateHttpBasicAuthenticationHeaderParameter( string userName, string password, BasicAuthenticationEncoding encoding )
		{
			if( userName == null )
				throw new ArgumentNullException( nameof( userName ) );
			if( password == null )
				throw new ArgumentNullException( nameof( password ) );

			if( ArgEx.IsInvalid( encoding, nameof( encoding ), out var ex ) )
				throw ex;

			if( userName.ContainsOrd( ':' ) )
				throw new ArgumentException( "HTTP Basic user-name cannot contain the colon ':' character.", nameof( userName ) );

			var enc = GetEncoding( encoding );
			int nUName = enc.GetByteCount( userName );
			int nColon = enc.GetByteCount( ":" );
			int nPWord = enc.GetByteCount( password );

			var bytes = new byte[nUName + nColon + nPWord];
			int n = 0;

			n += enc.GetBytes( userName, 0, userName.Length, bytes, n );
			n += enc.GetBytes( ":", 0, 1, bytes, n );
			n += enc.GetBytes( password, 0, password.Length, bytes, n );

			if( n != bytes.Length )
				throw new InvalidOperationException( "Unexpected number of bytes written." );

			return Convert.ToBase64String( bytes );
		}

		private static Encoding GetEncoding( this BasicAuthenticationEncoding value )
		{
			switch( value )
			{
				case BasicAuthenticationEncoding.Iso88591:
					return Encoding2.Latin1;
				case BasicAuthenticationEncoding.Ascii:
					return Encoding.ASCII;
				case BasicAuthenticationEncoding.Utf8:
					return Encoding2.Utf8NoBom;
				default:
					throw EnumArgumentException.New( value, nameof( value ) );
			}
		}

		/// <returns>
		/// <para>
		/// <see langword="null" /> if: <paramref name="parameter" /> was <see langword="null" /> or the base-64 parameter could not be parsed.
		/// </para>
		/// <para>Otherwise a non-<see langword="null" /> value is returned.</para>
		/// </returns>
		public static (string userName, string password)? TryDecodeBasicAuthenticationParameter( string parameter, BasicAuthenticationEncoding enc ) =>
			TryDecodeBasicAuthenticationParameter( parameter, GetEncoding( enc ) );

		/// <summary>
		/// END user: <paramref name="parameter" /> is the content of the AUTHZ header.
		/// </summary>
		/// <returns>
		/// <para>
		/// <see langword="null" /> if: <paramref name="parameter" /> was <see langword="null" />, <paramref name="encoding" /> was <see langword="null" /> or the base-64 parameter could not be parsed.
		/// </para>
		/// <para>Otherwise a non-<see langword="null" /> value is returned.</para>
		/// </returns>
		public static (string userName, string password)? TryDecodeBasicAuthenticationParameter( string parameter, Encoding encoding )
		{
			if( parameter == null )
				return null;
			if( encoding == null )
				return null;

			if( Base64.TryParse( parameter, out var bytes ) )
			{
				var (userName, password) = encoding.GetString( bytes ).Bifurcate( ':', BifurcateMode.DropSeparator, TrimMode.None );
				return (userName, password ?? String.Empty);
			}

			return null;
		}
	}
}
