/*
 * Converts currency-formatted text to decimal, with a throwing form on decimal.Parse and a
 * nullable form on decimal.TryParse for each culture. All of them use NumberStyles.Currency, so
 * the culture sets the symbol and separators, and exponents are rejected.
 */
namespace Meldanor.Utility;




public static partial class Parse
{
    /// <summary>
    /// Uses the thread's current culture, so the same text can give a different amount, or fail, on
    /// another machine.
    /// </summary>
    public static decimal DecimalCurrencyCurrentCulture(string value)
    {
        // Under NumberStyles.Currency, parentheses mean negative: with ',' groups and a '.'
        // decimal point, "(1,234.50)" gives -1234.50. Null throws ArgumentNullException, malformed
        // text FormatException, and out-of-range text OverflowException.
        return decimal.Parse(
            value,
            System.Globalization.NumberStyles.Currency,
            System.Globalization.CultureInfo.CurrentCulture
        );
    }
    


    public static decimal DecimalCurrencyENUS(string value)
    {
        // The culture comes from CultureInfo2.ENUS, so the result does not follow the thread's
        // culture.
        return decimal.Parse(
            value,
            System.Globalization.NumberStyles.Currency,
            CultureInfo2.ENUS
        );
    }
    


    public static decimal DecimalCurrencyENCA(string value)
    {
        return decimal.Parse(
            value,
            System.Globalization.NumberStyles.Currency,
            CultureInfo2.ENCA
        );
    }
    


    public static decimal DecimalCurrencyENGB(string value)
    {
        return decimal.Parse(
            value,
            System.Globalization.NumberStyles.Currency,
            CultureInfo2.ENGB
        );
    }
    


    public static decimal? NullableDecimalCurrencyCurrentCulture(string value)
    {
        // TryParse returns false for null, empty, malformed or out-of-range text, and each of
        // these becomes null.
        if (! decimal.TryParse(
            value,
            System.Globalization.NumberStyles.Currency,
            System.Globalization.CultureInfo.CurrentCulture,
            out decimal parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static decimal? NullableDecimalCurrencyENUS(string value)
    {
        if (! decimal.TryParse(
            value,
            System.Globalization.NumberStyles.Currency,
            CultureInfo2.ENUS,
            out decimal parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static decimal? NullableDecimalCurrencyENCA(string value)
    {
        if (! decimal.TryParse(
            value,
            System.Globalization.NumberStyles.Currency,
            CultureInfo2.ENCA,
            out decimal parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
    


    public static decimal? NullableDecimalCurrencyENGB(string value)
    {
        if (! decimal.TryParse(
            value,
            System.Globalization.NumberStyles.Currency,
            CultureInfo2.ENGB,
            out decimal parsed
        ))
        {
            return null;
        }
        
        return parsed;
    }
}
