/*
 * Models a calendar date with no time as a readonly struct wrapping one Unspecified-kind DateTime
 * at midnight, plus YearIsoWeek, an ISO-8601 year and week pair. Every way of building a Date ends
 * in the validating constructors or ConvertExcelDateSerialToDateTime, so parsed, converted and
 * computed values all keep that midnight, Unspecified-kind rule. ExcelSerial derives the
 * spreadsheet serial on demand, and ConvertExcelDateSerialToDateTime is its inverse; the two agree
 * around the missing serials 0 and 60. YearIsoWeek gets its year and week from a Date through
 * ISOWeek and maps back through FirstDay, which its navigation members reuse so weeks roll across
 * year ends.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Meldanor.Utility
{
	/// <summary>
	/// Represents a date with no time component, where
	/// the <see cref="Day1"/> is the Excel serial date origin.
	/// </summary>
	/// <remarks>
	/// 1/1/1900 == serial 1
	/// <br />1/1/1970 == serial 25569
	/// <br />1/1/2000 == serial 36526
	/// </remarks>
	[Serializable]
	public readonly struct Date : IFormattable, IConvertible, ISerializable, ITemporal, IEquatable<Date>, IComparable, IComparable<Date>, IConvertTo<DateTime>
	{
		/// <summary>
		/// January 1st 1900 (Excel serial == 1). This is the origin of the Excel
		/// serialisation scheme.
		/// </summary>
		/// <remarks><br />January 1st 1900.</remarks>
		public static Date Day1 { get; } = new Date(new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Unspecified));

		/// <summary>
		/// The boundary used around Excel serial 59, held as February 28th 1900.
		/// </summary>
		public static Date Day59 { get; } = new Date(new DateTime(1900, 2, 28));

		/// <summary>
		/// March 1st 1900 (Excel serial == 61).
		/// </summary>
		public static Date Day61 { get; } = new Date(new DateTime(1900, 3, 1));

		/// <summary>
		/// Accepts only Local-kind values and keeps their calendar components, so the result is the
		/// local calendar day with the time dropped; a Utc or Unspecified value throws
		/// ArgumentException.
		/// </summary>
		public static Date FromDateTimeLocal(DateTime local)
		{
			if (local.Kind == DateTimeKind.Local)
			{
				return new Date(local.Year, local.Month, local.Day);
			}
			else
			{
				throw new ArgumentException($"Expected the argument's {nameof(DateTimeKind)} to be {nameof(DateTimeKind.Local)} but encountered {local.Kind}.", nameof(local));
			}
		}

		/// <summary>
		/// A Local kind reaches the default branch and throws; the other two kinds keep the day
		/// shown by their clock time, and .Date drops the time so the midnight check in the
		/// Date(DateTime) constructor passes.
		/// </summary>
		public static Date FromDateTimeUtcOrUnspecified(DateTime utcOrUnspecified)
		{
			switch (utcOrUnspecified.Kind)
			{
				default:
					throw new ArgumentException($"Expected the argument's {nameof(DateTimeKind)} to be {nameof(DateTimeKind.Unspecified)} or {nameof(DateTimeKind.Utc)}, but encountered {utcOrUnspecified.Kind}.", nameof(utcOrUnspecified));
				case DateTimeKind.Unspecified:
					return new Date(utcOrUnspecified.Date);
				case DateTimeKind.Utc:
					// The Utc kind must be cleared first, because the Date(DateTime) constructor
					// rejects any kind other than Unspecified.
					var unspecified = DateTime.SpecifyKind(utcOrUnspecified, DateTimeKind.Unspecified);
					return new Date(unspecified.Date);
			}
		}

		/// <summary>
		/// Converts to UTC first, so the day can differ from the offset's own clock date:
		/// 2020-01-01T01:00+02:00 gives 2019-12-31.
		/// </summary>
		public static Date FromDateTimeOffsetUtcDate(DateTimeOffset value)
		{
			DateTime asUtc = value.UtcDateTime;
			return new Date(asUtc.Year, asUtc.Month, asUtc.Day);
		}

		/// <summary>
		/// Uses the clock time as written and ignores the offset: 2020-01-01T01:00+02:00 gives
		/// 2020-01-01.
		/// </summary>
		public static Date FromDateTimeOffsetDate(DateTimeOffset value)
		{
			DateTime dts = value.DateTime;
			return new Date(dts.Year, dts.Month, dts.Day);
		}

		/// <summary>
		/// Shifts the UTC instant by utcOffset and takes that day: 2019-12-31T20:00Z with an offset
		/// of +05:00 gives 2020-01-01.
		/// </summary>
		public static Date FromDateTimeOffsetDate(DateTimeOffset value, TimeSpan utcOffset)
		{
			var utcDateTime = value.UtcDateTime;
			var adjustedByOffset = utcDateTime.Add(utcOffset); // You'll get back UTC. It's just an offset-compensated representation.
			return new Date(adjustedByOffset.Year, adjustedByOffset.Month, adjustedByOffset.Day);
		}

		/// <summary>
		/// Parses a <see cref="Date"/> value from its string representation.
		/// </summary>
		/// <remarks>Attempts to parse only valid values of the <see cref="Date"/> type.</remarks>
		public static bool TryParse(string text, IFormatProvider formatProvider, out Date date)
		{
			// AllowWhiteSpaces lets leading, trailing and inner whitespace through; any time of
			// day in the text is accepted here and dropped below.
			var isParsed = DateTime.TryParse(text, formatProvider, DateTimeStyles.AllowWhiteSpaces, out var dateTime);
			if (isParsed)
			{
				// A Local-kind result, which DateTime parsing gives when the text carries an
				// offset or zone designator, falls through and makes the parse fail instead of
				// shifting the day.
				switch (dateTime.Kind)
				{
					case DateTimeKind.Unspecified:
					case DateTimeKind.Utc:
						// .Date drops the parsed time so the midnight rule of the constructor
						// holds.
						date = FromDateTimeUtcOrUnspecified(dateTime.Date);
						return true;
				}
			}
			// On failure the out value is default(Date), whose DateTime is 0001-01-01 at midnight.
			date = default;
			return false;
		}

		public static bool TryParseCurrent(string text, out Date date)
		{
			return TryParse(text, CultureInfo.CurrentCulture, out date);
		}

		public static bool TryParseIso8601(string text, out Date date)
		{
			// Same rules as TryParse, with the culture taken from
			// CultureInfo2.InvariantCultureWithIso8601; the explicit string operator depends on
			// this method.
			return TryParse(text, CultureInfo2.InvariantCultureWithIso8601, out date);
		}

		public static bool TryParseExact(string text, string format, out Date date)
		{
			// The text must match the format exactly, apart from whitespace, and the same
			// Local-kind rejection as TryParse applies.
			var isParsed = DateTime.TryParseExact(text, format, CultureInfo2.InvariantCultureWithIso8601, DateTimeStyles.AllowWhiteSpaces, out var dateTime);
			if (isParsed)
			{
				switch (dateTime.Kind)
				{
					case DateTimeKind.Unspecified:
					case DateTimeKind.Utc:
						date = FromDateTimeUtcOrUnspecified(dateTime.Date);
						return true;
				}
			}
			date = default;
			return false;
		}

		public static bool TryParseExact(string text, string format, IFormatProvider formatProvider, out Date date)
		{
			var isParsed = DateTime.TryParseExact(text, format, formatProvider, DateTimeStyles.AllowWhiteSpaces, out var dateTime);
			if (isParsed)
			{
				switch (dateTime.Kind)
				{
					case DateTimeKind.Unspecified:
					case DateTimeKind.Utc:
						date = FromDateTimeUtcOrUnspecified(dateTime.Date);
						return true;
				}
			}
			date = default;
			return false;
		}

		public static bool TryParseExact(string text, string format, IFormatProvider formatProvider, DateTimeStyles styles, out Date date)
		{
			// Caller-chosen styles replace AllowWhiteSpaces; a style such as AdjustToUniversal can
			// give a Utc kind, which is accepted and keeps its UTC day.
			var isParsed = DateTime.TryParseExact(text, format, formatProvider, styles, out var dateTime);
			if (isParsed)
			{
				switch (dateTime.Kind)
				{
					case DateTimeKind.Unspecified:
					case DateTimeKind.Utc:
						date = FromDateTimeUtcOrUnspecified(dateTime.Date);
						return true;
				}
			}
			date = default;
			return false;
		}

		public static Date ParseExact(string text, string format)
		{
			// Unlike TryParseExact, a Local-kind result is not filtered here: it reaches
			// FromDateTimeUtcOrUnspecified and throws ArgumentException, while a format mismatch
			// throws FormatException.
			var dateTime = DateTime.ParseExact(text, format, CultureInfo2.InvariantCultureWithIso8601, DateTimeStyles.AllowWhiteSpaces);
			return FromDateTimeUtcOrUnspecified(dateTime);
		}
		public static Date ParseExact(string text, string format, IFormatProvider formatProvider, DateTimeStyles styles)
		{
			// The same as the overload above, except that the provider and styles come from the
			// caller.
			var dateTime = DateTime.ParseExact(text, format, formatProvider, styles);
			return FromDateTimeUtcOrUnspecified(dateTime);
		}

		/// <summary>
		/// DateTime.Now carries Local kind, so the kind is reset to Unspecified to satisfy the
		/// constructor; TodayUtc does the same with the UTC day, which can differ from the local
		/// day near midnight.
		/// </summary>
		public static Date TodayLocal => new (DateTime.SpecifyKind(DateTime.Now.Date, DateTimeKind.Unspecified));
		public static Date TodayUtc => new (DateTime.SpecifyKind(DateTime.UtcNow.Date, DateTimeKind.Unspecified));
		public static Date YesterdayLocal => TodayLocal.AddDays(-1);
		public static Date YesterdayUtc => TodayUtc.AddDays(-1);
		public static Date TomorrowLocal => TodayLocal.AddDays(1);
		public static Date TomorrowUtc => TodayUtc.AddDays(1);
		/// <summary>
		/// The local day's week start follows the current culture's FirstDayOfWeek, while the UTC
		/// variant below always uses Monday.
		/// </summary>
		public static Date StartOfThisWeekLocal => TodayLocal.StartOfWeek;
		public static Date StartOfThisWeekUtcIso => TodayUtc.GetStartOfWeek(DayOfWeek.Monday);

		/// <summary>
		/// Implicitly converts <see cref="Date"/> to <see cref="DateTime"/>
		/// (which is always of <see cref="DateTimeKind.Unspecified"/> kind).
		/// </summary>
		/// <remarks>
		/// <br />1. To convert to UTC as <see cref="DateTimeKind.Utc"/> one would call <c>ToDateTime(DateTimeKind.Utc)</c>.
		/// <br />2. To get <see cref="DateTime"/> for midnight use the <see cref="DateTime"/> property.
		/// <br />3. To get a <see cref="DateTime"/> at a specified time use the <see cref="SpecifyTimeOfDay(TimeSpan, DateTimeKind)"/> method.
		/// </remarks>
		#pragma warning disable IDE0022 // Use expression body for method
		public static implicit operator DateTime(Date self)
			=> self.DateTime;
		#pragma warning restore IDE0022

		/// <summary>
		/// Keeps only year, month and day, so time and kind are dropped silently, unlike the
		/// Date(DateTime) constructor, which throws for either; YearIsoWeek.FirstDay casts through
		/// this conversion.
		/// </summary>
		public static implicit operator Date(DateTime dateTime)
			=> new Date(dateTime.Year, dateTime.Month, dateTime.Day);

		/// <summary>
		/// Uses the offset's own clock date, the same as FromDateTimeOffsetDate(DateTimeOffset).
		/// </summary>
		public static implicit operator Date(DateTimeOffset dateTimeOffset)
			=> new Date(dateTimeOffset.Year, dateTimeOffset.Month, dateTimeOffset.Day);

		public static implicit operator Date(UtcDateTime utcDateTime)
			=> new Date(utcDateTime.Year, utcDateTime.Month, utcDateTime.Day);

		/// <summary>
		/// Explicitly attempt to parse a <see cref="Date"/> value from its string (ISO-8601) representation.
		/// </summary>
		/// <exception cref="FormatException"><paramref name="text"/> is not a valid ISO-8601 representation of a <see cref="Date"/> value</exception>
		public static explicit operator Date(string text)
		{
			// Null or unparsable text, including text that parses to a Local kind, ends in
			// FormatException.
			if (TryParseIso8601(text, out var date))
			{
				return date;
			}
			throw new FormatException($"Couldn't parse \"{text}\" as a date value.");
		}

		#region Construction

		/// <summary>
		/// Returns the <see cref="DateTime"/> at exactly midnight corresponding to the serialised
		/// Excel <see cref="Date"/> value specified.
		/// </summary>
		public static DateTime ConvertExcelDateSerialToDateTime(int excelDateSerial)
		{
			// Serials above 60 sit two behind their day offset from Day1: 61 gives Day1 plus 59
			// days, which is 1900-03-01.
			if (excelDateSerial > 60)
			{
				// Account for Excel's Lotus 1-2-3 29th February 1900 leap-year bug,
				// thus this day (and only this day) does not seem to exist.
				return Day1.DateTime.AddDays(excelDateSerial - 2);

			}
			// Serial 60 has no real day to map to, so it is refused rather than moved to a
			// neighbouring day.
			if (excelDateSerial == 60)
			{
				throw new ArgumentOutOfRangeException(nameof(excelDateSerial), excelDateSerial, "Value cannot be 60 as this is the 29th February in Excel's (and Lotus 1-2-3's) leap year bug.");

			}
			// Serials 1 to 59 are one-based: 1 gives 1900-01-01, and 59 gives Day1 plus 58 days,
			// which is 1900-02-28.
			if (excelDateSerial > 0)
			{
				return Day1.DateTime.AddDays(excelDateSerial - 1);
			}
			// Negative serials count back from Day1 with no shift, so -1 gives 1899-12-31; this
			// matches ExcelSerial, which returns negative day differences unchanged.
			if (excelDateSerial < 0)
			{
				return Day1.DateTime.AddDays(excelDateSerial);
			}
			// equal to zero
			throw new ArgumentOutOfRangeException(nameof(excelDateSerial), excelDateSerial, "Value cannot be 0 or 60.");
		}

		#endregion

		/// <summary>
		/// Serials 0 and 60 throw ArgumentOutOfRangeException, and every result is Unspecified
		/// midnight because Day1 is.
		/// </summary>
		public Date(int excelDateSerial)
		{
			DateTime = ConvertExcelDateSerialToDateTime(excelDateSerial);
		}

		/// <summary>
		/// Constructs a valid <see cref="Date"/> value from the specified year, month and day values.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException">The specified arguments don't represent a valid date</exception>
		public Date(int year, int month, int day)
		{
			// Throws ArgumentOutOfRangeException if any arguments are out of range
			DateTime = new DateTime(year, month, day, 0, 0, 0, 0, DateTimeKind.Unspecified);
		}

		/// <summary>
		/// Guards the rule that every other member relies on: the stored value has Unspecified kind
		/// and is exactly midnight. Add and the AddX methods pass their results back through this
		/// constructor.
		/// </summary>
		public Date(DateTime unspecifiedKindDateTimeAtMidnight)
		{
			var value = unspecifiedKindDateTimeAtMidnight;
			if (value.Kind != DateTimeKind.Unspecified)
			{
				throw new ArgumentException("Value must have DateTimeKind.Unspecified.", nameof(unspecifiedKindDateTimeAtMidnight));
			}
			if (value.TimeOfDay != TimeSpan.Zero)
			{
				throw new ArgumentException("Value must have a zero TimeOfDay component.", nameof(unspecifiedKindDateTimeAtMidnight));
			}
			DateTime = value.Date;
		}

		#region Properties

		/// <summary>
		/// Gets the date assuming its <see cref="DateTimeKind"/> to be <see cref="DateTimeKind.Unspecified"/>
		/// at midnight (i.e. the '<see cref="DateTime"/>' at the start of the serial date).
		/// </summary>
		public DateTime DateTime { get; }

		/// <summary>
		/// Gets the date at midnight, where 1/1/1900 is Excel serial 1.
		/// The time is <see cref="DateTimeKind.Unspecified"/>.
		/// </summary>
		/// <seealso cref="Day1"/>
		public DateTime AsDateTimeUnspecified => DateTime;
		/// <summary>
		/// The ITemporal view returns the same Unspecified midnight value.
		/// </summary>
		DateTime ITemporal.AsDateTime => DateTime;

		/// <summary>
		/// Converts this date to a <see cref="UtcDateTime"/> instance, specified to be midnight of this date in UTC.
		/// </summary>
		/// <seealso cref="IsoYearMonthDay.ToDateTime(DateTimeKind, int)"/>
		/// <seealso cref="IsoYearMonthDay.ToDateTime(DateTimeKind)"/>
		public UtcDateTime UtcDateTime => new (ToDateTime(DateTimeKind.Utc));

		/// <summary>
		/// Both Unix values treat this date as midnight UTC, because they go through UtcDateTime
		/// whatever the local time zone.
		/// </summary>
		public long ToUnixTimeSeconds() => UtcDateTime.ToUnixTimeSeconds();
		public long ToUnixTimeMilliseconds() => UtcDateTime.ToUnixTimeMilliseconds();

		/// <summary>
		/// Gets the year component of this day.
		/// </summary>
		public int Year => DateTime.Year;

		/// <summary>
		/// Gets the month component of this day.
		/// </summary>
		public int Month => DateTime.Month;

		/// <summary>
		/// Gets the day component of this day.
		/// </summary>
		public int Day => DateTime.Day;

		/// <summary>
		/// Gets the serialised representation of this date value
		/// as used in Microsoft Excel (and similar applications), where
		/// 1/1/1900 is serial number 1.
		/// </summary>
		/// <remarks>
		/// 1/1/1900 == serial 1
		/// <br />1/1/1970 == serial 25569
		/// <br />1/1/2000 == serial 36526
		/// </remarks>
		public int ExcelSerial
		{
			// Derives the serial from the distance in days to Day1 and also counts the phantom
			// 1900-02-29 for dates on or after March 1st 1900.
			get
			{
				var date = DateTime;
				// This local holds March 1st 1900, the first date whose serial includes the
				// skipped day.
				var day1 = new DateTime(1900, 3, 1);

				var epochDifference = date - Day1.DateTime;

				// Both values are midnight, so TotalDays is whole and Floor only converts it;
				// 2000-01-01 is 36524 days after Day1 and becomes 36526 below.
				var differenceDays = (int) Math.Floor(epochDifference.TotalDays);

				/* Note that 1/1/1900 is Excel serial 1, so datetime - FIRST_DATE is effectively zero-based,
				 * and serial 0 does not exist, so non-negative differences are shifted by one: */

				if (date >= day1)
				{
					// From March 1st 1900 on, Excel also counts its non-existent Feb 29th 1900
					return differenceDays + 2;
				}
				else
				{
					// Dates before 1900 keep their negative difference as the serial: 1899-12-31
					// gives -1, so no date maps to 0.
					if (differenceDays < 0)
					{
						return differenceDays;
					}
					// 1900-02-28 is 58 days after Day1 and gives 59.
					return (differenceDays + 1);
				}
			}
		}

		/// <summary>
		/// Only the kind label changes and the ticks stay the same, so Utc gives midnight UTC of
		/// this date and Local gives local midnight.
		/// </summary>
		public DateTime ToDateTime(DateTimeKind kind)
		{
			return DateTime.SpecifyKind(DateTime, kind);
		}

		/// <summary>
		/// The uint arguments are cast to int before the TimeSpan is built, so large minute or
		/// second values fold into hours: h = 1, m = 90 gives 02:30. The 0 to 24 hour check happens
		/// in the TimeSpan overload.
		/// </summary>
		[CLSCompliant(false)]
		public DateTime ToDateTime(DateTimeKind kind, uint h, uint m, uint s = 0, uint ms = 0)
		{
			var timeOfDayAsTimeSpan = new TimeSpan(0, (int) h, (int) m, (int) s, (int) ms);
			return ToDateTime(timeOfDayAsTimeSpan, kind);
		}

		public DateTime ToDateTime(TimeSpan timeOfDay, DateTimeKind kind)
		{
			// The range is [0, 24h), so exactly 24:00 is refused rather than rolling into the next
			// day.
			if (timeOfDay < TimeSpan.Zero || timeOfDay >= TimeSpan.FromHours(24))
			{
				throw new ArgumentOutOfRangeException(nameof(timeOfDay), timeOfDay, "Value must be >= 0 and less than 24 hours.");
			}
			var asDateTime = DateTime;
			asDateTime = asDateTime.Add(timeOfDay);
			// The kind is set after adding the time, so a Utc or Local label describes the
			// combined date and time.
			return DateTime.SpecifyKind(asDateTime, kind);
		}

		/// <summary>
		/// Convert this instance to a <see cref="DateTimeOffset"/>, according to the specified <paramref name="offsetMinutes"/>,
		/// <paramref name="h"/>, <paramref name="m"/>, <paramref name="s"/> and <paramref name="ms"/> values.
		/// </summary>
		[CLSCompliant(false)]
		public DateTimeOffset ToDateTimeOffset(int offsetMinutes, uint h, uint m, uint s = 0, uint ms = 0)
		{
			// offsetMinutes may be negative; DateTimeOffset still rejects offsets beyond 14 hours
			// either way.
			var offset = TimeSpan.FromMinutes(offsetMinutes);
			var timeOfDayAsTimeSpan = new TimeSpan(0, (int) h, (int) m, (int) s, (int) ms);
			return ToDateTimeOffset(timeOfDayAsTimeSpan, offset);
		}

		public DateTimeOffset ToDateTimeOffset(TimeSpan timeOfDay, TimeSpan offset)
		{
			if (timeOfDay < TimeSpan.Zero || timeOfDay >= TimeSpan.FromHours(24))
			{
				throw new ArgumentOutOfRangeException(nameof(timeOfDay), timeOfDay, "Value must be >= 0 and less than 24 hours.");
			}
			// An Unspecified DateTime lets the DateTimeOffset constructor accept any offset; a Utc
			// or Local kind would have to match the offset, or the constructor throws.
			var asDateTime = ToDateTime(timeOfDay, DateTimeKind.Unspecified);
			return new DateTimeOffset(asDateTime, offset);
		}

		/// <summary>
		/// Formats the value of the current instance using the "d" format and the formatting conventions of the current culture (adheres to <see cref="CultureInfo.CurrentCulture"/>).
		/// </summary>
		public override string ToString()
			=> DateTime.ValidatedFmt("d", CultureInfo.CurrentCulture);

		/// <summary>
		/// Formats the value of the current instance using the specified <paramref name="format"/> and the formatting conventions of the current culture (adheres to <see cref="CultureInfo.CurrentCulture"/>).
		/// </summary>
		public string ToString(string format)
			=> DateTime.ValidatedFmt(format, CultureInfo.CurrentCulture);

		/// <summary>
		/// Formats the value of the current instance using the specified <paramref name="format"/> and the formatting conventions of the specified <paramref name="formatProvider"/>.
		/// </summary>
		public string ToString(string format, IFormatProvider formatProvider)
			=> DateTime.ValidatedFmt(format, formatProvider);

		/// <summary>
		/// Formats the value of the current instance using the "d" format and the formatting conventions of the specified <paramref name="provider"/>.
		/// </summary>
		public string ToString(IFormatProvider provider)
			=> DateTime.ValidatedFmt("d", provider);

		DateTime IConvertTo<DateTime>.Convert() => DateTime;

		#endregion

		#region Operations / utility methods

		/// <summary>
		/// Adds to the serial date a number of years, months and days (which may be negative, or null to skip an increment).
		/// </summary>
		public Date Add(int? years = null, int? months = null, int? days = null)
		{
			// Years, then months, then days are applied to the running value, so month-end
			// clamping happens before days are added: 2020-01-31 with months 1 and days 1 becomes
			// 2020-02-29, then 2020-03-01.
			var d = DateTime;
			if (years.HasValue)
			{
				d = d.AddYears(years.Value);
			}
			if (months.HasValue)
			{
				d = d.AddMonths(months.Value);
			}
			if (days.HasValue)
			{
				d = d.AddDays(days.Value);
			}
			// The result goes back through the validating constructor, which passes because the
			// AddX calls keep midnight and the Unspecified kind.
			return new Date(d);
		}

		/// <param name="days">Days before (&lt; 0) or after (&gt;= 0) this day.</param>
		public Date AddDays(int days)
			=> new Date(DateTime.AddDays(days));

		/// <summary>
		/// Seven days per week; the step crosses month and year ends the same way AddDays does.
		/// </summary>
		public Date AddWeeks(int weeks)
			=> AddDays(weeks * 7);

		public Date AddMonths(int months)
			=> new Date(DateTime.AddMonths(months));

		public Date AddYears(int years)
			=> new Date(DateTime.AddYears(years));

		/// <summary>
		/// Equivalent to AddDays(-days).
		/// </summary>
		public Date SubtractDays(int days)
			=> new Date(DateTime.AddDays(-days));

		/// <summary>
		/// Returns this minus date in days, positive when this date is later. It uses Excel serial
		/// arithmetic when both dates lie on the same side of Day59 and real calendar days when
		/// they straddle it: 2000-01-02 against 2000-01-01 gives 36527 - 36526 = 1, and 1900-03-02
		/// against 1900-02-28 gives 2 real days.
		/// </summary>
		public int GetDaysDifference(Date date)
		{
			if (this == date) return 0; // Early-return

			// Day59 holds 1900-02-28, so that date counts as on the earlier side.
			if (this <= Day59)
			{
				if (date <= Day59)
				{
					return ExcelSerial - date.ExcelSerial;
				}
				else
				{
					return (int) Math.Floor((DateTime - date.DateTime).TotalDays);
				}
			}
			else
			{
				if (date <= Day59)
				{
					return (int) Math.Floor((DateTime - date.DateTime).TotalDays);
				}
				else
				{
					return ExcelSerial - date.ExcelSerial;
				}
			}
		}

		/// <summary>
		/// Unlike ToDateTime(TimeSpan, DateTimeKind), there is no range check here, so a negative
		/// or 24h-plus timeOfDay lands on another day.
		/// </summary>
		public DateTime SpecifyTimeOfDay(TimeSpan timeOfDay, DateTimeKind kind)
		{
			return DateTime.SpecifyKind(DateTime.Add(timeOfDay), kind);
		}

		/// <summary>
		/// The added time is taken as UTC and the kind is set to Utc before wrapping.
		/// </summary>
		public UtcDateTime SpecifyTimeOfDay(TimeSpan utcTimeOfDay)
		{
			DateTime converted = DateTime.Add(utcTimeOfDay);
			return new UtcDateTime(DateTime.SpecifyKind(converted, DateTimeKind.Utc));
		}

		/// <summary>
		/// The kind is forced to Unspecified before wrapping in AnyDateTime.
		/// </summary>
		public AnyDateTime SpecifyTimeOfDayAny(TimeSpan timeOfDay)
		{
			DateTime converted = DateTime.Add(timeOfDay);
			return new AnyDateTime(DateTime.SpecifyKind(converted, DateTimeKind.Unspecified));
		}

		/// <summary>
		/// Gets the first Date in the year.
		/// </summary>
		public Date StartOfYear => new Date(Year, 1, 1);

		/// <summary>
		/// Gets the first Date in the month.
		/// </summary>
		public Date StartOfMonth => new Date(Year, Month, 1);

		/// <summary>
		/// Gets the first Date in the week.
		/// </summary>
		public Date StartOfWeek => GetStartOfWeek();

		/// <summary>
		/// Gets the first Date in the week of this day, as determined by the <see cref="CultureInfo.CurrentCulture"/>.DateTimeFormat.FirstDayOfWeek.
		/// </summary>
		public Date GetStartOfWeek()
			=> GetStartOfWeek(CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek);

		/// <summary>
		/// Gets the first Date in the week of this day, as specified by <paramref name="firstDayOfWeek"/>.
		/// </summary>
		/// <remarks>Say <paramref name="firstDayOfWeek"/> is <see cref="DayOfWeek.Monday"/>.
		/// If this day is also Monday, then the result is a copy of this day.</remarks>
		public Date GetStartOfWeek(DayOfWeek firstDayOfWeek)
		{
			// DayOfWeek runs from Sunday 0 to Saturday 6, and diff is how many days back the week
			// start lies. Sunday with Monday first gives -1, which wraps to 6, so the result is
			// the Monday six days earlier; Wednesday gives 2.
			var diff = ((int) this.DayOfWeek) - ((int) firstDayOfWeek);
			if (diff < 0)
			{
				diff += 7;
			}

			return AddDays(-1 * diff);
		}

		/// <summary>
		/// Gets the UTC ISO-8601 year week (Monday first) corresponding to the week this day is in.
		/// </summary>
		public YearIsoWeek IsoWeek => new YearIsoWeek(this);

		/// <summary>
		/// Gets the <see cref="YearMonth"/> corresponding to the month the day is in.
		/// </summary>
		public YearMonth YearMonth => new YearMonth(this);

		/// <summary>
		/// Gets the <see cref="YearQuarter"/> corresponding to the quarter the day is in.
		/// </summary>
		public YearQuarter Quarter => new YearQuarter(this);

		public DayOfWeek DayOfWeek => DateTime.DayOfWeek;

		/// <summary>
		/// Gets the day before this day.
		/// </summary>
		public Date Prev => AddDays(-1);

		/// <summary>
		/// Gets the day after this day.
		/// </summary>
		public Date Next => AddDays(1);

		#endregion

		#region Value Semantics

		/// <summary>
		/// This value sorts after null and after any object that is not a Date; a foreign type does
		/// not throw.
		/// </summary>
		int IComparable.CompareTo(object obj)
		{
			if (obj == null)
			{
				return 1;
			}
			if (obj is Date v)
			{
				return DateTime.CompareTo(v.DateTime);
			}
			return 1;
		}

		public int CompareTo(Date other)
		{
			return DateTime.CompareTo(other.DateTime);
		}

		/// <summary>
		/// DateTime.Equals compares ticks only, and every Date is an Unspecified midnight, so equal
		/// calendar days are equal; GetHashCode uses the same DateTime to stay consistent.
		/// </summary>
		public bool Equals(Date other)
		{
			return DateTime.Equals(other.DateTime);
		}

		public override bool Equals(object obj)
		{
			return obj is Date other && Equals(other);
		}

		public override int GetHashCode()
		{
			return DateTime.GetHashCode();
		}

		/// <summary>
		/// The difference is in Excel serials, so a span across March 1st 1900 includes the phantom
		/// day: 1900-03-01 minus 1900-02-28 gives 61 - 59 = 2.
		/// </summary>
		public static int operator -(Date left, Date right)
		{
			return left.ExcelSerial - right.ExcelSerial;
		}

		/// <summary>
		/// Steps by serial and rebuilds through the serial constructor, so a result serial of 0 or
		/// 60 throws ArgumentOutOfRangeException: 1900-02-28 (serial 59) + 1 throws, while
		/// AddDays(1) gives 1900-03-01.
		/// </summary>
		public static Date operator +(Date left, int days)
		{
			return new Date(left.ExcelSerial + days);
		}

		/// <summary>
		/// The same rule applies here: 1900-03-01 (serial 61) - 1 gives serial 60, and 1900-01-01
		/// (serial 1) - 1 gives 0, so both throw.
		/// </summary>
		public static Date operator -(Date left, int days)
		{
			return new Date(left.ExcelSerial - days);
		}

		public static bool operator ==(Date left, Date right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(Date left, Date right)
		{
			return !left.Equals(right);
		}

		public static bool operator >(Date left, Date right)
		{
			return left.CompareTo(right) > 0;
		}

		public static bool operator <(Date left, Date right)
		{
			return left.CompareTo(right) < 0;
		}

		public static bool operator >=(Date left, Date right)
		{
			return left.CompareTo(right) >= 0;
		}

		public static bool operator <=(Date left, Date right)
		{
			return left.CompareTo(right) <= 0;
		}

		#endregion

		#region Conversion based interface methods
		/// <summary>
		/// Chooses the result by target type: string as yyyy-MM-dd through FmtInv, DateTime and
		/// UtcDateTime as midnight, DateTimeOffset as midnight at zero offset, and short, int or
		/// long as the Excel serial. Any other type goes to DateTime's own ToType.
		/// </summary>
		object IConvertible.ToType(Type conversionType, IFormatProvider provider)
		{
			if (conversionType == typeof(string))
			{
				return DateTime.FmtInv("yyyy-MM-dd");
			}
			if (conversionType == typeof(DateTime))
			{
				return DateTime;
			}
			if (conversionType == typeof(UtcDateTime))
			{
				return UtcDateTime;
			}
			if (conversionType == typeof(DateTimeOffset))
			{
				return ToDateTimeOffset(TimeSpan.Zero, TimeSpan.Zero);
			}
			if (conversionType == typeof(short))
			{
				return (short) ExcelSerial;
			}
			if (conversionType == typeof(int))
			{
				return ExcelSerial;
			}
			if (conversionType == typeof(long))
			{
				return (long) ExcelSerial;
			}
			return ((IConvertible) DateTime).ToType(conversionType, provider);
		}

		DateTime IConvertible.ToDateTime(IFormatProvider provider)
		{
			return DateTime;
		}

		TypeCode IConvertible.GetTypeCode()
		{
			return TypeCode.Object;
		}

		/// <summary>
		/// These members delegate to DateTime's IConvertible implementation; only ToType maps
		/// integer targets to the Excel serial.
		/// </summary>
		bool IConvertible.ToBoolean(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToBoolean(provider);
		}
		byte IConvertible.ToByte(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToByte(provider);
		}
		char IConvertible.ToChar(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToChar(provider);
		}
		decimal IConvertible.ToDecimal(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToDecimal(provider);
		}
		double IConvertible.ToDouble(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToDouble(provider);
		}
		short IConvertible.ToInt16(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToInt16(provider);
		}
		int IConvertible.ToInt32(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToInt32(provider);
		}
		long IConvertible.ToInt64(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToInt64(provider);
		}
		sbyte IConvertible.ToSByte(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToSByte(provider);
		}
		float IConvertible.ToSingle(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToSingle(provider);
		}
		ushort IConvertible.ToUInt16(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToUInt16(provider);
		}
		uint IConvertible.ToUInt32(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToUInt32(provider);
		}
		ulong IConvertible.ToUInt64(IFormatProvider provider)
		{
			return ((IConvertible) DateTime).ToUInt64(provider);
		}
		#endregion

		#region ISerializable implementation
		/// <summary>
		/// Writes three views of the value, but the private constructor reads back only
		/// ExcelSerial, so Formatted and UnixTimeMS are for readers of the stream and do not affect
		/// the round trip.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			info.AddValue("Formatted", DateTime.FmtInv("yyyy-MM-dd"));
			info.AddValue("ExcelSerial", ExcelSerial);
			// The Unix value is midnight UTC of this date.
			info.AddValue("UnixTimeMS", ToUnixTimeMilliseconds());
		}

		/// <summary>
		/// Rebuilds the value from ExcelSerial through the same mapping as the serial constructor,
		/// so a stored serial of 0 or 60 throws here.
		/// </summary>
		private Date(SerializationInfo serializationInfo, StreamingContext streamingContext)
		{
			if (serializationInfo == null)
			{
				throw new ArgumentNullException(nameof(serializationInfo));
			}

			var serial = serializationInfo.GetInt32("ExcelSerial");
			DateTime = ConvertExcelDateSerialToDateTime(serial);
		}
		#endregion

	}

	/// <summary>
	/// Represents an ISO-8601 year + week value, where a week
	/// is always in the range <c>1-53</c> inclusive (<see cref="Week"/>),
	/// which is a week like:
	/// <code><![CDATA[Monday Tuesday Wednesday Thursday Friday Saturday Sunday]]></code>
	/// </summary>
	[Serializable]
	public readonly partial struct YearIsoWeek : IEquatable<YearIsoWeek>, IComparable<YearIsoWeek>, ISerializable, ITemporal
	{
		/// <summary>
		/// Both bounds go through the validating constructor: week 1 of year 1 and week 52 of 9999.
		/// </summary>
		public static YearIsoWeek MinValue => new YearIsoWeek(year: 1, week: 1);
		public static YearIsoWeek MaxValue => new YearIsoWeek(year: 9999, week: 52);

		/// <summary>
		/// Gets the <see cref="Meldanor.Utility.YearIsoWeek"/> corresponding to
		/// today (<see cref="Date.TodayUtc"/>), where the value is used for UTC dates.
		/// </summary>
		public static YearIsoWeek ThisWeekUtc => new YearIsoWeek(Date.TodayUtc);

		/// <summary>
		/// ISOWeek takes a DateTime, reached through Date's implicit conversion. The year is the
		/// ISO year, which can differ from the calendar year: 2021-01-01, a Friday, gives year
		/// 2020, week 53.
		/// </summary>
		public YearIsoWeek(Date isoWeekOfDate)
		{
			Year = ISOWeek.GetYear(isoWeekOfDate);
			Week = ISOWeek.GetWeekOfYear(isoWeekOfDate);
		}

		/// <summary>
		/// Creates a new <see cref="YearIsoWeek"/> from the specified year and ISO-8601 week number values.
		/// </summary>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="year"/> or <paramref name="week"/> are outside the valid ranges.</exception>
		public YearIsoWeek(int year, int week)
		{
			// The year is limited to 1 through 9999, and the week to 1 through the 52 or 53 that
			// GetWeeksInYear reports: 2020 has 53 weeks, so 2020W53 is valid, while 2021W53
			// throws.
			if (1 > year || year > 9999)
			{
				throw new ArgumentOutOfRangeException(nameof(year), year, "Value must be in range 1-9999 inclusive.");
			}
			int numberOfWeeksInSpecifiedYear = ISOWeek.GetWeeksInYear(year);
			if (1 <= week && week <= numberOfWeeksInSpecifiedYear)
			{
				this.Year = year;
				this.Week = week;
			}
			else
			{
				var msg = "Value must be in range 1-{0:d} inclusive for year {1:d}.".FmtInv(numberOfWeeksInSpecifiedYear, year);
				throw new ArgumentOutOfRangeException(nameof(week), week, msg);
			}
		}

		/// <summary>
		/// Sets the fields without the range checks of the public constructor, so callers must pass
		/// a valid pair.
		/// </summary>
		private YearIsoWeek(PrivateCtor instructionSoUsesThisCtorNoPublicParameterlessCtorIsNeededForMef, int year, int week)
		{
			Year = year;
			Week = week;
		}

		public int Year { get; }

		public int Week { get; }

		/// <summary>
		/// Gets the first day of this (<see cref="YearIsoWeek"/>) week in UTC.
		/// The time component will be midnight (zero TOD).
		/// </summary>
		public Date FirstDay => (Date) ISOWeek.ToDateTime(Year, Week, DayOfWeek.Monday);

		/// <summary>
		/// Gets the last day of this (<see cref="YearIsoWeek"/>) week in UTC.
		/// The time component will be midnight (zero TOD).
		/// </summary>
		public Date LastDay => FirstDay.AddDays(6);

		/// <summary>
		/// Gets the previous <see cref="YearIsoWeek"/>.
		/// </summary>
		public YearIsoWeek Prev => new YearIsoWeek(this.FirstDay.AddWeeks(-1));

		/// <summary>
		/// Gets the next <see cref="YearIsoWeek"/>.
		/// </summary>
		public YearIsoWeek Next => new YearIsoWeek(this.FirstDay.AddWeeks(1));

		/// <summary>
		/// The ITemporal view is midnight of this week's Monday.
		/// </summary>
		DateTime ITemporal.AsDateTime => this.FirstDay.DateTime;

		public override bool Equals(object obj)
			=> obj is YearIsoWeek other && Equals(other);

		public bool Equals(YearIsoWeek other)
			=> this.Year == other.Year && this.Week == other.Week;

		/// <summary>
		/// The year shifted left five bits is combined with the week; equal values always give
		/// equal hashes, which is all Equals needs.
		/// </summary>
		public override int GetHashCode() => (this.Year << 5) | this.Week;

		public static bool operator ==(YearIsoWeek left, YearIsoWeek right) => left.Equals(right);
		public static bool operator !=(YearIsoWeek left, YearIsoWeek right) => !left.Equals(right);

		/// <summary>
		/// Formats the year and week as a canonical string representation, such as <c>2009W2</c>, <c>2010W18</c> and so forth.
		/// </summary>
		public override string ToString()
			=> "{0:D}W{1:d}".FmtInv(this.Year, this.Week);

		/// <summary>
		/// Orders by year, then week, which is chronological because week numbers restart with each
		/// ISO year.
		/// </summary>
		public int CompareTo(YearIsoWeek other)
		{
			int yearOrder = this.Year.CompareTo(other.Year);
			if (yearOrder != 0)
			{
				return yearOrder;
			}
			return this.Week.CompareTo(other.Week);
		}

		public static bool operator <(YearIsoWeek left, YearIsoWeek right)
		{
			return left.CompareTo(right) < 0;
		}

		public static bool operator <=(YearIsoWeek left, YearIsoWeek right)
		{
			return left.CompareTo(right) <= 0;
		}

		public static bool operator >(YearIsoWeek left, YearIsoWeek right)
		{
			return left.CompareTo(right) > 0;
		}

		public static bool operator >=(YearIsoWeek left, YearIsoWeek right)
		{
			return left.CompareTo(right) >= 0;
		}

		/// <summary>
		/// Moves from FirstDay and recomputes the year and week from the resulting Monday, so year
		/// ends roll over: 2020W53 plus 1 lands on 2021-01-04, which is 2021W1.
		/// </summary>
		public YearIsoWeek AddWeeks(int n)
		{
			return new YearIsoWeek(this.FirstDay.AddWeeks(n));
		}

		#region ISerializable implementation
		/// <summary>
		/// Writes five values, but only Year and IsoWeek are read back by the private constructor.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (info == null)
			{
				throw new ArgumentNullException(nameof(info));
			}

			// Uses the ToString form, such as 2010W18, with the week not zero-padded.
			info.AddValue("YearWeek", ToString());
			info.AddValue("FirstDate", FirstDay.FmtInv("yyyy-MM-dd"));
			info.AddValue("Year", Year);
			info.AddValue("IsoWeek", Week);
			info.AddValue("StartUnixMS", FirstDay.ToUnixTimeMilliseconds());
		}

		private YearIsoWeek(SerializationInfo serializationInfo, StreamingContext streamingContext)
		{
			if (serializationInfo == null)
			{
				throw new ArgumentNullException(nameof(serializationInfo));
			}

			// Both values are assigned directly, without the public constructor's range checks.
			var year = serializationInfo.GetInt32("Year");
			var week = serializationInfo.GetInt32("IsoWeek");

			this.Year = year;
			this.Week = week;
		}
		#endregion
	}
}
