/*
 * Checks the date, calendar-period, UTC and mixed date-time value types, along with their parsing,
 * culture-aware formatting, ISO week and quarter arithmetic, English time-span wording, guarded
 * format strings and serialization output. Small helpers at the top pin the current culture,
 * capture what a type writes into a SerializationInfo, and round-trip values through
 * DataContractSerializer. Some tests flip process-wide static switches and put them back in
 * finally blocks. The collection definition stops this class from running alongside other
 * collections, so no other test sees those switches mid-flip.
 */
#pragma warning disable SYSLIB0050, SYSLIB0051
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using Meldanor.Utility.Internal;

namespace Meldanor.Utility.Tests
{
    /// <summary>
    /// Tests that name this collection are never run in parallel with other collections, because
    /// they change statics shared by the whole process.
    /// </summary>
    [CollectionDefinition("A process-wide statics", DisableParallelization = true)]
    public class AStaticsCollection
    {
    }

    // Formats and serializes, and flips DateTimeFormattingValidator.ValidationEnabled and UtcDateTimeSerialization.UseV1Serialization.
    [Collection("A process-wide statics")]
    public class ATests
    {
        /// <summary>
        /// Pins the current culture to en-US, so asserts that depend on culture, such as
        /// "2/29/2024" or "1,000 days", give the same result on every machine.
        /// </summary>
        private static void EnUS() => CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Calls GetObjectData directly with a default StreamingContext, so the test can read the
        /// exact keys and values a type writes without going through any formatter.
        /// </summary>
        private static SerializationInfo Write<T>(T value) where T : ISerializable
        {
            var info = new SerializationInfo(typeof(T), new FormatterConverter());
            value.GetObjectData(info, default);
            return info;
        }

        /// <summary>
        /// Writes the value to memory and reads it back with the same serializer. Equality with the
        /// input shows the data contract carries every field that equality depends on.
        /// </summary>
        private static T DcsRoundTrip<T>(T value)
        {
            var dcs = new DataContractSerializer(typeof(T));
            using var ms = new MemoryStream();
            dcs.WriteObject(ms, value);
            // Rewinds to the start. Without this, ReadObject would begin at the end of what was
            // just written and find nothing.
            ms.Position = 0;
            return (T)dcs.ReadObject(ms)!;
        }

        [Fact]
        public void A1_Date()
        {
            // 45306 is the spreadsheet serial day number this type gives for 2024-01-15, and the
            // second assert checks the constructor that takes a serial maps back to the same date.
            Assert.Equal(45306, new Date(2024, 1, 15).ExcelSerial);
            Assert.Equal(new Date(2024, 1, 15), new Date(45306));
            // 2024-01-17 is a Wednesday, and the start of its Monday-based week is Monday the
            // 15th.
            Assert.Equal(new Date(2024, 1, 15), new Date(2024, 1, 17).GetStartOfWeek(DayOfWeek.Monday));
            // Whether months or days go first, the result is 1 March: Jan 31 plus a month clamps
            // to Feb 29 in the leap year 2020, and Feb 1 plus a month is Mar 1.
            Assert.Equal(new Date(2020, 3, 1), new Date(2020, 1, 31).Add(months: 1, days: 1));
            // Only one day lies between 28 Feb and 1 Mar 1900, so the spreadsheet's fictitious 29
            // Feb 1900 is not counted as a day.
            Assert.Equal(1, new Date(1900, 3, 1).GetDaysDifference(new Date(1900, 2, 28)));
        }

        [Fact]
        public void A1_Date_Invalid()
        {
            // Serial 60 is the spreadsheet's nonexistent 29 Feb 1900 and serial 0 is below the
            // range, so both must be rejected. Stepping one day past 28 Feb 1900 would land on
            // that same serial.
            Assert.Throws<ArgumentOutOfRangeException>(() => new Date(60));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Date(0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Date(1900, 2, 28) + 1);
            // A DateTime is accepted only at midnight and without Local kind, so the current local
            // time and a 10:00 value both fail.
            Assert.Throws<ArgumentException>(() => new Date(DateTime.Now));
            Assert.Throws<ArgumentException>(() => new Date(new DateTime(2024, 1, 15, 10, 0, 0)));
        }

        [Fact]
        public void A2_DateParseFormat()
        {
            EnUS();
            // The explicit conversion from a string parses ISO date text. ToString then follows
            // the current culture's short date pattern, while FmtInv("d") gives the ISO form
            // whatever the culture.
            var d = (Date)"2024-02-29";
            Assert.Equal(new Date(2024, 2, 29), d);
            Assert.Equal("2/29/2024", d.ToString());
            Assert.Equal("2024-01-15", new Date(2024, 1, 15).FmtInv("d"));
            // Converting to int through IConvertible gives the spreadsheet serial, the same 45306
            // as above.
            Assert.Equal(45306, ((IConvertible)new Date(2024, 1, 15)).ToType(typeof(int), null));
        }

        [Fact]
        public void A2_DateParse_WithZone()
        {
            // A date must be plain date text, so input with a time and a zone is refused both by
            // the cast, which throws, and by the Try method, which returns false.
            Assert.Throws<FormatException>(() => (Date)"2024-02-29T10:00Z");
            Assert.False(Date.TryParseIso8601("2024-02-29T10:00Z", out _));
        }

        [Fact]
        public void A3_YearIsoWeek()
        {
            // 1 Jan 2021 is a Friday, so by ISO 8601 it falls in the last week of 2020, week 53.
            // Adding one week to that week rolls over to week 1 of 2021.
            Assert.Equal("2020W53", new Date(2021, 1, 1).IsoWeek.ToString());
            Assert.Equal("2021W1", new YearIsoWeek(2020, 53).AddWeeks(1).ToString());
        }

        [Fact]
        public void A3_YearIsoWeek_OutOfRange()
        {
            // 2021 has only 52 ISO weeks, so week 53 is out of range, and the message names the
            // allowed range for that year. Year 0 is below the supported years.
            var ex = Assert.Throws<ArgumentOutOfRangeException>(() => new YearIsoWeek(2021, 53));
            Assert.Contains("1-52 inclusive for year 2021", ex.Message);
            Assert.Throws<ArgumentOutOfRangeException>(() => new YearIsoWeek(0, 1));
        }

        [Fact]
        public void A4_YearMonthQuarter()
        {
            EnUS();
            var ym = new YearMonth(2024, 2);
            // February 2024 is a leap month of 29 days, and its last day and quarter follow from
            // that.
            Assert.Equal(29, ym.Length);
            Assert.Equal(new Date(2024, 2, 29), ym.LastDay);
            Assert.Equal("2024Q1", ym.Quarter.ToString());
            Assert.Equal("February 2024", ym.ToString());
            // The format string and the culture passed in override the current culture, which
            // gives German month names.
            Assert.Equal("Februar 2024", ym.ToString("MMMM yyyy", CultureInfo.GetCultureInfo("de-DE")));
            // The last day of the final supported month must come out without an overflow past
            // 9999-12-31.
            Assert.Equal(new Date(9999, 12, 31), new YearMonth(9999, 12).LastDay);
            Assert.Equal(64771, new YearMonth(2024, 3).GetHashCode());
            // Q4 2024 plus two quarters crosses the year boundary into Q2 2025.
            Assert.Equal("2025Q2", new YearQuarter(2024, 4).AddQuarters(2).ToString());
            Assert.Equal(new Date(2024, 9, 30), new YearQuarter(2024, 3).LastDay);
        }

        [Fact]
        public void A4_YearMonthQuarter_OutOfRange()
        {
            // Month 13, quarter 5 and year 0 all fall outside the ranges these types accept.
            Assert.Throws<ArgumentOutOfRangeException>(() => new YearMonth(2024, 13));
            Assert.Throws<ArgumentOutOfRangeException>(() => new YearQuarter(2024, 5));
            Assert.Throws<ArgumentOutOfRangeException>(() => new YearMonth(0, 1));
        }

        [Fact]
        public void A5_AnyDateTime()
        {
            // Subtracting two values of the mixed date-time type gives a plain TimeSpan.
            Assert.Equal(TimeSpan.FromHours(2), new AnyDateTime(2024, 1, 15, 12) - new AnyDateTime(2024, 1, 15, 10));
            // Text with a numeric offset parses to the third case of the union (DateTimeOffset),
            // and text ending in Z parses to the second case (UtcDateTime).
            var withOffset = AnyDateTime.ParseInv("2024-01-15 10:30+02:00");
            Assert.True(withOffset.IsT2);
            Assert.Equal(new DateTimeOffset(2024, 1, 15, 10, 30, 0, TimeSpan.FromHours(2)), withOffset.AsT2);
            Assert.Equal(new UtcDateTime(2024, 1, 15, 10, 30), AnyDateTime.ParseInv("2024-01-15 10:30Z").AsT1);
        }

        // Offset-less text gave UtcDateTime on a host at UTC+0.
        [Fact]
        public void A5_AnyDateTime_NoOffset_SameOnEveryHostZone()
        {
            // Both the invariant parser and the round-trip parser must leave offset-less text in
            // the first case, whatever time zone the host uses.
            Assert.Equal(new AnyDateTime(2024, 1, 15, 10, 30), AnyDateTime.ParseInv("2024-01-15 10:30").AsT0);
            Assert.Equal(new AnyDateTime(2024, 1, 15, 10, 30), AnyDateTime.TryParseRoundtrip("2024-01-15T10:30:00.0000000")!.Value.AsT0);
        }

        [Fact]
        public void A5_AnyDateTime_Invalid()
        {
            // A Utc-kind DateTime is refused by this constructor. Junk text makes the Try parser
            // return null instead of throwing.
            Assert.Throws<ArgumentException>(() => new AnyDateTime(DateTime.UtcNow));
            Assert.Null(AnyDateTime.TryParseInv("junk"));
        }

        // 24 hours gave the same day's midnight.
        [Fact]
        public void A5_AnyDateTime_24Hours()
        {
            // A time of day must be below 24 hours, so exactly 24 hours throws instead of rolling
            // over.
            Assert.Throws<ArgumentOutOfRangeException>(() => new AnyDateTime(2024, 1, 15, TimeSpan.FromHours(24)));
        }

        [Fact]
        public void A6_UtcDateTime()
        {
            // Offset text is converted to UTC (10:30+02:00 becomes 08:30Z), while offset-less text
            // is taken as already UTC.
            Assert.Equal("2024-01-15T08:30:00.0000000Z", UtcDateTime.ParseInv("2024-01-15 10:30+02:00").ToString("O"));
            Assert.Equal("2024-01-15T10:30:00.0000000Z", UtcDateTime.ParseInv("2024-01-15 10:30").ToString("O"));
            // 1704067200 is the Unix time in seconds for 2024-01-01T00:00Z.
            Assert.Equal(1704067200, new UtcDateTime(2024, 1, 1).ToUnixTimeSeconds());
            Assert.Equal("1970-01-01T00:00:00.0000000Z", UtcDateTime.UnixEpoch.ToString("O"));
        }

        // SpecifyOffset moved the clock to 12:00+02:00.
        [Fact]
        public void A6_UtcDateTime_SpecifyOffset()
        {
            // The clock reading stays at 10:00 and only the offset is attached, so the result
            // names a different instant from the UTC value.
            var dto = new UtcDateTime(2024, 1, 1, 10).SpecifyOffset(TimeSpan.FromHours(2));
            Assert.Equal(new DateTime(2024, 1, 1, 10, 0, 0), dto.DateTime);
            Assert.Equal(TimeSpan.FromHours(2), dto.Offset);
        }

        [Fact]
        public void A6_UtcDateTime_LocalKind()
        {
            // DateTime.Now has Local kind, which both the constructor and CoerceUnspecified
            // refuse.
            Assert.Throws<ArgumentException>(() => new UtcDateTime(DateTime.Now));
            Assert.Throws<ArgumentException>(() => UtcDateTime.CoerceUnspecified(DateTime.Now));
        }

        [Fact]
        public void A7_Serialize()
        {
            // A Date writes three views of itself: the ISO text, the spreadsheet serial, and Unix
            // milliseconds at midnight UTC.
            var date = Write(new Date(2024, 1, 15));
            Assert.Equal("2024-01-15", date.GetString("Formatted"));
            Assert.Equal(45306, date.GetInt32("ExcelSerial"));
            Assert.Equal(1705276800000, date.GetInt64("UnixTimeMS"));

            var ym = Write(new YearMonth(2024, 3));
            // The combined YearMonth key has no zero padding ("2024-3"), while FirstDate is a
            // padded ISO date.
            Assert.Equal("2024-3", ym.GetString("YearMonth"));
            Assert.Equal("2024-03-01", ym.GetString("FirstDate"));
            Assert.Equal(2024, ym.GetInt32("Year"));
            Assert.Equal(3, ym.GetInt32("Month"));
            Assert.Equal(new UtcDateTime(2024, 3, 1).ToUnixTimeMilliseconds(), ym.GetInt64("StartUnixMS"));

            var utc = new UtcDateTime(2024, 1, 15, 8, 30);
            // The default (V2) layout uses the keys asBinary, roundTrip and unixTimeMS, and
            // Deserialize rebuilds the same DateTime from them.
            var v2 = Write(utc);
            Assert.Equal(utc.DateTime.ToBinary(), v2.GetInt64("asBinary"));
            Assert.Equal("2024-01-15T08:30:00.0000000Z", v2.GetString("roundTrip"));
            Assert.Equal(1705307400000, v2.GetInt64("unixTimeMS"));
            Assert.Equal(utc.DateTime, UtcDateTimeSerialization.Deserialize(v2, default));
            // Switches to the V1 layout, with capitalised keys, for every caller in the process.
            // The finally block restores V2 even if an assert fails, so later tests still see the
            // default.
            UtcDateTimeSerialization.UseV1Serialization = true;
            try
            {
                var v1 = Write(utc);
                Assert.Equal("2024-01-15T08:30:00.0000000Z", v1.GetString("Roundtrip"));
                Assert.Equal(1705307400000, v1.GetInt64("UnixTimeMS"));
                // Deserialize also reads V1 keys, so data written under either setting can be
                // loaded.
                Assert.Equal(utc.DateTime, UtcDateTimeSerialization.Deserialize(v1, default));
            }
            finally
            {
                UtcDateTimeSerialization.UseV1Serialization = false;
            }

            // Each value type must come back equal after a DataContractSerializer round trip.
            Assert.Equal(new Date(2024, 1, 15), DcsRoundTrip(new Date(2024, 1, 15)));
            Assert.Equal(new YearIsoWeek(2020, 53), DcsRoundTrip(new YearIsoWeek(2020, 53)));
            Assert.Equal(new YearMonth(2024, 3), DcsRoundTrip(new YearMonth(2024, 3)));
            Assert.Equal(new YearQuarter(2024, 3), DcsRoundTrip(new YearQuarter(2024, 3)));
            Assert.Equal(new AnyDateTime(2024, 1, 15, 10, 30), DcsRoundTrip(new AnyDateTime(2024, 1, 15, 10, 30)));
            Assert.Equal(utc, DcsRoundTrip(utc));
        }

        [Fact]
        public void A7_Serialize_Invalid()
        {
            // Both GetObjectData and the static Serialize reject a null SerializationInfo.
            Assert.Throws<ArgumentNullException>(() => ((ISerializable)new Date(2024, 1, 15)).GetObjectData(null!, default));
            Assert.Throws<ArgumentNullException>(() => UtcDateTimeSerialization.Serialize(new UtcDateTime(2024, 1, 1), null!, default));
            var info = new SerializationInfo(typeof(UtcDateTime), new FormatterConverter());
            info.AddValue("other", 1);
            // An info that holds neither the V1 nor the V2 keys makes Deserialize throw
            // SerializationException instead of returning a default value.
            var ex = Assert.Throws<SerializationException>(() => UtcDateTimeSerialization.Deserialize(info, default));
            Assert.Contains("No recognized serialized values found", ex.Message);
        }

        [Fact]
        public void A8_Ranges()
        {
            // The end date is exclusive, so Jan 1 to Jan 4 holds three dates, and enumerating them
            // yields those days in order.
            var range = new DateRange(new Date(2024, 1, 1), new Date(2024, 1, 4));
            Assert.Equal(3, range.Count);
            Assert.Equal(new[] { new Date(2024, 1, 1), new Date(2024, 1, 2), new Date(2024, 1, 3) }, range);
            // The == operator treats a named range as equal to an unnamed range with the same
            // bounds, so the name does not take part.
            Assert.True(new NamedDateRange("Q1", new Date(2024, 1, 1), new Date(2024, 4, 1)) == new DateRange(new Date(2024, 1, 1), new Date(2024, 4, 1)));
            // From midnight on Jan 1 to 06:00 on Jan 2 is 1 day and 6 hours.
            Assert.Equal(new TimeSpan(1, 6, 0, 0), new UtcDateTimeRange(new UtcDateTime(2024, 1, 1), new UtcDateTime(2024, 1, 2, 6)).Length);
        }

        [Fact]
        public void A8_Ranges_Invalid()
        {
            // An empty range (start equal to end) and a reversed range both throw, and so does a
            // range that starts on 28 Feb 1900.
            Assert.Throws<ArgumentOutOfRangeException>(() => new DateRange(new Date(2024, 1, 4), new Date(2024, 1, 4)));
            Assert.Throws<ArgumentOutOfRangeException>(() => new UtcDateTimeRange(new UtcDateTime(2024, 1, 2), new UtcDateTime(2024, 1, 1)));
            Assert.Throws<ArgumentOutOfRangeException>(() => new DateRange(new Date(1900, 2, 28), new Date(2024, 1, 1)));
            // A null name throws ArgumentNullException, while an empty or whitespace-only name
            // throws ArgumentException.
            Assert.Throws<ArgumentNullException>(() => new NamedDateRange(null!, new Date(2024, 1, 1), new Date(2024, 4, 1)));
            Assert.Throws<ArgumentException>(() => new NamedDateRange("", new Date(2024, 1, 1), new Date(2024, 4, 1)));
            Assert.Throws<ArgumentException>(() => new NamedDateRange("  ", new Date(2024, 1, 1), new Date(2024, 4, 1)));
        }

        [Fact]
        public void A9_TimeSpanEnglish()
        {
            // A positive span is phrased as the past ("ago"). Passing false leaves out the
            // seconds, and a span under a minute then reads "Just now".
            Assert.Equal("1 day, 2 hours, 3 minutes and 4 seconds ago", new TimeSpan(1, 2, 3, 4).ToEnglishInvariant());
            Assert.Equal("1 hour and 30 minutes ago", TimeSpan.FromMinutes(90).ToEnglishInvariant(false));
            Assert.Equal("1h 30m 0s ago", TimeSpan.FromMinutes(90).ToEnglishShortInvariant());
            // A negative span is phrased as the future, "In ... time".
            Assert.Equal("In 5 minutes and 0 seconds time", TimeSpan.FromMinutes(-5).ToEnglishInvariant());
            Assert.Equal("Just now", TimeSpan.FromSeconds(30).ToEnglishInvariant(false));
            // The format provider applies the same wording when a TimeSpan goes through
            // string.Format.
            Assert.Equal("2 hours, 0 minutes and 0 seconds ago", string.Format(TimeSpanFormatProvider.EnglishFullInvariantCulture, "{0}", TimeSpan.FromHours(2)));
            EnUS();
            // The current-culture variant groups the day count, so 1000 days shows as "1,000"
            // under en-US.
            Assert.Equal("1,000 days, 0 hours, 0 minutes and 0 seconds ago", TimeSpan.FromDays(1000).ToEnglishCurrent());
        }

        [Fact]
        public void A9_TimeSpanEnglish_Invalid()
        {
            // A null culture throws. Tense.None does not fit a negative span. The provider refuses
            // arguments that are not TimeSpan.
            Assert.Throws<ArgumentNullException>(() => TimeSpan.FromHours(1).ToEnglish(null!, false));
            Assert.Throws<ArgumentException>(() => TimeSpan.FromMinutes(-5).ToEnglishInvariant(tense: Tense.None));
            Assert.Throws<ArgumentException>(() => string.Format(TimeSpanFormatProvider.EnglishFullInvariantCulture, "{0}", 5));
        }

        [Fact]
        public void A10_GuardedFormat()
        {
            EnUS();
            var dt = new DateTime(2024, 1, 1, 13, 5, 0);
            // Formats that state AM/PM, or quote z as a literal, pass validation.
            Assert.Equal("01:05 PM", dt.Fmt("hh:mm tt"));
            Assert.Equal("13:05 z", dt.Fmt("HH:mm 'z'"));
            // Reports true because Z in this pattern is a literal character, not a format
            // specifier.
            Assert.True(DateTimeFormatStringReader.DateTimeFormatStringContainsLiteralChar("yyyy-MM-ddTHH:mm:ssZ", 'Z'));
        }

        [Fact]
        public void A10_GuardedFormat_Unsafe()
        {
            var dt = new DateTime(2024, 1, 1, 13, 5, 0);
            // A 12-hour clock without AM/PM, a host-offset specifier (zzz) and the standard "U"
            // pattern are each rejected before formatting.
            Assert.Throws<ArgumentException>(() => dt.Fmt("hh:mm"));
            Assert.Throws<ArgumentException>(() => dt.Fmt("HH:mm zzz"));
            Assert.Throws<ArgumentException>(() => dt.Fmt("U"));
            // Turns off validation for the whole process so the rejected pattern goes through. The
            // finally block turns it back on so other tests keep the checks.
            DateTimeFormattingValidator.ValidationEnabled = false;
            try
            {
                Assert.Equal("01:05", dt.FmtInv("hh:mm"));
            }
            finally
            {
                DateTimeFormattingValidator.ValidationEnabled = true;
            }
        }

        [Fact]
        public void A11_ParseIso8601Roundtrip()
        {
            // Both the round-trip parser and the ISO parser give Utc kind for text ending in Z,
            // and the offset parser keeps the +02:00 offset.
            Assert.Equal(DateTimeKind.Utc, Parse.DateTimeRoundtrip("2024-01-15T10:30:00.0000000Z").Kind);
            Assert.Equal(DateTimeKind.Utc, Parse.DateTimeIso8601("2024-01-15T10:30:00Z").Kind);
            Assert.Equal(TimeSpan.FromHours(2), Parse.DateTimeOffsetIso8601("2024-01-15T10:30:00+02:00").Offset);
            // The nullable variants return null on bad text instead of throwing.
            Assert.Null(Parse.NullableDateTimeRoundtrip("x"));
        }

        [Fact]
        public void A11_ParseIso8601_Invalid()
        {
            // Null input throws ArgumentNullException, and text in a non-ISO layout throws
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() => Parse.DateTimeIso8601(null!));
            Assert.Throws<ArgumentException>(() => Parse.DateTimeIso8601("15/01/2024"));
            Assert.Null(Parse.NullableDateTimeIso8601("15/01/2024"));
        }
    }
}
