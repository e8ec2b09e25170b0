/*
 * Describes one currency by its ISO code, full and short name, symbol, optional culture code,
 * decimal digits and an optional KnownIsoCurrency value. Three constructors validate their
 * arguments before assigning anything. They differ in where Name comes from, whether the enum is
 * set and whether the instance counts as built-in. All properties are get-only, so values are
 * fixed after construction.
 */
using System;

namespace Meldanor.Utility
{
	public class CurrencyInfo
	{
		/// <summary>
		/// Set by the two enum-taking constructors and null for the code-only one; exposed through
		/// Enum.
		/// </summary>
		private readonly KnownIsoCurrency? _Enum;

		/// <summary>
		/// Used for the built-in table. The checks run in order before any field is set, so the
		/// first invalid argument decides which exception is thrown.
		/// </summary>
		internal CurrencyInfo( KnownIsoCurrency known, string isoCode, string fullName, string symbol, string? cultureCode, int decimalDigits = 2 )
		{
			if( !EnumTraits<KnownIsoCurrency>.IsDefined( known ) )
				throw EnumArgumentException.New( known, nameof( known ) );

			if( !Money.IsValidIso4217Code( isoCode, nameof( isoCode ), out var icx ) )
				throw icx;

			if( ArgEx.IsInvalid( fullName, nameof( fullName ), out var fnx ) )
				throw fnx;

			if( ArgEx.IsInvalid( symbol, nameof( symbol ), out var smx ) )
				throw smx;

			// Both bounds are inclusive: 0 and 12 pass, while -1 and 13 throw.
			if( decimalDigits < 0 || decimalDigits > 12 )
				throw new ArgumentOutOfRangeException( nameof( decimalDigits ), decimalDigits, $"Value must be in the range 0-12." );

			IsBuiltIn = true;

			_Enum = known;
			IsoCode = isoCode;
			FullName = fullName;
			Name = GetLastWord( fullName );
			Symbol = symbol;
			CultureCode = cultureCode;
			DecimalDigits = decimalDigits;
		}

		/// <summary>
		/// Returns the text after the last space, or the whole string if there is none: "New
		/// Zealand dollar" gives "dollar", "Euro" gives "Euro", and a trailing space gives an empty
		/// string.
		/// </summary>
		internal static string GetLastWord( string fullName )
		{
			int i = fullName.LastIndexOf( ' ' );

			if( i < 0 )
				return fullName;

			return fullName.Substring( i + 1 );
		}

		/// <summary>
		/// Takes Name explicitly instead of deriving it, and always marks the result as not
		/// built-in.
		/// </summary>
		public CurrencyInfo( KnownIsoCurrency known, string isoCode, string fullName, string name, string symbol, string? cultureCode, int decimalDigits = 2 )
		{
			if( !EnumTraits<KnownIsoCurrency>.IsDefined( known ) )
				throw EnumArgumentException.New( known, nameof( known ) );

			if( !Money.IsValidIso4217Code( isoCode, nameof( isoCode ), out var icx ) )
				throw icx;

			if( ArgEx.IsInvalid( fullName, nameof( fullName ), out var fnx ) )
				throw fnx;

			if( ArgEx.IsInvalid( name, nameof( name ), out var cnx ) )
				throw cnx;

			if( ArgEx.IsInvalid( symbol, nameof( symbol ), out var smx ) )
				throw smx;

			if( decimalDigits < 0 || decimalDigits > 12 )
				throw new ArgumentOutOfRangeException( nameof( decimalDigits ), decimalDigits, $"Value must be in the range 0-12." );

			IsBuiltIn = false;

			_Enum = known;
			IsoCode = isoCode;
			FullName = fullName;
			Name = name;
			Symbol = symbol;
			CultureCode = cultureCode;
			DecimalDigits = decimalDigits;
		}

		/// <summary>
		/// For currencies outside KnownIsoCurrency: Enum stays null and Name comes from the last
		/// word of fullName.
		/// </summary>
		public CurrencyInfo( string isoCode, string fullName, string symbol, string? cultureCode, int decimalDigits )
		{
			if( !Money.IsValidIso4217Code( isoCode, nameof( isoCode ), out var icx ) )
				throw icx;

			if( ArgEx.IsInvalid( fullName, nameof( fullName ), out var fnx ) )
				throw fnx;

			if( ArgEx.IsInvalid( symbol, nameof( symbol ), out var smx ) )
				throw smx;

			if( decimalDigits < 0 || decimalDigits > 12 )
				throw new ArgumentOutOfRangeException( nameof( decimalDigits ), decimalDigits, $"Value must be in the range 0-12." );

			IsBuiltIn = false;
			IsoCode = isoCode;
			FullName = fullName;
			Symbol = symbol;
			CultureCode = cultureCode;
			_Enum = null;
			Name = GetLastWord( fullName );
			DecimalDigits = decimalDigits;
		}

		public bool IsBuiltIn { get; }

		public KnownIsoCurrency? Enum
		{
			get { return _Enum; }
		}

		public string IsoCode { get; }

		public string FullName { get; }

		public string Name { get; }

		public string Symbol { get; }

		public string? CultureCode { get; }

		public int DecimalDigits { get; }
	}
}
