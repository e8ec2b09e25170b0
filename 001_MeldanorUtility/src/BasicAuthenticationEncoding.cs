/*
 * Encoding choices with implicit values 0, 1 and 2, so Iso88591 is the default.
 */
namespace Meldanor.Utility {
public enum BasicAuthenticationEncoding {
	Iso88591,
	Ascii,
	Utf8
}
}
