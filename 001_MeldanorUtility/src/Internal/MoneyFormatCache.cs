/*
 * Supplies read-only NumberFormatInfo objects for formatting money, cached per ISO code, symbol
 * and culture name. GetNumberFormatInfo validates its arguments and then picks one of two
 * factories. It uses a symbol factory when a real symbol is given, and an ISO-code fallback when
 * the symbol equals the database's unknown marker. Both factories copy the caller culture's number
 * format, overwrite the currency fields and freeze the copy.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;

namespace Meldanor.Utility.Internal{
public static class MoneyFormatCache{

	private static readonly ConcurrentDictionary<ValueTuple<String,String,String>,NumberFormatInfo> _cached = new ConcurrentDictionary<ValueTuple<String,String,String>,NumberFormatInfo>();

    private static NumberFormatInfo GetOrAdd( String isoCode, String symbol, CultureInfo userCulture, Func<ValueTuple<String,String,String>,CultureInfo,NumberFormatInfo> factory ){
        // Only the culture's Name goes into the key, and the culture object itself is passed
        // through GetOrAdd as the factory argument. The fallback factory is chosen for one symbol
        // value only, so a given key always maps to the same factory.
        var key = ( isoCode, symbol, userCulture.Name );

        return _cached.GetOrAdd( key, factory, userCulture );
    }

    public static NumberFormatInfo GetNumberFormatInfo( String isoCode, String symbol, CultureInfo userCulture ){

		if( !Money.IsValidIso4217Code( isoCode, nameof(isoCode), out ArgumentException? exIC ) ) throw exIC;
		if( ArgEx.IsInvalid( symbol, nameof(symbol), out ArgumentException? ex ) ) throw ex;
        if( userCulture == null ) throw new ArgumentNullException( nameof(userCulture) );

        if( symbol == CurrenciesDatabase.UnknownCurrencySymbol ){
            return GetOrAdd( isoCode, symbol, userCulture, FactoryForIsoCodeFallback );
        } else {
            return GetOrAdd( isoCode, symbol, userCulture, FactoryForSymbol );
        }
    }

    private static NumberFormatInfo FactoryForSymbol(  ValueTuple<String,String,String> key, CultureInfo userCulture ) {
            
        // Cloning gives a writable copy, so the user's culture is left unchanged. Decimal digits
        // keep the culture's value unless the ISO code is found in the database.
        var formatInfo = (NumberFormatInfo)userCulture.NumberFormat.Clone();
        formatInfo.CurrencySymbol = key.Item2;
        if( CurrenciesDatabase.CurrenciesByIsoCode.TryGetValue( key.Item1, out CurrencyInfo? knownCurrency ) ) {
            formatInfo.CurrencyDecimalDigits = knownCurrency.DecimalDigits;
        }

        // ReSharper disable once HeapView.ObjectAllocation
        return NumberFormatInfo.ReadOnly( formatInfo );
    }

    private static NumberFormatInfo FactoryForIsoCodeFallback( ValueTuple<String,String,String> key, CultureInfo userCulture ){
            
        var formatInfo = (NumberFormatInfo)userCulture.NumberFormat.Clone();
        formatInfo.CurrencySymbol = key.Item1;
        formatInfo.CurrencyPositivePattern = 3; // `99 AAA` where `AAA` is the ISO 4217 letter-code.
        formatInfo.CurrencyNegativePattern = 8; // `-99 AAA` where `AAA` is the ISO 4217 letter-code.
        if( CurrenciesDatabase.CurrenciesByIsoCode.TryGetValue( key.Item1, out CurrencyInfo? knownCurrency ) ) {
            formatInfo.CurrencyDecimalDigits = knownCurrency.DecimalDigits;
        }

        // ReSharper disable once HeapView.ObjectAllocation
        return NumberFormatInfo.ReadOnly( formatInfo );
    }
}}
