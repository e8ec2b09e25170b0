/*
 * Gets an HttpWebResponse from an HttpWebRequest and treats HTTP error statuses as ordinary
 * responses. When GetResponse throws a WebException that carries an HttpWebResponse, that response
 * is returned instead of the exception. The obsolete overload still throws on other failures,
 * while the Boolean overload reports them through its result and out parameters.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;


namespace Meldanor.Utility
{
	public static class HttpWebRequestExtensions
	{
		/// <exception cref="System.ArgumentNullException">
		/// <paramref name="request" /> is <see langword="null" />.
		/// </exception>
		[Obsolete( "Because this method still throws exceptions it doesn't really conform to the TryFoo pattern. Use the `TryGetResponse( this HttpWebRequest request, out HttpWebResponse response, out WebException webException )` overload instead." )]
		public static HttpWebResponse TryGetResponse( this HttpWebRequest request )
		{
			if( request == null )
				throw new ArgumentNullException( nameof( request ) );

			try
			{
				return (HttpWebResponse)request.GetResponse();
			}
			catch( WebException webEx ) when( webEx.Response != null )
			{
				// The exception filter lets a WebException without a response propagate. One whose
				// response is not an HttpWebResponse is rethrown here.
				if( webEx.Response is HttpWebResponse res) return res;

				throw;
			}
		}

		public static Boolean TryGetResponse( this HttpWebRequest request, [NotNullWhen(true)] out HttpWebResponse response, out WebException webException )
		{
			if( request == null )
			{
				response = default;
				webException = default;
				return false;
			}

			try
			{
				response = (HttpWebResponse)request.GetResponse();
				webException = null;
				return true;
			}
			catch( WebException webEx )
			{
				webException = webEx;
				// Returns true with a response for error statuses such as 404, so callers must
				// check webException or the status code. False means no response was obtained.
				// Exceptions other than the three caught types still propagate.
				if( webEx.Response is HttpWebResponse res)
				{
					response = res;
					return true;
				}

				response = null;
				return false;
			}
			catch( InvalidOperationException )
			{
				response = null;
				webException = null;
				return false;
			}
			catch( NotSupportedException )
			{
				response = null;
				webException = null;
				return false;
			}
		}
	}
}
