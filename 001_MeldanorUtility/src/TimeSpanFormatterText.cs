/*
 * Holds the words and separators that TimeSpanFormatter places around the unit counts, with one
 * ready-made instance each for full, short and micro English. Every value is required and cannot
 * change after construction.
 */
using System;

namespace Meldanor.Utility
{
  public class TimeSpanFormatterText
  {
    public TimeSpanFormatterText(
      string @in,
      string justNow,
      string day,
      string days,
      string hour,
      string hours,
      string minute,
      string minutes,
      string second,
      string seconds,
      string suffix,
      string ago,
      string time,
      string separator,
      string finalSeparator)
    {
      // Each argument is checked for null in order, so the first null one names the exception;
      // empty strings are allowed.
      In = @in ?? throw new ArgumentNullException(nameof(@in));
      JustNow = justNow ?? throw new ArgumentNullException(nameof(justNow));
      Day = day ?? throw new ArgumentNullException(nameof(day));
      Days = days ?? throw new ArgumentNullException(nameof(days));
      Hour = hour ?? throw new ArgumentNullException(nameof(hour));
      Hours = hours ?? throw new ArgumentNullException(nameof(hours));
      Minute = minute ?? throw new ArgumentNullException(nameof(minute));
      Minutes = minutes ?? throw new ArgumentNullException(nameof(minutes));
      Second = second ?? throw new ArgumentNullException(nameof(second));
      Seconds = seconds ?? throw new ArgumentNullException(nameof(seconds));
      Suffix = suffix ?? throw new ArgumentNullException(nameof(suffix));
      Ago = ago ?? throw new ArgumentNullException(nameof(ago));
      Time = time ?? throw new ArgumentNullException(nameof(time));
      Separator = separator ?? throw new ArgumentNullException(nameof(separator));
      FinalSeparator = finalSeparator ?? throw new ArgumentNullException(nameof(finalSeparator));
    }
    public string In { get; }

    public string JustNow { get; }

    public string Day { get; }

    public string Days { get; }

    public string Hour { get; }

    public string Hours { get; }

    public string Minute { get; }

    public string Minutes { get; }

    public string Second { get; }

    public string Seconds { get; }

    public string Suffix { get; }

    public string Ago { get; }

    public string Time { get; }

    public string Separator { get; }

    public string FinalSeparator { get; }

    /// <summary>
    /// Unit words start with a space because the formatter writes the word right after the number,
    /// giving "3 days". Separator and FinalSeparator are handed to the StringJoin call in the
    /// formatter.
    /// </summary>
    public static TimeSpanFormatterText EnglishFull { get; } = new TimeSpanFormatterText(
      @in: "In ",
      justNow: "Just now",
      day: " day",
      days: " days",
      hour: " hour",
      hours: " hours",
      minute: " minute",
      minutes: " minutes",
      second: " second",
      seconds: " seconds",
      suffix: "",
      ago: " ago",
      time: " time",
      separator: ", ",
      finalSeparator: " and ");

    /// <summary>
    /// Short units have no space and no plural form, so 3 days reads "3d".
    /// </summary>
    public static TimeSpanFormatterText EnglishShort { get; } = new TimeSpanFormatterText(
      @in: "In ",
      justNow: "Now",
      day: "d",
      days: "d",
      hour: "h",
      hours: "h",
      minute: "m",
      minutes: "m",
      second: "s",
      seconds: "s",
      suffix: "",
      ago: " ago",
      time: " time",
      separator: " ",
      finalSeparator: " ");

    /// <summary>
    /// Micro uses "-" as the future prefix and leaves Ago and Time empty, so a past span carries no
    /// tense marker at all.
    /// </summary>
    public static TimeSpanFormatterText EnglishMicro { get; } = new TimeSpanFormatterText(
      @in: "-",
      justNow: "Now",
      day: "d",
      days: "d",
      hour: "h",
      hours: "h",
      minute: "m",
      minutes: "m",
      second: "s",
      seconds: "s",
      suffix: "",
      ago: "",
      time: "",
      separator: " ",
      finalSeparator: " ");
  }
}
