/*
 * A format provider that lets String.Format and similar calls render TimeSpan arguments as
 * relative English-style text. GetFormat hands out the instance itself as the ICustomFormatter.
 * The explicit Format checks the argument and forwards to Format(TimeSpan), which resolves the
 * number culture and calls TimeSpanFormatter.Format with the stored text, tense and negative
 * handling. All settings are fixed at construction, and ready-made instances cover each text set
 * with current or invariant culture.
 */
using System;
using System.Globalization;

namespace Meldanor.Utility
{
  public class TimeSpanFormatProvider :
    IFormatProvider,
    ICustomFormatter
  {
    public TimeSpanFormatterText Text { get; }

    public bool IncludeSeconds { get; }

    public NegativeTimeSpanHandling NegativeTimeSpanHandling { get; }

    public Tense Tense { get; }

    public CultureInfoMode ValuesCultureInfoMode { get; }

    public CultureInfo ValuesCultureInfo { get; }

    /// <summary>
    /// The culture here comes from the mode alone; ValuesCultureInfo stays null.
    /// </summary>
    public TimeSpanFormatProvider(
      TimeSpanFormatterText text,
      CultureInfoMode valuesCultureInfoMode,
      bool includeSeconds = true,
      NegativeTimeSpanHandling negativeTimeSpanHandling = NegativeTimeSpanHandling.ReverseTense,
      Tense tense = Tense.Past)
      : this(
        text,
        includeSeconds,
        negativeTimeSpanHandling,
        tense,
        valuesCultureInfoMode,
        null)
    { }

    /// <summary>
    /// Sets the mode to UseParameter and stores the culture. A null culture here ends up as the
    /// current culture, because Format only falls back to invariant when the mode asks for it.
    /// </summary>
    public static TimeSpanFormatProvider CreateWithCultureInfo(
      TimeSpanFormatterText text,
      CultureInfo valuesCultureInfo,
      bool includeSeconds = true,
      NegativeTimeSpanHandling negativeTimeSpanHandling = NegativeTimeSpanHandling.ReverseTense,
      Tense tense = Tense.Past)
    {
      return new TimeSpanFormatProvider(
               text,
               includeSeconds,
               negativeTimeSpanHandling,
               tense,
               CultureInfoMode.UseParameter,
               valuesCultureInfo
              );
    }

    private TimeSpanFormatProvider(
      TimeSpanFormatterText text,
      bool includeSeconds,
      NegativeTimeSpanHandling negativeTimeSpanHandling,
      Tense tense,
      CultureInfoMode valuesCultureInfoMode,
      CultureInfo? valuesCultureInfo)
    {
      Text = text ?? throw new ArgumentNullException(nameof(text));
      IncludeSeconds = includeSeconds;
      NegativeTimeSpanHandling = negativeTimeSpanHandling;
      Tense = tense;
      ValuesCultureInfoMode = valuesCultureInfoMode;
      ValuesCultureInfo = valuesCultureInfo;
    }

    public object GetFormat(Type formatType)
    {
      // Only ICustomFormatter is served; a request for any other type, e.g. NumberFormatInfo, gets
      // null.
      return formatType == typeof(ICustomFormatter)? this: null!;
    }

    /// <summary>
    /// The format string and formatProvider are ignored, so every TimeSpan goes through the stored
    /// settings. A null argument gives an empty string, and any other type throws
    /// ArgumentException.
    /// </summary>
    string ICustomFormatter.Format(
      string format,
      object arg,
      IFormatProvider formatProvider)
    {
      if (arg == null)
        return String.Empty;

      TimeSpan value;
      if (arg is TimeSpan)
        value = (TimeSpan)arg;
      else
        throw new ArgumentException(
                $"{nameof(TimeSpanFormatProvider)} expects a {nameof(TimeSpan)} value, but a {arg.GetType().FullName} value was provided instead.",
                nameof(arg)
               );

      return Format(value);
    }

    public string Format(TimeSpan value)
    {
      return Format(value, IncludeSeconds);
    }

    public string Format(
      TimeSpan value,
      bool includeSeconds)
    {
      // An explicit ValuesCultureInfo wins. Otherwise InvariantCulture mode gives the invariant
      // culture, and every other mode gives the current culture, read at each call.
      var formatProvider =
        ValuesCultureInfo
          ?? (ValuesCultureInfoMode == CultureInfoMode.InvariantCulture
            ? CultureInfo.InvariantCulture
            : CultureInfo.CurrentCulture);

      return TimeSpanFormatter.Format(
               value,
               Text,
               (IFormatProvider)formatProvider,
               includeSeconds,
               Tense,
               NegativeTimeSpanHandling
              ) ?? String.Empty;
    }

    /// <summary>
    /// The ready-made instances all include seconds, use Past tense and reverse the tense for
    /// negative values.
    /// </summary>
    public static TimeSpanFormatProvider EnglishFullCurrentCulture { get; } =
      new TimeSpanFormatProvider(
        TimeSpanFormatterText.EnglishFull,
        CultureInfoMode.CurrentCulture
       );

    public static TimeSpanFormatProvider EnglishFullInvariantCulture { get; } =
      new TimeSpanFormatProvider(
        TimeSpanFormatterText.EnglishFull,
        CultureInfoMode.InvariantCulture
       );

    public static TimeSpanFormatProvider EnglishShortCurrentCulture { get; } =
      new TimeSpanFormatProvider(
        TimeSpanFormatterText.EnglishShort,
        CultureInfoMode.CurrentCulture
       );

    public static TimeSpanFormatProvider EnglishShortInvariantCulture { get; } =
      new TimeSpanFormatProvider(
        TimeSpanFormatterText.EnglishShort,
        CultureInfoMode.InvariantCulture
       );

    public static TimeSpanFormatProvider EnglishMicroCurrentCulture { get; } =
      new TimeSpanFormatProvider(
        TimeSpanFormatterText.EnglishMicro,
        CultureInfoMode.CurrentCulture
       );

    public static TimeSpanFormatProvider EnglishMicroInvariantCulture { get; } =
      new TimeSpanFormatProvider(
        TimeSpanFormatterText.EnglishMicro,
        CultureInfoMode.InvariantCulture
       );
  }
}
