/*
 * Wraps a response body stream so that disposing the stream also disposes the HttpResponseMessage
 * and, when one was given, the HttpClient.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Http;


namespace Meldanor.Utility
{
	public sealed class HttpResponseStreamWrapper : ProxyStream<Stream>
	{
		public HttpResponseStreamWrapper( HttpResponseMessage response, Stream stream )
			: base( stream, false )
		{
			this.Response = response ?? throw new ArgumentNullException( nameof( response ) );
		}

		public HttpResponseStreamWrapper( HttpClient httpClient, HttpResponseMessage response, Stream stream )
			: base( stream, false )
		{
			this.httpClient = httpClient;
			this.Response = response ?? throw new ArgumentNullException( nameof( response ) );
		}

		public HttpResponseMessage Response { get; }

		private readonly HttpClient httpClient;
		private Boolean isDisposed;

		protected override void Dispose( Boolean disposing )
		{
			// isDisposed makes the response and client disposal happen only once, even if Dispose
			// is called repeatedly. base.Dispose still runs on every call.
			if( disposing && !this.isDisposed )
			{
				this.Response.Dispose();
				this.httpClient?.Dispose();
				this.isDisposed = true;
			}

			base.Dispose( disposing );
		}
	}
}
