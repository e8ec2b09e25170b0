/*
 * Writes HTML elements through an IHtmlWriter in layered steps. WriteOpenStartTag emits the tag
 * opening and then each attribute, leaving the tag open. The other methods build on it: one closes
 * the start tag with '>', one ends the element with " />", and one adds encoded text and an end
 * tag after a closed start tag.
 */
using System;
using System.Diagnostics.CodeAnalysis;


namespace Meldanor.Utility
{
	public static class HtmlWriterExtensions
	{
		/// <summary>
		/// Leaves the start tag unterminated so that callers can add more attributes or choose how
		/// to close it. A null attributes array writes no attributes. A whitespace-only tagName
		/// throws ArgumentNullException, just as a null one does.
		/// </summary>
		public static void WriteOpenStartTag( this IHtmlWriter w, string tagName, params ( string name, string value )[] attributes )
		{
			if( w == null )
				throw new ArgumentNullException( nameof( w ) );
			if( string.IsNullOrWhiteSpace( tagName ) )
				throw new ArgumentNullException( nameof( tagName ) );

			w.WriteOpenStartTag( tagName );

			if( attributes is not null )
			{
				foreach( var (name, value) in attributes )
					w.WriteAttribute( name, value );
			}
		}

		public static void WriteClosedStartTag( this IHtmlWriter w, string tagName, params ( string name, string value )[] attributes )
		{
			if( w == null )
				throw new ArgumentNullException( nameof( w ) );
			if( string.IsNullOrWhiteSpace( tagName ) )
				throw new ArgumentNullException( nameof( tagName ) );

			WriteOpenStartTag( w, tagName, attributes );
			w.WriteRaw( '>' );
		}

		public static void WriteSelfClosingElement( this IHtmlWriter w, string tagName, params ( string name, string value )[] attributes )
		{
			if( w == null )
				throw new ArgumentNullException( nameof( w ) );
			if( string.IsNullOrWhiteSpace( tagName ) )
				throw new ArgumentNullException( nameof( tagName ) );

			WriteOpenStartTag( w, tagName, attributes );
			w.WriteRaw( " />" );
		}

		public static void WriteTextElement( this IHtmlWriter w, string tagName, string textContent, params ( string name, string value )[] attributes )
		{
			if( w == null )
				throw new ArgumentNullException( nameof( w ) );
			if( string.IsNullOrWhiteSpace( tagName ) )
				throw new ArgumentNullException( nameof( tagName ) );

			// Each public method repeats the argument checks, so nested calls validate the same
			// arguments again before anything is written.
			WriteClosedStartTag( w, tagName, attributes );
			w.WriteEncoded( textContent );
			w.WriteEndTag( tagName );
		}
	}
}
