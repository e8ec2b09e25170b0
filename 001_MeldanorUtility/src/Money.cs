/*
 * Defines an immutable money value that pairs a decimal amount with a three-letter currency code
 * and a display symbol. Its constructors either check the code's format or fill the code and
 * symbol from CurrenciesDatabase. Equality uses the amount and code. Ordering sorts by code first
 * and then by amount. Every arithmetic result goes back through the validating (amount, code,
 * symbol) constructor. Mixing two Money operands needs both the code and the symbol to match.
 * Formatting turns the code, symbol and culture into a NumberFormatInfo, and serialization stores
 * the three fields under their property names.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Meldanor.Utility.Internal;

namespace Meldanor.Utility
{
    /// <summary>
    /// Currently, this class is NOT localization or internationalization-aware.
    ///
    /// A few pieces of useful info from https://en.wikipedia.org/wiki/ISO_4217 :
    /// "For lists of currencies sorted by their ISO 4217 code, see Currencies of Asia, Currencies of Europe,
    /// Currencies of North America, Currencies of Oceania, and Currencies of South America."
    /// </summary>
    [Serializable]
    public readonly struct Money : IEquatable<Money>, IComparable<Money>, IFormattable, ISerializable
    {
        /// <summary>
        /// Convenience overload for callers that only need a yes or no: it passes an empty
        /// parameter name and discards the exception.
        /// </summary>
        public static bool IsValidIso4217Code([NotNullWhen(true)] string? isoCode)
        {
            return IsValidIso4217Code(isoCode, "", out _);
        }
        /// <summary>
        /// Never throws. On failure it returns false with argEx describing the problem, so the
        /// caller decides whether to throw it; on success argEx is null.
        /// </summary>
        public static bool IsValidIso4217Code([NotNullWhen(true)] string? isoCode, string paramName, [NotNullWhen(false)] out ArgumentException? argEx)
        {
            const string fullErrMsg = "Argument is not a valid ISO 4217 currency code.";
            const string moreErrDetailsFmtTemplate = fullErrMsg + " Expected a string comprised of exactly 3 uppercase Basic Latin (ASCII, [A-Z]) characters but the string is {0:N0} chars long.";

            // A null code yields an ArgumentNullException, not the general ArgumentException built
            // below.
            if (isoCode is null)
            {
                argEx = new ArgumentNullException(paramName);
                return false;
            }

            const string moreShortDetailsMsg     = fullErrMsg + " Expected a string comprised of exactly 3 uppercase Basic Latin (ASCII, [A-Z]) characters.";
            // ReSharper disable once ConvertIfStatementToReturnStatement
            if (isoCode.Length == 3)
            {
                var ch0 = isoCode[0];
                var ch1 = isoCode[1];
                var ch2 = isoCode[2];

                // Every one of the three characters must pass Char2.IsAsciiUpperLetter, so "usd"
                // or "US1" fails here with the short message even though the length is right.
                if (Char2.IsAsciiUpperLetter(ch0) && Char2.IsAsciiUpperLetter(ch1) && Char2.IsAsciiUpperLetter(ch2))
                {
                    argEx  = null;
                    return true;
                }
                else
                {
                    argEx = new ArgumentException(moreShortDetailsMsg, paramName);
                    return false;
                }
            }
            else
            {
                // The wrong length is put into the message, so "US" reports a length of 2 and
                // "USDX" a length of 4.
                argEx = new ArgumentException(moreErrDetailsFmtTemplate.Fmt(isoCode.Length), paramName);
                return false;
            }
        }

        /// <summary>Handy static factory method as a shorthand for "new Money(amount, KnownIsoCurrency.USD)".</summary>
        public static Money USD(decimal amount) => new Money(amount, KnownIsoCurrency.USD);
        /// <summary>Handy static factory method as a shorthand for "new Money(amount, KnownIsoCurrency.GBP)".</summary>
        public static Money GBP(decimal amount) => new Money(amount, KnownIsoCurrency.GBP);
        /// <summary>Handy static factory method as a shorthand for "new Money(amount, KnownIsoCurrency.CAD)".</summary>
        public static Money CAD(decimal amount) => new Money(amount, KnownIsoCurrency.CAD);
        /// <summary>Handy static factory method as a shorthand for "new Money(amount, KnownIsoCurrency.EUR)".</summary>
        public static Money EUR(decimal amount) => new Money(amount, KnownIsoCurrency.EUR);

        /// <summary>Implicit conversion operator from Money to decimal implicitly discarding all currency information.</summary>
        public static implicit operator decimal(Money self) => self.Amount;

        /// <summary>Ctor for a Money instance with currency specified as an ISO code and symbol.</summary>
        public Money(decimal amount, string isoCode, string? symbol)
        {
            // The exception built by the validator is thrown as is, so a null code raises
            // ArgumentNullException and a malformed one raises ArgumentException, both naming
            // isoCode.
            if (!IsValidIso4217Code(isoCode, nameof(isoCode), out var ex)) 
                throw ex;

            Amount  = amount;
            IsoCode = isoCode;
            // A null symbol falls back to the current culture's currency symbol, whatever the
            // code. For example, ("EUR", null) under a US culture stores "$".
            Symbol = symbol ?? CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
        }

        /// <summary>Ctor for a Money instance with currency specified fundamentally by a <see cref="KnownIsoCurrency" /> value.</summary>
        public Money(decimal amount, KnownIsoCurrency currency)
        {
            // The code and symbol both come from the database entry for the enum value, and a
            // value with no entry throws.
            if (CurrenciesDatabase.DefaultByEnum.TryGetValue(currency, out var currPair))
            {
                Amount  = amount;
                IsoCode = currPair.IsoCode;
                Symbol = currPair.Symbol;
            }
            else
            {
                throw EnumArgumentException.New(currency, nameof(currency));
            }
        }

        /// <summary>
        /// Rejects a null or malformed code, as the (amount, code, symbol) constructor does. A code
        /// found in CurrenciesDatabase takes its listed symbol, and any other code gets UnknownCurrencySymbol.
        /// </summary>
        public Money(decimal amount, string isoCode)
        {
            if (!IsValidIso4217Code(isoCode, nameof(isoCode), out var ex))
                throw ex;

            Amount = amount;
            IsoCode = isoCode;

            if (CurrenciesDatabase.CurrenciesByIsoCode.TryGetValue(isoCode, out var currPair))
            {
                Symbol = currPair.Symbol;
            }
            else
            {
                Symbol = CurrenciesDatabase.UnknownCurrencySymbol;
            }
        }
        
        /// <summary>The decimal representation of the amount of currency.</summary>
        public decimal Amount { get; }

        /// <summary>The three uppercase letters ISO currency code (e.g. "USD").</summary>
        public string  IsoCode { get; }

        /// <summary>The symbol of the currency which depends on <see cref="IsoCode"/> and possibly on localization culture info.</summary>
        public string  Symbol  { get; }

        /// <summary>The full English name of the <see cref="IsoCode"/> if this instance is known - in this case returns non-null value like <c>"United States Dollar"</c> for <see cref="IsoCode"/> of <c>"USD"</c>.  Returns null otherwise.</summary>
        public string? CurrencyFullName
                    =>
                        CurrenciesDatabase.CurrenciesByIsoCode.TryGetValue(IsoCode, out var currPair)
                            ? currPair.FullName
                            : (string?) null;

        /// <summary>The name of the <see cref="IsoCode"/> if this instance is known - in this case returns non-null value like <c>"Dollar"</c> for <see cref="IsoCode"/> of <c>"USD"</c>.  Returns null otherwise.</summary>
        public string? CurrencyName
            =>
                CurrenciesDatabase.CurrenciesByIsoCode.TryGetValue(IsoCode, out var currPair)
                    ? currPair.Name
                    : (string?) null;

        /// <summary>
        /// Symbol is ignored, and decimal equality ignores scale, so 1.0 USD equals 1.00 USD even
        /// if their symbols differ.
        /// </summary>
        public bool Equals(Money other) => Amount == other.Amount && IsoCode == other.IsoCode;
        public override bool Equals(object? obj) => obj is Money another && Equals(another);
        /// <summary>
        /// Combines the hashes of the same two fields that Equals compares, so values that are
        /// equal always hash the same.
        /// </summary>
        public override int GetHashCode() => unchecked(1966028374 * -1521134295 + Amount.GetHashCode()) * -1521134295 + EqualityComparer<string>.Default.GetHashCode(IsoCode);

        public static bool operator ==(Money left, Money right) => left.Equals(right);
        public static bool operator !=(Money left, Money right) => !(left == right);

        /// <summary>
        /// Sorts by currency code (ordinal, ignoring case) before amount, so 1000 CAD sorts below 1
        /// USD. Amounts are compared only within the same code.
        /// </summary>
        public int CompareTo(Money other)
        {
            // A default(Money) has a null IsoCode. Mapping it to an empty string lets it compare
            // without throwing and sorts it before any real code.
            var forCompare_SelfIsoCode = IsoCode ?? string.Empty;
            var forCompare_OtherIsoCode = other.IsoCode ?? string.Empty;
            var ordinalCaseInsenOrder = StringComparer.OrdinalIgnoreCase.Compare(forCompare_SelfIsoCode, forCompare_OtherIsoCode);
            if (ordinalCaseInsenOrder != 0)
                return ordinalCaseInsenOrder;

            return Amount.CompareTo(other.Amount);
        }

        public static bool operator < (Money left, Money right) => left.CompareTo(right) < 0;
        public static bool operator <=(Money left, Money right) => left.CompareTo(right) <= 0;
        public static bool operator > (Money left, Money right) => left.CompareTo(right) > 0;
        public static bool operator >=(Money left, Money right) => left.CompareTo(right) >= 0;

        /// <summary>Pretty much just returns <c>ToString(CultureInfo.CurrentCulture)</c>.</summary>
        public override string ToString() => ToString(CultureInfo.CurrentCulture);

        #region IFormattable additional overloads

        /// <summary>Calls overload with <c>formatProvider</c> of <c>CultureInfo.CurrentCulture</c> (if <c>formatProvider</c> argument is null) or <see cref="ToString(CultureInfo)"/> (if it's concrete, must be either <see cref="CultureInfo"/> or <see cref="NumberFormatInfo"/> w. the latter's <c>CurrencySymbol</c> non-null.</summary>
        string IFormattable.ToString(string format, IFormatProvider? formatProvider)
        {
            // The format string is never read. Only the provider's type decides which branch runs.
            if (formatProvider is null)
                return ToString(CultureInfo.CurrentCulture);

            if (formatProvider is CultureInfo providerAsCultureInfo)
                return ToString(providerAsCultureInfo);

            if (formatProvider is NumberFormatInfo providerAsNumbFormatInfo)
            {
                // If the provider already carries this value's symbol, or its ISO code as the
                // symbol, it is used unchanged.
                if (providerAsNumbFormatInfo.CurrencySymbol == Symbol)
                {
                    if (Symbol == CurrenciesDatabase.UnknownCurrencySymbol)
                    {
                        // NOTE: if same symbol as we have in this struct as member, then result is invariably the same as if we returned with Amount.ToString("C", formatProvider)
                        var asIsoText = Amount.ToString("C", providerAsNumbFormatInfo);
                        return asIsoText;
                    }
                    else
                    {
                        return Amount.ToString("C", providerAsNumbFormatInfo);
                    }
                }
                else if (providerAsNumbFormatInfo.CurrencySymbol == IsoCode)
                {
                    return Amount.ToString("C", providerAsNumbFormatInfo);
                }
                else
                {
                    // Works on a copy so the caller's NumberFormatInfo is left untouched. The copy
                    // is also writable even when the source, such as a culture's own instance, is
                    // read-only.
                    var asCloned = (NumberFormatInfo)providerAsNumbFormatInfo.Clone();
                    asCloned.CurrencySymbol = Symbol;
                    if (CurrenciesDatabase.CurrenciesByIsoCode.TryGetValue(IsoCode, out var knownCurrency))
                        asCloned.CurrencyDecimalDigits = knownCurrency.DecimalDigits;
                    return Amount.ToString("C", asCloned);
                }
            }

            // Any provider type other than CultureInfo or NumberFormatInfo ends here.
            throw new ArgumentException($"Expected IFormatProvider argument to be either CultureInfo or NumberFormatInfo but encountered {formatProvider.GetType().FullName}.", nameof(formatProvider));
        }
        #endregion


        /// <summary>
        /// Returns the string representation of this value presenting the <see cref="Amount"/>
        /// in the monetary format resolved for the given culture/number format.
        /// </summary>
        /// <param name="culture">The culture whose number format is resolved (may be abandoned fully in favor of reported currency symbol).</param>
        public string ToString(CultureInfo culture)
        {
            if (culture is null)
                throw new ArgumentNullException(nameof(culture));

            // MoneyFormatCache builds the number format from the code, the symbol and the culture
            // together, so two values with the same code but different symbols can render
            // differently.
            var numbFormatInfo = MoneyFormatCache.GetNumberFormatInfo(IsoCode, Symbol, culture);

            // "C" is the standard currency format, so the culture's digit grouping, decimal places
            // and negative pattern apply.
            var result = Amount.ToString("C", numbFormatInfo);
            return result;
        }

        #region ISerializable Support/Implementation

        /// <summary>
        /// The three keys are the property names, and the private constructor below reads the same
        /// keys, so renaming a property breaks existing serialized data.
        /// </summary>
        void ISerializable.GetObjectData(SerializationInfo? info, StreamingContext context)
        {
            if (info is null)
                throw new ArgumentNullException(nameof(info));

            info.AddValue(/*NAMEOF*/nameof(Amount),   Amount);
            info.AddValue(/*NAMEOF*/nameof(IsoCode),  IsoCode);
            info.AddValue(/*NAMEOF*/nameof(Symbol),   Symbol);
        }

        private Money(SerializationInfo? serializationInfo, StreamingContext streamingContext)
        {
            if (serializationInfo is null)
                throw new ArgumentNullException(nameof(serializationInfo));

            // The values are assigned straight from the stream rather than through a public
            // constructor.
            var amount  = serializationInfo.GetDecimal(/*NAMEOF*/nameof(Amount));
            var isoCode = serializationInfo.GetString (/*NAMEOF*/nameof(IsoCode));
            var symbol  = serializationInfo.GetString (/*NAMEOF*/nameof(Symbol));

            Amount  = amount;
            IsoCode = isoCode;
            Symbol  = symbol;
        }

        #endregion

        #region Arithmetic operations and operation-helper methods

        /// <summary>
        /// Each operation returns a new Money built through the validating constructor with the
        /// current code and symbol. Decimal overflow throws OverflowException, and Divide(0) throws
        /// DivideByZeroException.
        /// </summary>
        public Money Add     (decimal amount        ) => new Money(Amount + amount,         IsoCode, Symbol);
        public Money Subtract(decimal amount        ) => new Money(Amount - amount,         IsoCode, Symbol);
        public Money Multiply(decimal multiplicand  ) => new Money(Amount * multiplicand,   IsoCode, Symbol);
        public Money Divide  (decimal divisor       ) => new Money(Amount / divisor,        IsoCode, Symbol);

        /// <summary>Sets new amount on a Money instance and returns another Money instance.</summary>
        public Money SetAmount(decimal newAmount) => new Money(newAmount, IsoCode, Symbol);

        /// <summary>Sets different currency on a Money instance and returns another Money instance  - presumably significantly different - under the hood.</summary>
        public Money SetCurrency(string isoCode, string? symbol) => new Money(Amount, isoCode, symbol);

        /// <summary>
        /// Stricter than Equals: the code and the symbol must both match ordinally, so USD with "$"
        /// and USD with "US$" cannot be added together.
        /// </summary>
        public static bool IsSameCurrency(Money left, Money right) => StringComparer.Ordinal.Equals(left.IsoCode, right.IsoCode) 
                                                                   && StringComparer.Ordinal.Equals(left.Symbol, right.Symbol);

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static void AssertSameCurrency(Money left, Money right)
        {
            if (!IsSameCurrency(left, right))
            {
                // The currencies of both operands go into the message, formatted with invariant
                // culture.
                throw new ArgumentException("Cannot operate on two Money values with different currencies. Left is {0} \"{1}\" and Right is {2} \"{3}\".".FmtInv(left.IsoCode, left.Symbol, right.IsoCode, right.Symbol), nameof(right));
            }
        }

        /// <summary>
        /// The currency check comes first, so mismatched operands throw before any arithmetic
        /// happens. The result keeps the left operand's code and symbol.
        /// </summary>
        public static Money operator +(Money left, Money  right) { AssertSameCurrency(left, right); return left.Add(     right.Amount); }
        public static Money operator -(Money left, Money  right) { AssertSameCurrency(left, right); return left.Subtract(right.Amount); }

        public static Money operator +(Money left, decimal right) => left.Add     (right);
        public static Money operator -(Money left, decimal right) => left.Subtract(right);
        public static Money operator *(Money left, decimal right) => left.Multiply(right);
        /// <summary>
        /// The double divisor is cast to decimal first, so NaN, infinity or out-of-range values
        /// throw OverflowException before the division.
        /// </summary>
        public static Money operator /(Money left, double  right) => left.Divide  ((decimal) right);

        #endregion
    }
}
