namespace Meldanor.Utility
{
	/// <summary>Currencies with built-in entries in <see cref="CurrenciesDatabase"/>. Values are the ISO 4217 numeric codes.</summary>
	public enum KnownIsoCurrency
	{
		EUR = 978,
		AFN = 971,
		ARS = 32,
		AMD = 51,
		AUD = 36,
		BRL = 986,
		CAD = 124,
		CLP = 152,
		CNY = 156,
		EGP = 818,
		HKD = 344,
		HUF = 348,
		ISK = 352,
		INR = 356,
		IDR = 360,
		IRR = 364,
		IQD = 368,
		ILS = 376,
		JPY = 392,
		KPW = 408,
		KRW = 410,
		MYR = 458,
		MXN = 484,
		NZD = 554,
		NOK = 578,
		PKR = 586,
		PHP = 608,
		RUB = 643,
		SAR = 682,
		ZAR = 710,
		SEK = 752,
		CHF = 756,
		TWD = 901,
		TRY = 949,
		GBP = 826,
		USD = 840
	}
}
