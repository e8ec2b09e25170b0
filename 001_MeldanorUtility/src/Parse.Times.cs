/*
 * Converts text to DateTime or DateTimeOffset in two ways. General ISO 8601 text goes through
 * Iso8601.TryParse, and the exact round-trip "O" layout goes through the framework's ParseExact or
 * TryParseExact with the invariant culture. Throwing forms raise exceptions on bad text, and
 * nullable forms return null.
 */
using System;
using System.Globalization;



namespace Meldanor.Utility;




public static partial class Parse
{
    public static DateTime DateTimeIso8601(string value)
    {
        // Null is reported as ArgumentNullException before the parser runs, and rejected text
        // gives ArgumentException rather than FormatException.
        if (value == null)
        {
            throw new ArgumentNullException(nameof(value));
        }
        
        if (Iso8601.TryParse(value, out DateTime parsed))
        {
            return parsed;
        }
        
        throw new ArgumentException(
            "Could not parse text as an ISO 8601 formatted date-time value.",
            nameof(value)
        );
    }



    public static DateTime DateTimeRoundtrip(string value)
    {
        // RoundtripKind keeps the kind: a trailing 'Z' gives Utc, an explicit offset gives a Local
        // value converted to this machine's zone, and no designator gives Unspecified. Any other
        // layout throws FormatException, and null throws ArgumentNullException.
        return DateTime.ParseExact(
            value,
            "O",
            CultureInfo.InvariantCulture,
            DateTimeStyles.RoundtripKind
        );
    }



    public static DateTimeOffset DateTimeOffsetIso8601(string value)
    {
        if (value == null)
        {
            throw new ArgumentNullException(nameof(value));
        }
        
        if (Iso8601.TryParse(value, out DateTimeOffset parsed))
        {
            return parsed;
        }
        
        throw new ArgumentException(
            "Could not parse text as an ISO 8601 formatted date-time value.",
            nameof(value)
        );
    }



    public static DateTimeOffset DateTimeOffsetRoundtrip(string value)
    {
        // Same "O" layout. When the text carries an offset, that offset is kept in the result.
        return DateTimeOffset.ParseExact(
            value,
            "O",
            CultureInfo.InvariantCulture,
            DateTimeStyles.RoundtripKind
        );
    }



    public static DateTime? NullableDateTimeIso8601(string value)
    {
        // Null still throws here; only non-null text that Iso8601.TryParse rejects yields null.
        if (value == null)
        {
            throw new ArgumentNullException(nameof(value));
        }
        
        if (Iso8601.TryParse(value, out DateTime parsed))
        {
            return parsed;
        }
        
        return null;
    }



    public static DateTime? NullableDateTimeRoundtrip(string value)
    {
        // Unlike the ISO 8601 nullable forms, null yields null here, because TryParseExact returns
        // false for it.
        if (DateTime.TryParseExact(
            value,
            "O",
            CultureInfo.InvariantCulture,
            DateTimeStyles.RoundtripKind,
            out DateTime parsed
        ))
        {
            return parsed;
        }
        
        return null;
    }



    public static DateTimeOffset? NullableDateTimeOffsetIso8601(string value)
    {
        // As in NullableDateTimeIso8601, null throws, and only rejected text becomes null.
        if (value == null)
        {
            throw new ArgumentNullException(nameof(value));
        }
        
        if (Iso8601.TryParse(value, out DateTimeOffset parsed))
        {
            return parsed;
        }
        
        return null;
    }



    public static DateTimeOffset? NullableDateTimeOffsetRoundtrip(string value)
    {
        if (DateTimeOffset.TryParseExact(
            value,
            "O",
            CultureInfo.InvariantCulture,
            DateTimeStyles.RoundtripKind,
            out DateTimeOffset parsed
        ))
        {
            return parsed;
        }
        
        return null;
    }
}
