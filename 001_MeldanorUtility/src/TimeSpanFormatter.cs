/*
 * Renders a TimeSpan as text built from its day, hour, minute and second counts, using words from
 * a TimeSpanFormatterText set. A negative value is first dealt with by the chosen
 * NegativeTimeSpanHandling, and short spans return JustNow. Otherwise a composite format string is
 * assembled from the units that apply, wrapped by the tense words and filled by String.Format with
 * the given number provider.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
  public static class TimeSpanFormatter
  {
    public static string Format(
      TimeSpan value,
      TimeSpanFormatterText text,
      IFormatProvider numberFormatProvider,
      bool includeSeconds,
      Tense tense = Tense.Past)
    {
      return Format(
               value,
               text,
               numberFormatProvider,
               includeSeconds,
               tense,
               NegativeTimeSpanHandling.ReverseTense
              );
    }

    public static string Format(
      TimeSpan value,
      TimeSpanFormatterText text,
      IFormatProvider numberFormatProvider,
      bool includeSeconds,
      Tense tense,
      NegativeTimeSpanHandling negativeTimeSpanHandling)
    {
      if (text == null)
        throw new ArgumentNullException(nameof(text));

      var tenseActual = tense;
      // Negative handling runs before the JustNow checks, so with Throw even -0.5 seconds throws.
      // With ReverseTense, a negative value combined with Tense.None throws ArgumentException.
      if (value.TotalMilliseconds < 0)
      {
        switch (negativeTimeSpanHandling)
        {
        case NegativeTimeSpanHandling.ReverseTense:
          switch (tense)
          {
          case Tense.Future:
            tenseActual = Tense.Past;
            break;
          case Tense.Past:
            tenseActual = Tense.Future;
            break;
          case Tense.None:
            throw new ArgumentException("Cannot use ReverseTense with Tense.None.", nameof(negativeTimeSpanHandling));
          default:
            throw new ArgumentOutOfRangeException(nameof(tense), tense, "Unrecognized Tense enum value.");
          }

          // First, we need to reverse the sign of 'value'.
          value = new TimeSpan(Math.Abs(value.Ticks));
          break;
        case NegativeTimeSpanHandling.EmptyString:
          return String.Empty;
        // Like ReverseTense this drops the sign, but it keeps the requested tense; Math.Abs throws
        // OverflowException for TimeSpan.MinValue, whose tick count has no positive counterpart.
        case NegativeTimeSpanHandling.UseAbsoluteValue:
          // First, we need to reverse the sign of 'value'.
          value = new TimeSpan(Math.Abs(value.Ticks));
          break;
        case NegativeTimeSpanHandling.Throw:
          throw new ArgumentOutOfRangeException(nameof(value), value, $"{nameof(TimeSpan)} value cannot be less than zero (due to {nameof(NegativeTimeSpanHandling)}.{nameof(NegativeTimeSpanHandling.Throw)} argument.");
        default:
          throw new ArgumentOutOfRangeException(
                  nameof(negativeTimeSpanHandling),
                  negativeTimeSpanHandling,
                  $"Unrecognized {nameof(NegativeTimeSpanHandling)} enum value."
                 );
        }
      }
      // Without seconds, anything under a minute is JustNow; with seconds, only spans under one
      // second are. So 45 seconds gives JustNow only when includeSeconds is false.
      if (!includeSeconds && Math.Abs(value.TotalSeconds) < 60)
        return text.JustNow;
      if (includeSeconds && Math.Abs(value.TotalSeconds) < 1)
        return text.JustNow;

      // Each unit owns a fixed pair of slots in valuesFilled, number then word, so the format
      // indexes stay valid whichever units are left out. Once a larger unit is shown every smaller
      // one is too, even at zero, and zero takes the plural word. Example: 1 day 0 hours 5 minutes
      // fills days, hours (0), minutes and, with seconds, seconds (0).
      var namesFilled = new List<string>();
      var valuesFilled = new object[8];
      if (value.TotalDays >= 1)
      {
        namesFilled.Add("{0:N0}{1}");
        valuesFilled[0] = value.Days;
        valuesFilled[1] = value.Days == 1? text.Day: text.Days;
      }
      if (value.Hours > 0 || value.TotalDays >= 1)
      {
        namesFilled.Add("{2:N0}{3}");
        valuesFilled[2] = value.Hours;
        valuesFilled[3] = value.Hours == 1? text.Hour: text.Hours;
      }
      if (value.Minutes > 0 || value.TotalHours >= 1)
      {
        namesFilled.Add("{4:N0}{5}");
        valuesFilled[4] = value.Minutes;
        valuesFilled[5] = value.Minutes == 1? text.Minute: text.Minutes;
      }
      if (includeSeconds)
      {
        if (value.Seconds > 0 || value.TotalMinutes >= 1)
        {
          namesFilled.Add("{6:N0}{7}");
          valuesFilled[6] = value.Seconds;
          valuesFilled[7] = value.Seconds == 1? text.Second: text.Seconds;
        }
      }
      // suffix is passed as the list prefix and affix as the list suffix. With EnglishFull, Future
      // gives "In " and " time", and Past gives "" and " ago".
      string suffix, affix;
      switch (tenseActual)
      {
      case Tense.Future:
        suffix = text.In;
        affix = text.Time;
        break;
      case Tense.Past:
        suffix = "";
        affix = text.Ago;
        break;
      case Tense.None:
      default:
        suffix = "";
        affix = "";
        break;
      }
      var format = namesFilled
                    .StringJoin(
                      text.Separator,
                      text.FinalSeparator,
                      listPrefix: suffix,
                      listSuffix: affix);
      // The N0 specifiers write each count with no decimals, using numberFormatProvider's
      // grouping.
      var filled = String.Format(numberFormatProvider, format, valuesFilled);
      return filled;
    }
  }
}
