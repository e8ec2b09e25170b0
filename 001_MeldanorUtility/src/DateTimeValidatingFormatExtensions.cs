/*
 * Extension methods that format DateTime and DateTimeOffset values, plain or nullable, after
 * passing the format string to DateTimeFormattingValidator and throwing ArgumentException when it
 * rejects it. The Fmt overloads use the current culture and FmtInv uses
 * CultureInfo2.InvariantCultureWithIso8601. Both only pick a provider and delegate to the matching
 * ValidatedFmt overload, which does the check and then calls ToString.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Meldanor.Utility.Internal;

namespace Meldanor.Utility;

public static class DateTimeValidatingFormatExtensions
{
    /// <summary>
    /// CultureInfo.CurrentCulture is read on each call, so the output follows the calling thread's
    /// culture at that moment.
    /// </summary>
    public static string Fmt(this DateTime dateTime, string format) => dateTime.ValidatedFmt(format, CultureInfo.CurrentCulture);

    public static string ValidatedFmt(this DateTime dateTime, string format, IFormatProvider provider)
    {
        // The validator's out text becomes the exception message, and ToString runs only after the
        // check passes.
        if (!DateTimeFormattingValidator.IsNonEmptyFormatStringSafe(DateTimeKind.Utc, format, out string mayFixInputOut))
            throw new ArgumentException(mayFixInputOut, nameof(format));
        return dateTime.ToString(format, provider);
    }

    [return: NotNullIfNotNull("nullableDateTime")]
    public static string? Fmt(this DateTime? nullableDateTime, string format) => nullableDateTime.ValidatedFmt(format, CultureInfo.CurrentCulture);

    [return: NotNullIfNotNull("nullableDateTime")]
    public static string? ValidatedFmt(this DateTime? nullableDateTime, string format,  IFormatProvider provider)
    {
        // A null input returns null before any check, so a rejected format throws only when a
        // value is present. NotNullIfNotNull tells the compiler that a non-null input gives a
        // non-null result.
        if (nullableDateTime.HasValue)
        {
            if (!DateTimeFormattingValidator.IsNonEmptyFormatStringSafe(DateTimeKind.Utc, format, out string mayFixInputOut))
                throw new ArgumentException(mayFixInputOut, nameof(format));
            return ((DateTime) nullableDateTime).ToString(format, provider);
        }
        return null;
    }

    public static string Fmt(this DateTimeOffset dateTimeOffset, string format) => dateTimeOffset.ValidatedFmt(format, CultureInfo.CurrentCulture);

    public static string ValidatedFmt(this DateTimeOffset dateTimeOffset, string format, IFormatProvider provider)
    {
        // DateTimeOffset values go through a separate validator method that takes no DateTimeKind.
        if (!DateTimeFormattingValidator.IsNonEmptyFormatStringSafeForDateTimeOffset(format, out string mayFixInputOut))
            throw new ArgumentException(mayFixInputOut, nameof(format));
        return dateTimeOffset.ToString(format, provider);
    }

    [return: NotNullIfNotNull("nullableDateTimeOffset")]
    public static string? Fmt(this DateTimeOffset? nullableDateTimeOffset, string format) => nullableDateTimeOffset.ValidatedFmt(format, CultureInfo.CurrentCulture);

    [return: NotNullIfNotNull("nullableDateTimeOffset")]
    public static string? ValidatedFmt(this DateTimeOffset? nullableDateTimeOffset, string format,  IFormatProvider provider)
    {
        // As with nullable DateTime, the format is checked only when a value is present.
        if (nullableDateTimeOffset.HasValue)
        {
            if (!DateTimeFormattingValidator.IsNonEmptyFormatStringSafeForDateTimeOffset(format, out string mayFixInputOut))
                throw new ArgumentException(mayFixInputOut, nameof(format));
            return ((DateTimeOffset) nullableDateTimeOffset).ToString(format, provider);
        }

        return null;
    }

    /// <summary>
    /// The checks are the same as in Fmt, and only the format provider differs.
    /// </summary>
    public static string FmtInv(this DateTime dateTime, string format) => dateTime.ValidatedFmt(format, CultureInfo2.InvariantCultureWithIso8601);

    [return: NotNullIfNotNull("nullableDateTime")]
    public static string? FmtInv(this DateTime? nullableDateTime, string format) => nullableDateTime.ValidatedFmt(format, CultureInfo2.InvariantCultureWithIso8601);

    public static string FmtInv(this DateTimeOffset dateTimeOffset, string format) => dateTimeOffset.ValidatedFmt(format, CultureInfo2.InvariantCultureWithIso8601);

    [return: NotNullIfNotNull("nullableDateTimeOffset")]
    public static string? FmtInv(this DateTimeOffset? nullableDateTimeOffset, string format) => nullableDateTimeOffset.ValidatedFmt(format, CultureInfo2.InvariantCultureWithIso8601);
}
