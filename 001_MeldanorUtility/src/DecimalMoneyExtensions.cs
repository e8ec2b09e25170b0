using System;

namespace Meldanor.Utility;

/// <summary>
/// Extension method helpers to convert a Decimal value into a Money instance of a specific currency value.
/// </summary>
public static class DecimalMoneyExtensions
{
	/// <summary>
	/// Convert the specified value and currency enum into a Money instance.
	/// </summary>
	/// <param name="value">Currency amount.</param>
	/// <param name="currency">.NET Currency enumeration value.</param>
	/// <returns>Converted Money instance.</returns>
	public static Money ToMoney( this Decimal value, KnownIsoCurrency currency )
		=> new Money( value, currency );

	/// <summary>
	/// Convert the specified value and currency enum into a Money instance.
	/// </summary>
	/// <param name="value">Currency amount.</param>
	/// <param name="isoCode">Matches the ISO 4217 Alphabetic Code</param>
	/// <param name="symbol">Currency adornment symbol.</param>
	/// <returns>Converted Money instance.</returns>
	public static Money ToMoney( this Decimal value, string isoCode, string symbol )
		=> new Money( value, isoCode, symbol );

}
