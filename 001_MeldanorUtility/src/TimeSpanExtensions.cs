/*
 * Shortcut extension methods that render a TimeSpan as English text. Each chooses a
 * TimeSpanFormatterText set and a number culture and hands both to TimeSpanFormatter.Format, whose
 * shorter overload reverses the tense for negative values. A null result from the formatter
 * becomes an empty string.
 */
using System;
using System.Globalization;

namespace Meldanor.Utility
{
  public static class TimeSpanExtensions
  {
    public static string ToEnglishCurrent(
      this TimeSpan value,
      bool includeSeconds = true,
      Tense tense = Tense.Past)
    {
      return value
       .ToEnglish(
         numberFormatProvider: CultureInfo.CurrentCulture,
         useShortText: false,
         includeSeconds: includeSeconds,
         tense: tense
        );
    }

    public static string ToEnglishInvariant(
      this TimeSpan value,
      bool includeSeconds = true,
      Tense tense = Tense.Past)
    {
      return value
       .ToEnglish(
         CultureInfo.InvariantCulture,
         false,
         includeSeconds,
         tense
        );
    }

    public static string ToEnglishShortInvariant(
      this TimeSpan value,
      bool includeSeconds = true,
      Tense tense = Tense.Past)
    {
      return value
       .ToEnglish(
         CultureInfo.InvariantCulture,
         true,
         includeSeconds,
         tense
        );
    }

    /// <summary>
    /// Calls TimeSpanFormatter directly because ToEnglish only chooses between the full and short
    /// text sets.
    /// </summary>
    public static string ToEnglishMicroInvariant(
      this TimeSpan value,
      bool includeSeconds = true,
      Tense tense = Tense.Past)
    {
      var eng = TimeSpanFormatterText.EnglishMicro;
      return TimeSpanFormatter.Format(
               value,
               eng,
               CultureInfo.InvariantCulture,
               includeSeconds,
               tense
              )
          ?? String.Empty;
    }

    public static string ToEnglish(
      this TimeSpan value,
      IFormatProvider numberFormatProvider,
      bool useShortText,
      bool includeSeconds = true,
      Tense tense = Tense.Past)
    {
      // The provider only shapes how the unit counts are written, e.g. the digit grouping of 1234
      // days, and a null one is rejected before any formatting.
      if (numberFormatProvider == null)
        throw new ArgumentNullException(nameof(numberFormatProvider));
      return TimeSpanFormatter.Format(
               value,
               useShortText? TimeSpanFormatterText.EnglishShort: TimeSpanFormatterText.EnglishFull,
               numberFormatProvider,
               includeSeconds,
               tense
              )
          ?? String.Empty;
    }
  }
}
