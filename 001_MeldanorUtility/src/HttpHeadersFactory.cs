using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;


namespace Meldanor.Utility
{
	public static class HttpHeadersFactory
	{
		private enum KnownHttpHeadersCtor
		{
			/// <summary>A catch-all value meaning none else apply.</summary>
			Unknown,
			/// <summary><c>public HttpContentHeaders()</c></summary>
			Default,
			/// <summary><c>public HttpContentHeaders(HttpContent content, Func&lt;Int32&gt; getByteSize)</c> (introduced in v4.2.920.0)</summary>
			HttpContent,
			/// <summary><c>public HttpContentHeaders(Func&lt;Int64?&gt; getContentLength)</c> (v4.0.30319.0 through to v4.2.919.0 and .NET Standard v2)</summary>
			FuncLength,
		}

		private static Int64? GetNull() => null;

		private static readonly KnownHttpHeadersCtor _httpContentHeadersCtor = GetHttpContentHeadersCtorForCurrentPlatform();

		private static KnownHttpHeadersCtor GetHttpContentHeadersCtorForCurrentPlatform()
		{
			var ctors = typeof(HttpContentHeaders).GetConstructors( BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic );
			if( ctors.FirstOrDefault( ctor => ctor.IsPublic && ctor.GetParameters().Length == 0 ) != null )
			{
				return KnownHttpHeadersCtor.Default;
			}
			else
			{
				var newCtor = ctors.FirstOrDefault( ctor => ctor.GetParameters().Length == 1 );
				if( newCtor != null )
				{
					var param = newCtor.GetParameters().Single();
					if( param.ParameterType == typeof(HttpContent) )
					{
						return KnownHttpHeadersCtor.HttpContent;
					}
					else if( param.ParameterType == typeof(Func<Int64?>) )
					{
						return KnownHttpHeadersCtor.FuncLength;
					}
					else
					{
						Debug.Fail( "Unrecognized constructor-parameter type " + param.ParameterType.FullName + ", new platform-version?" );
						return KnownHttpHeadersCtor.Unknown;
					}
				}
				else
				{
					return KnownHttpHeadersCtor.Unknown;
				}
			}
		}

		private static HttpContentHeaders CreateHttpContentHeaders()
		{
			switch( _httpContentHeadersCtor )
			{
				case KnownHttpHeadersCtor.Default:
					return Activator2.CreateInstance<HttpContentHeaders>();
				case KnownHttpHeadersCtor.HttpContent:
					HttpContent content = null;
					return Activator2.CreateInstance<HttpContentHeaders>( content ); // [.NET v4.2.920.0...]
				case KnownHttpHeadersCtor.FuncLength:
					Func<Int64?> getContentLength = () => null;
					return Activator2.CreateInstance<HttpContentHeaders>( getContentLength ); // [.NET v4], [.NET v4.2.819.0]
				case KnownHttpHeadersCtor.Unknown:
				default:
					throw new InvalidOperationException( "No constructor for HttpContentHeaders is recognized." );
			}
		}

		private static THeaders Populate<THeaders>( THeaders instance, IEnumerable<KeyValuePair<String,String>> headers ) where THeaders : HttpHeaders
		{
			if( headers is null )
				throw new ArgumentNullException(nameof(headers));

			foreach( var hdr in headers )
			{
				instance.TryAddWithoutValidation( hdr.Key, hdr.Value );
			}

			return instance;
		}

		public static HttpContentHeaders CreateContentHeaders( IEnumerable<KeyValuePair<String,String>> headers = null, Func<Int64?> getContentLength = null )
		{
			HttpContentHeaders hdrs;
			if( _httpContentHeadersCtor == KnownHttpHeadersCtor.FuncLength )
			{
				// Just supply the parameter that the constructor requires and pass that through.
				// If `getContentLength == null` then we need to provide our own function delegate that returns null.
				getContentLength ??= GetNull;
				hdrs = Activator2.CreateInstance<HttpContentHeaders>( getContentLength );

			}
			else
			{
				// But otherwise if we're using the other style constructor HttpContentHeaders(), then we'll just use CreateHttpContentHeaders()
				hdrs = CreateHttpContentHeaders();
				var contentLength = getContentLength?.Invoke(); // NOTE: If the caller supplied an `null` function reference then this is fine.
				hdrs.ContentLength = contentLength;
			}

			if( headers == null )
				return hdrs;
			else
				return Populate( hdrs, headers );
		}

		public static HttpRequestHeaders CreateRequestHeaders( IEnumerable<KeyValuePair<String,String>> headers = null )
		{
			HttpRequestHeaders hdrs = Activator2.CreateInstance<HttpRequestHeaders>();
			if( headers == null )
				return hdrs;
			else
				return Populate( hdrs, headers );
		}

		public static HttpResponseHeaders CreateResponseHeaders( IEnumerable<KeyValuePair<String,String>> headers = null )
		{
			var hdrs = CreateHttpResponseHeadersImpl();
			if( headers == null )
				return hdrs;
			else
				return Populate( hdrs, headers );
		}

		private static HttpResponseHeaders CreateHttpResponseHeadersImpl()
		{
			return Activator2.CreateInstance<HttpResponseHeaders>();
		}
	}
}
