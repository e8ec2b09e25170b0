/*
 * Shared encodings: UTF-8 without a BOM that throws on invalid bytes, and code page 28591.
 */
using System.Text;
using Microsoft.Win32;

namespace Meldanor.Utility {
	public static class Encoding2 {
		public static UTF8Encoding Utf8NoBom { get; } = new UTF8Encoding( false, throwOnInvalidBytes: true );

		public static Encoding Latin1 { get; } = Encoding.GetEncoding( 28591 );
	}
}
