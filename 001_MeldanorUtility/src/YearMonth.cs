/*
 * Represents one calendar month as a range-checked year and month, and computes every other view
 * on demand from the first day of that month: first and last day, neighbours, names, quarter and
 * text. Stepping and the Date-taking constructor both pass back through the range-checked
 * constructor, so every value built through a public path has a year of 1-9999 and a month of
 * 1-12. Ordering goes by year, then month, which agrees with equality. The hash puts the month in
 * the low five bits, so 2024-03 hashes to 2024 * 32 + 3 = 64771, and two different months never
 * share a hash. Serialization writes several readable forms of the month but restores it from Year
 * and Month alone.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Meldanor.Utility;

// ReSharper disable CheckNamespace (bug)

// ReSharper disable MemberCanBePrivate.Global // Biblioteki publiczne
// ReSharper disable UnusedMember.Global       // Biblioteki publiczne
// ReSharper disable IntroduceOptionalParameters.Global
// ReSharper disable BadDirectiveComment
// ReSharper disable InconsistentNaming

namespace Meldanor.Utility;

/// <summary>
/// Reprezentuje rok i miesi¹c.
/// </summary>
[Serializable]
public readonly struct YearMonth
   : IEquatable<YearMonth>, IComparable<YearMonth>, IFormattable, ISerializable, ITemporal
{
   /// <summary>
   /// One localized Gregorian calendar is shared by every value and is used only to count the days
   /// in a month. Era 1 is the current era, so February 2024 gives 29 days and February 2023 gives
   /// 28.
   /// </summary>
   private static readonly GregorianCalendar _oldGregg = new(GregorianCalendarTypes.Localized);

   /// <summary>
   /// Minimalna wartoœæ.
   /// </summary>
   public static YearMonth MinValue => new(1, 1);

   /// <summary>
   /// Maksymalna wartoœæ.
   /// </summary>
   public static YearMonth MaxValue => new(9999, 12);

   /// <summary>
   /// Obecny miesi¹c w UTC.
   /// </summary>
   public static YearMonth ThisMonthUtc {
      get {
         // Today is read once so that year and month come from the same day. Two separate reads
         // could straddle midnight on 31 December and combine the old year with January.
         Date day = Date.TodayUtc;
         return new(day.Year, day.Month);
      }
   }

   /// <summary>
   /// Utwórz z dat¹.
   /// </summary>
   public YearMonth(Date date) : this(date.Year, date.Month) {
   }

   /// <summary>
   /// Utwórz z danych osobno.
   /// </summary>
   public YearMonth(int year, int month) {
      // Years must lie in 1-9999 and months in 1-12, the same limits as MinValue and MaxValue. A
      // default(YearMonth) skips this constructor and holds zero in both properties.
      var checkDay = (year < 1 || 9999 < year);
      if (checkDay)
         throw new ArgumentOutOfRangeException(nameof(year), year, "Value must be in range 1-9999 inclusive.");
      if (month < 1 || month > 12)
         throw new ArgumentOutOfRangeException(nameof(month), month, "Value must be in range 1-12 inclusive.");
      Year = year;
      Month = month;
   }

   /// <summary>
   /// Rok.
   /// </summary>
   public int Year { get; }

   /// <summary>
   /// Miesi¹c.
   /// </summary>
   public int Month { get; }

   /// <summary>
   /// D³ugoœæ miesi¹ca.
   /// </summary>
   public int Length => _oldGregg.GetDaysInMonth(Year, Month, 1);


   /// <summary>
   /// Pierwszy dzieñ miesi¹ca.
   /// </summary>
   public Date FirstDay => new(Year, Month, 1);

   /// <inheritdoc />
   DateTime ITemporal.AsDateTime => FirstDay.DateTime;

   /// <summary>
   /// Ostatni dzieñ miesi¹ca.
   /// </summary>
   public Date LastDay => new(Year, Month, Length);

   /// <summary>
   /// Poprzedni miesi¹c.
   /// </summary>
   public YearMonth Prev => new(FirstDay.AddMonths(-1));

   /// <summary>
   /// Nastêpny miesi¹c.
   /// </summary>
   public YearMonth Next => new(FirstDay.AddMonths(1));

   /// <summary>
   /// Pe³na nazwa.
   /// </summary>
   public string FullName => CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(Month);

   /// <summary>
   /// Krótka nazwa.
   /// </summary>
   public string ShortName => CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedMonthName(Month);

   /// <summary>
   /// Kwarta³.
   /// </summary>
   public YearQuarter Quarter => new(Year, YearQuarter.MonthNumberToQuarterNumber(Month));

   /// <inheritdoc />
   public override bool Equals(object? obj) => obj is YearMonth ym && Equals(ym);

   /// <inheritdoc />
   public bool Equals(YearMonth other) => Year == other.Year && Month == other.Month;

   /// <inheritdoc />
   public override int GetHashCode() => (Year << 5) | Month;

   /// <inheritdoc />
   public static bool operator ==(YearMonth left, YearMonth right) => left.Equals(right);

   /// <inheritdoc />
   public static bool operator !=(YearMonth left, YearMonth right) => !(left == right);

   /// <inheritdoc />
   public override string ToString() => FirstDay.Fmt(CultureInfo.CurrentCulture.DateTimeFormat.YearMonthPattern);

   /// <summary>
   /// Zwraca ³añcuch znaków reprezentuj¹cy wartoœæ bie¿¹cego obiektu,
   /// u¿ywaj¹c informacji formatuj¹cej <paramref name="ci"/>.
   /// </summary>
   public string ToString(CultureInfo ci) => ToString(null, ci);

   /// <summary>
   /// Zwraca ³añcuch znaków reprezentuj¹cy wartoœæ bie¿¹cego obiektu,
   /// u¿ywaj¹c informacji formatuj¹cej <paramref name="formatProvider"/>.
   /// </summary>
   /// <param name="format">U¿yteczne formatowanie (null = domyœlne).</param>
   /// <param name="formatProvider">Informacje formatuj¹ce (null = bie¿¹ca kultura).</param>
   public string ToString(string? format, IFormatProvider? formatProvider) {
      //wg dokumentu, patrz http://msdn.microsoft.com/en-us/library/8kb3ddd4.aspx
      //Nie ma jawnej metody IFormattable.ToString(String, IFormatProvider). Podczas wywoływania metody DateTime.ToString(String, IFormatProvider)
      //wszyst-kie parametry s¹ opcjonalne; ich wartoœci domyœlne s¹ równe wartoœciom zwracanym przez metody ToString().

      if (format is null) {
         // With no format the year-month pattern is used. When both arguments are null, the
         // parameterless overload runs. When only a provider is given, its YearMonthPattern is
         // applied together with its own formatting data.
         if (formatProvider is null)
            return ToString();
         // GetInstance takes the provider's DateTimeFormatInfo, or the current culture's when the
         // provider offers none.
         var df = DateTimeFormatInfo.GetInstance(formatProvider);
         return FirstDay.DateTime.ToString(df.YearMonthPattern, df);
      }
      // A non-null format is applied with the given provider, or with the current culture when
      // the provider is null.
      return FirstDay.DateTime.ToString(format, formatProvider);
   }

   /// <summary>
   /// Konwertuje wartoœæ bie¿¹cego obiektu do postaci zgodnej z kultur¹, przy u¿yciu okreœlonego
   /// wbudowanego formatu.
   /// </summary>
   public string ToString(DateTimeFormatInfo dateTimeFormat) {
      // Unlike the other overloads, this one throws on null instead of falling back to the current
      // culture.
      if (dateTimeFormat is null)
         throw new ArgumentNullException(nameof(dateTimeFormat));
      return FirstDay.ToString(dateTimeFormat.YearMonthPattern, dateTimeFormat);
   }

   /// <summary>
   /// Zwraca ³añcuch znaków reprezentuj¹cy wartoœæ bie¿¹cego obiektu,
   /// u¿ywaj¹c informacji formatuj¹cej <paramref name="format"/>.
   /// </summary>
   public string ToString(string? format) {
      var c = CultureInfo.CurrentCulture;
      // A null format falls back to the current culture's year-month pattern. Any other string is
      // read as a DateTime format, so "yyyy-MM" on March 2024 gives 2024-03.
      format ??= c.DateTimeFormat.YearMonthPattern; // domyœlny format
      // Formatting goes through the first day's DateTime, so day specifiers in a custom format
      // always show day 1.
      return FirstDay.DateTime.ToString(format, c);
   }

   /// <inheritdoc />
   public int CompareTo(YearMonth other) {
      // The year decides first and the month only breaks ties, so 2023-12 sorts before 2024-01
      // even though 12 is greater than 1.
      var y = Year.CompareTo(other.Year);
      if (y != 0)
         return y;
      return Month.CompareTo(other.Month);
   }

   /// <inheritdoc />
   public static bool operator <(YearMonth left, YearMonth right) => left.CompareTo(right) < 0;

   /// <inheritdoc />
   public static bool operator <=(YearMonth left, YearMonth right) => left.CompareTo(right) <= 0;

   /// <inheritdoc />
   public static bool operator >(YearMonth left, YearMonth right) => left.CompareTo(right) > 0;

   /// <inheritdoc />
   public static bool operator >=(YearMonth left, YearMonth right) => left.CompareTo(right) >= 0;

   /// <summary>
   /// Dodanie miesiêcy.
   /// </summary>
   /// <param name="n">Liczba miesiêcy (dodatnia lub ujemna)</param>
   /// <returns>Nowy obiekt okreœlaj¹cy miesi¹c.</returns>
   public YearMonth AddMonths(int n) =>
      new(FirstDay.AddMonths(n));


   /// <inheritdoc />
   void ISerializable.GetObjectData(SerializationInfo? info, StreamingContext context) {
      if (info is null)
         throw new ArgumentNullException(nameof(info));
      // Five entries are written, but the deserializing constructor reads back only Year and
      // Month. The {0:d} specifier adds no zero padding, so March 2024 is written here as 2024-3,
      // while FirstDate holds the padded 2024-03-01.
      info.AddValue(nameof(YearMonth), "{0:d}-{1:d}".FmtInv(Year, Month));
      info.AddValue("FirstDate", FirstDay.FmtInv("yyyy-MM-dd"));
      // These keys come from nameof, while the constructor reads the literals "Year" and "Month".
      // Renaming either property therefore breaks the round trip unless the literals change with
      // it.
      info.AddValue(nameof(Year), Year);
      info.AddValue(nameof(Month), Month);
      info.AddValue("StartUnixMS", FirstDay.ToUnixTimeMilliseconds());
   }

   /// <summary>
   /// The formatter calls this through ISerializable. It assigns the stored Year and Month straight
   /// to the properties and ignores the other entries.
   /// </summary>
   private YearMonth(SerializationInfo serializationInfo, StreamingContext streamingContext) {
      if (serializationInfo is null)
         throw new ArgumentNullException(nameof(serializationInfo));
      var y = serializationInfo.GetInt32("Year");
      var m = serializationInfo.GetInt32("Month");
      Year = y;
      Month = m;
   }
}
