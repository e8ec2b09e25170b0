/*
 * Holds the fixed table of built-in currencies and exposes two read-only lookups over it, one
 * keyed by KnownIsoCurrency and one by ISO code ignoring case. Both dictionaries are built once,
 * when the class is first used, from the same array, so they share the same CurrencyInfo
 * instances. Each entry goes through CurrencyInfo's internal constructor, which validates it and
 * marks it built-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility
{
	internal static class CurrenciesDatabaseDefaults
	{
		#region Currency Definitions

		/// <summary>
		/// Entries use the internal constructor, so each gets IsBuiltIn true and a Name taken from
		/// the last word of its full name; for example, "Hong Kong dollar" gives "dollar". The last
		/// argument is the number of decimal digits: 0 for CLP, JPY, KPW and KRW, 3 for IQD, and 2
		/// for the rest. A null culture code is accepted. An entry that fails validation throws
		/// while the class initializes.
		/// </summary>
		private static readonly CurrencyInfo[] _defaultCurrencies =
		{
			new CurrencyInfo( KnownIsoCurrency.EUR, "EUR", "Euro",					"€",		null,		2 ),
			new CurrencyInfo( KnownIsoCurrency.AFN, "AFN", "Afghan afghani",		"؋",		null,		2 ),
			new CurrencyInfo( KnownIsoCurrency.ARS, "ARS", "Argentine peso",		"$",		"es-AR",	2 ),
			new CurrencyInfo( KnownIsoCurrency.AMD, "AMD", "Armenian dram",			"֏",		null,		2 ),
			new CurrencyInfo( KnownIsoCurrency.AUD, "AUD", "Australian dollar",		"$",		"en-AU",	2 ),
			new CurrencyInfo( KnownIsoCurrency.BRL, "BRL", "Brazilian real",		"R$",		"pt-BR",	2 ),
			new CurrencyInfo( KnownIsoCurrency.CAD, "CAD", "Canadian dollar",		"$",		"en-CA",	2 ),
			new CurrencyInfo( KnownIsoCurrency.CLP, "CLP", "Chilean peso",			"$",		"es-CL",	0 ),
			new CurrencyInfo( KnownIsoCurrency.CNY, "CNY", "Chinese yuan",			"元",		"zh-CN",	2 ),
			new CurrencyInfo( KnownIsoCurrency.EGP, "EGP", "Egyptian pound",		"ج.م",		"ar-EG",	2 ),
			new CurrencyInfo( KnownIsoCurrency.HKD, "HKD", "Hong Kong dollar",		"$",		"zh-HK",	2 ),
			new CurrencyInfo( KnownIsoCurrency.HUF, "HUF", "Hungarian forint",		"Ft",		"hu-HU",	2 ),
			new CurrencyInfo( KnownIsoCurrency.ISK, "ISK", "Icelandic króna",		"kr",		"is-IS",	2 ),
			new CurrencyInfo( KnownIsoCurrency.INR, "INR", "Indian rupee",			"₹",		"hi-IN",	2 ),
			new CurrencyInfo( KnownIsoCurrency.IDR, "IDR", "Indonesian rupiah",		"Rp",		"in-ID",	2 ),
			new CurrencyInfo( KnownIsoCurrency.IRR, "IRR", "Iranian rial",			"﷼",		null,		2 ),
			new CurrencyInfo( KnownIsoCurrency.IQD, "IQD", "Iraqi dinar",			"ع.د",		"ar-IQ",	3 ),
			new CurrencyInfo( KnownIsoCurrency.ILS, "ILS", "Israeli new shekel",	"₪",		"iw-IL",	2 ),
			new CurrencyInfo( KnownIsoCurrency.JPY, "JPY", "Japanese yen",			"¥",		"ja-JP",	0 ),
			new CurrencyInfo( KnownIsoCurrency.KPW, "KPW", "North Korean won",		"₩",		null,		0 ),
			new CurrencyInfo( KnownIsoCurrency.KRW, "KRW", "South Korean won",		"₩",		"ko-KR",	0 ),
			new CurrencyInfo( KnownIsoCurrency.MYR, "MYR", "Malaysian ringgit",		"RM",		"ms-MY",	2 ),
			new CurrencyInfo( KnownIsoCurrency.MXN, "MXN", "Mexican peso",			"$",		"es-MX",	2 ),
			new CurrencyInfo( KnownIsoCurrency.NZD, "NZD", "New Zealand dollar",	"$",		"en-NZ",	2 ),
			new CurrencyInfo( KnownIsoCurrency.NOK, "NOK", "Norwegian krone",		"kr",		"no-NO",	2 ),
			new CurrencyInfo( KnownIsoCurrency.PKR, "PKR", "Pakistani rupee",		"₨",		null,		2 ),
			new CurrencyInfo( KnownIsoCurrency.PHP, "PHP", "Philippine peso",		"₱",		"en-PH",	2 ),
			new CurrencyInfo( KnownIsoCurrency.RUB, "RUB", "Russian ruble",			"₽",		"ru-RU",	2 ),
			new CurrencyInfo( KnownIsoCurrency.SAR, "SAR", "Saudi riyal",			"﷼",		"ar-SA",	2 ),
			new CurrencyInfo( KnownIsoCurrency.ZAR, "ZAR", "South African rand",	"R",		"en-ZA",	2 ),
			new CurrencyInfo( KnownIsoCurrency.SEK, "SEK", "Swedish krona",			"kr",		"sv-SE",	2 ),
			new CurrencyInfo( KnownIsoCurrency.CHF, "CHF", "Swiss franc",			"Fr.",		null,		2 ),
			new CurrencyInfo( KnownIsoCurrency.TWD, "TWD", "New Taiwan dollar",		"$",		"zh-TW",	2 ),
			new CurrencyInfo( KnownIsoCurrency.TRY, "TRY", "Turkish lira",			"₺",		"tr-TR",	2 ),
			new CurrencyInfo( KnownIsoCurrency.GBP, "GBP", "British pound",			"£",		"en-GB",	2 ),
			new CurrencyInfo( KnownIsoCurrency.USD, "USD", "United States dollar",	"$",		"en-US",	2 ),

		};
		#endregion

		private static Dictionary<KnownIsoCurrency, CurrencyInfo> CreateDictionaryForDefaultCurrenciesByEnum()
		{
			// Enum is never null here because the internal constructor always sets it.
			// ToDictionary throws on a duplicate enum value, so each value may appear only once in
			// the table.
			return _defaultCurrencies.ToDictionary( t => t.Enum!.Value );
		}

		private static Dictionary<string, CurrencyInfo> CreateDictionaryForDefaultCurrenciesByIsoCode()
		{
			// Keys compare ordinally ignoring case, so "usd" and "USD" find the same entry; two
			// codes differing only in case would collide and throw.
			return _defaultCurrencies.ToDictionary( t => t.IsoCode, StringComparer.OrdinalIgnoreCase );
		}

		/// <summary>
		/// Static initializers run in text order, so these two must stay below the array; placed
		/// above it, they would read a null array and the type would fail to initialize.
		/// </summary>
		internal readonly static IReadOnlyDictionary<KnownIsoCurrency, CurrencyInfo> DefaultByEnum = CreateDictionaryForDefaultCurrenciesByEnum();

		internal readonly static IReadOnlyDictionary<string, CurrencyInfo> DefaultByIsoCode = CreateDictionaryForDefaultCurrenciesByIsoCode();
	}
}
