using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    public static class CurrenciesDatabase
    {
        public static string UnknownCurrencySymbol => "¤";

        public static IReadOnlyDictionary<KnownIsoCurrency, CurrencyInfo> DefaultByEnum =>
            CurrenciesDatabaseDefaults.DefaultByEnum;

        public static IReadOnlyDictionary<string, CurrencyInfo> DefaultByIsoCode =>
            CurrenciesDatabaseDefaults.DefaultByIsoCode;


        /// <summary>
        /// A writable (i.e., modifiable) database, keyed case-insensitively by ISO 4217 currency code,
        /// valued on a <see cref="CurrencyInfo"/> instance containing relevant currency
        /// information.
        /// </summary>
        public static ConcurrentDictionary<string, CurrencyInfo> CurrenciesByIsoCode { get; } =
            new ConcurrentDictionary<string, CurrencyInfo>(DefaultByIsoCode, 
                StringComparer.OrdinalIgnoreCase);
    }
}
