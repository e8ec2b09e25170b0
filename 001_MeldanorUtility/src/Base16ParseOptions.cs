/*
 * Bit flags that choose which extra hexadecimal notations a parse accepts; Default accepts none.
 */
using System;

namespace Meldanor.Utility {
/// <summary>
/// Each member is a distinct power of two, so options combine with bitwise OR. Example:
/// AllowHexPrefix | AllowBasicPrefix is 9, and (options &amp; AllowHexSuffix) != 0 tests whether
/// the h suffix is allowed.
/// </summary>
[Flags]
public enum Base16ParseOptions {
	/// <summary>
	/// Do not specify any options.
	/// </summary>
	Default = 0,
	/// <summary>
	/// Options to allow a hex prefix < c0x- >, which is recommended by ECMA (in
	/// the 4th edition of the C# Specification, at least). Note, it is not
	/// recommended to support one of the forms of prefix or suffix without
	/// supporting the other as well.
	/// </summary>
	/// <seealso href="https://www.ecma-international.org/publications/files/ECMA-ST/ECMA-334.pdf">ECMA C# Spec</seealso>
	AllowHexPrefix = 1,
	/// <summary>
	/// Options to allow a hex suffix < h >, which is host-language supported. It
	/// is not recommended to support this option. Note, it is not recommended
	/// to support one of the forms of prefix or suffix without supporting the
	/// other as well.
	/// </summary>
	AllowHexSuffix = 2,
	/// <summary>
	/// Allow discontiguous characters in the string value. discontiguous
	/// characters include:
	/// * underscore separators < _ >, at major byte separators and some
	///   subbyte separators (such as between a sign bit and the payload).
	/// </summary>
	AllowDiscontiguous = 4,
	/// <summary>
	/// Allow the BASIC prefix <&h>
	/// </summary>
	AllowBasicPrefix = 8
}
}
