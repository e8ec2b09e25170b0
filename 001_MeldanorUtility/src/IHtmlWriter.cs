namespace Meldanor.Utility
{
	/// <summary>
	/// Writes HTML. The caller supplies the implementation; HtmlWriterExtensions builds on it.
	/// </summary>
	public interface IHtmlWriter
	{
		/// <summary>Writes <c>&lt;tagName</c>, leaving the start tag open for attributes.</summary>
		void WriteOpenStartTag( string tagName );

		void WriteAttribute( string name, string value );

		void WriteRaw( char value );

		void WriteRaw( string value );

		void WriteEncoded( string text );

		void WriteEndTag( string tagName );
	}
}
