/*
 * Represents one calendar quarter as a range-checked year and quarter number. Every conversion
 * from a date, month, ISO week or date-time first reduces its input to a single day and maps that
 * day's month to a quarter, so the day and any time of day are dropped. Boundaries come from the
 * quarter index, and stepping moves the first day by multiples of three months before mapping it
 * back through the same checked constructor. For example, AddQuarters(2) on 2024Q4 moves
 * 2024-10-01 to 2025-04-01, which is 2025Q2. Text forms do not depend on culture, ToString equals
 * FullName, and ordering, equality and hash follow year and then quarter.
 */
using System;
using System.Runtime.Serialization;
using Meldanor.Utility;

namespace Meldanor.Utility;

/// <summary>
/// Reprezentuje rok i kwartal w roku.
/// </summary>
[Serializable]
public readonly struct YearQuarter :
   IEquatable<YearQuarter>, IComparable<YearQuarter>, ISerializable, ITemporal
{
   /// <inheritdoc/>
   public static YearQuarter FromDate(Date date) => new(date);
   /// <inheritdoc/>
   public static YearQuarter FromYearMonth(YearMonth yearMonth) => new(yearMonth.FirstDay);
   /// <inheritdoc/>
   public static YearQuarter FromYearIsoWeek(YearIsoWeek yearIsoWeek) => new(yearIsoWeek.FirstDay);
   /// <inheritdoc/>
   public static YearQuarter FromAnyDateTime(AnyDateTime anyDateTime) => new(anyDateTime.Date);
   /// <inheritdoc/>
   public static YearQuarter FromUtcDateTime(UtcDateTime utcDateTime) => new(utcDateTime.Date);

   /// <inheritdoc />
   public static implicit operator YearQuarter(Date date) => FromDate(date);
   /// <inheritdoc />
   public static implicit operator YearQuarter(YearMonth yearMonth) => FromYearMonth(yearMonth);
   /// <inheritdoc />
   public static implicit operator YearQuarter(YearIsoWeek yearIsoWeek) => FromYearIsoWeek(yearIsoWeek);
   /// <inheritdoc />
   public static implicit operator YearQuarter(AnyDateTime anyDateTime) => FromAnyDateTime(anyDateTime);

   /// <summary>
   /// Minimalna wartoœæ.
   /// </summary>
   public static YearQuarter MinValue => new(1, 1);

   /// <summary>
   /// Maksymalna wartoœæ.
   /// </summary>
   public static YearQuarter MaxValue => new(9999, 4);

   /// <summary>
   /// Bie¿¹cy kwarta³ w UTC.
   /// </summary>
   public static YearQuarter ThisQuarterUtc => new(Date.TodayUtc);


   /// <summary>
   /// Konwertuj numer miesi¹c na numer kwarta³u (1-12 => 1-4).
   /// </summary>
   public static int MonthNumberToQuarterNumber(int month) {
      // Each range covers three months, which is the same as (month - 1) / 3 + 1, so month 11
      // gives quarter 4. Anything outside 1-12, such as 0 or 13, throws instead of producing a
      // quarter.
      if (1 <= month && month <= 3)
         return 1;
      if (4 <= month && month <= 6)
         return 2;
      if (7 <= month && month <= 9)
         return 3;
      if (10 <= month && month <= 12)
         return 4;
      throw new ArgumentOutOfRangeException(nameof(month), month, "Value must be in range 1-12 inclusive.");
   }

   /// <summary>
   /// Utwórz z dat¹. Ignoruje dzieñ.
   /// </summary>
   public YearQuarter(Date date) : this(date.Year, MonthNumberToQuarterNumber(date.Month)) { }

   /// <summary>
   /// Utwórz z danych osobno.
   /// </summary>
   public YearQuarter(int year, int quarter) {
      // Years have the same 1-9999 limits as the month type, and quarters are held to 1-4 to match
      // MinValue and MaxValue. A default(YearQuarter) skips this constructor and holds zeros.
      var checkDay = (year < 1 || 9999 < year);
      if (checkDay)
         throw new ArgumentOutOfRangeException(nameof(year), year, "Value must be in range 1-9999 inclusive.");
      if (quarter < 1 || quarter > 4)
         throw new ArgumentOutOfRangeException(nameof(quarter), quarter, "Value must be in range 1-4 inclusive.");
      Year = year;
      Quarter = quarter;
   }

   /// <summary>
   /// Rok.
   /// </summary>
   public int Year { get; }

   /// <summary>
   /// Kwarta³.
   /// </summary>
   public int Quarter { get; }

   /// <summary>
   /// The zero-based index fixes the quarter's months. For Quarter 3 the index is 2, MonthStart is
   /// 2 * 3 + 1 = 7 and MonthEndIncl is 9, so the quarter runs from July to September. LastDay
   /// counts back one day from three months past 1 July, which gives 30 September.
   /// </summary>
   private int QuarterIdx => Quarter - 1;

   private int MonthStart => QuarterIdx * 3 + 1;

   private int MonthEndIncl => MonthStart + 2;

   /// <summary>
   /// Pierwszy dzieñ kwarta³u.
   /// </summary>
   public Date FirstDay => new(Year, MonthStart, 1);

   /// <inheritdoc />
   DateTime ITemporal.AsDateTime => FirstDay.DateTime;

   /// <summary>
   /// Ostatni dzieñ kwarta³u.
   /// </summary>
   public Date LastDay => FirstDay.AddMonths(3).AddDays(-1);

   /// <summary>
   /// Poprzedni kwarta³.
   /// </summary>
   public YearQuarter Prev => new(FirstDay.AddMonths(-3));

   /// <summary>
   /// Nastêpny kwarta³.
   /// </summary>
   public YearQuarter Next => new(FirstDay.AddMonths(3));

   /// <summary>
   /// Pe³na nazwa.
   /// </summary>
   public string FullName => "{0:d}Q{1:d}".FmtInv(Year, Quarter);

   /// <summary>
   /// Krótka nazwa.
   /// </summary>
   public string ShortName => "Q{0:d}".FmtInv(Quarter);

   /// <inheritdoc />
   public override bool Equals(object? obj) => obj is YearQuarter yq && Equals(yq);

   /// <inheritdoc />
   public bool Equals(YearQuarter other) => Year == other.Year && Quarter == other.Quarter;

   /// <inheritdoc />
   public override int GetHashCode() => (Year << 5) | Quarter;

   /// <inheritdoc />
   public static bool operator ==(YearQuarter left, YearQuarter right) => left.Equals(right);

   /// <inheritdoc />
   public static bool operator !=(YearQuarter left, YearQuarter right) => !(left == right);

   /// <inheritdoc />
   public override string ToString() => FullName;

   /// <inheritdoc />
   public int CompareTo(YearQuarter other) {
      // The year decides and the quarter only breaks ties, so 2023Q4 sorts before 2024Q1.
      var y = Year.CompareTo(other.Year);
      if (y != 0)
         return y;
      return Quarter.CompareTo(other.Quarter);
   }

   /// <inheritdoc />
   public static bool operator <(YearQuarter left, YearQuarter right) => left.CompareTo(right) < 0;

   /// <inheritdoc />
   public static bool operator <=(YearQuarter left, YearQuarter right) => left.CompareTo(right) <= 0;

   /// <inheritdoc />
   public static bool operator >(YearQuarter left, YearQuarter right) => left.CompareTo(right) > 0;

   /// <inheritdoc />
   public static bool operator >=(YearQuarter left, YearQuarter right) => left.CompareTo(right) >= 0;

   /// <summary>
   /// Dodanie kwarta³ów.
   /// </summary>
   /// <param name="n">Liczba kwarta³ów (dodatnia lub ujemna)</param>
   /// <returns>Nowy obiekt okreœlaj¹cy kwarta³.</returns>
   public YearQuarter AddQuarters(int n) => new(FirstDay.AddMonths(n * 3));

   /// <inheritdoc />
   void ISerializable.GetObjectData(SerializationInfo? info, StreamingContext context) {
      if (info is null)
         throw new ArgumentNullException(nameof(info));

      // The first entry is FullName, such as 2024Q3, which is also what ToString returns.
      // FirstDate is the quarter's first day in invariant yyyy-MM-dd form, such as 2024-07-01, and
      // StartUnixMS comes from ToUnixTimeMilliseconds on that same day.
      info.AddValue(nameof(YearQuarter), FullName);
      info.AddValue("FirstDate", FirstDay.FmtInv("yyyy-MM-dd"));
      // Both writing and reading take their keys from nameof, so renaming Year or Quarter changes
      // the stream format, and data written under the old names can no longer be read.
      info.AddValue(nameof(Year), Year);
      info.AddValue(nameof(Quarter), Quarter);
      info.AddValue("StartUnixMS", FirstDay.ToUnixTimeMilliseconds());
   }

   /// <summary>
   /// The value is restored from Year and Quarter alone, ignoring the text, date and epoch entries,
   /// and both are assigned straight to the properties.
   /// </summary>
   private YearQuarter(SerializationInfo serializationInfo, StreamingContext streamingContext) {
      if (serializationInfo is null)
         throw new ArgumentNullException(nameof(serializationInfo));
      var y = serializationInfo.GetInt32(nameof(Year));
      var q = serializationInfo.GetInt32(nameof(Quarter));
      Year = y;
      Quarter = q;
   }
}
