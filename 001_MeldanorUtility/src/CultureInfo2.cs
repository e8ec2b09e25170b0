using System.Globalization;

namespace Meldanor.Utility
{
    public static class CultureInfo2
    {
        public static CultureInfo InvariantCultureWithIso8601 { get; } = CreateInvariantCultureWithIso8601();

        private static CultureInfo CreateInvariantCultureWithIso8601()
        {
            // Technically, InvariantCulture is NOT read-only.  The call to .ReadOnly() is just an extra precaution.
            var x = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            x.DateTimeFormat = new DateTimeFormatInfo
            {
                AMDesignator = "AM",
                DateSeparator = "-",
                FirstDayOfWeek = System.DayOfWeek.Monday,
                CalendarWeekRule = CalendarWeekRule.FirstFourDayWeek,
                FullDateTimePattern = "yyyy-MM-dd HH':'mm':'ss",
                LongDatePattern = "yyyy-MM-dd ddd",
                LongTimePattern = "HH':'mm':'ss",
                MonthDayPattern = "MMMM dd",
                PMDesignator = "PM",
                ShortDatePattern = "yyyy-MM-dd",
                ShortTimePattern = "HH:mm",
                TimeSeparator = ":",
                YearMonthPattern = "yyyy MMMM",
            };
            return CultureInfo.ReadOnly(x);
        }

        // These cultures do not have "read-write" and "read-only" options.
        // Only one instance of each is needed.

        public static CultureInfo ENUS { get; } = CultureInfo.GetCultureInfo("en-US");
        public static CultureInfo ENCA { get; } = CultureInfo.GetCultureInfo("en-CA");
        public static CultureInfo ENGB { get; } = CultureInfo.GetCultureInfo("en-GB");
    }
}
