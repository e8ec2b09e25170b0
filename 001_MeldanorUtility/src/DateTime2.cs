using System;
using System.Globalization;

namespace Meldanor.Utility
{
    public static class DateTime2
    {
        /// <summary>1970-01-01T00:00:00Z.</summary>
        public static DateTime UnixEpoch { get; } = DateTime.UnixEpoch;

        /// <summary>1601-01-01T00:00:00Z, the origin of Windows FILETIME values.</summary>
        public static DateTime NTEpoch { get; } = new DateTime(1601, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>0001-01-01T00:00:00Z.</summary>
        public static DateTime AD1 { get; } = new DateTime(1, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public static DateTime FromUnixTimeMilliseconds(long ms) => DateTimeOffset.FromUnixTimeMilliseconds(ms).UtcDateTime;

        /// <summary>The microseconds after the millisecond (0-999).</summary>
        public static int Microseconds(this DateTime value) => value.Microsecond;

        /// <summary>The microseconds within the second (0-999999).</summary>
        public static int MilliMicroseconds(this DateTime value) => value.Millisecond * 1000 + value.Microsecond;
    }

    /// <summary>Parses the ISO-8601 forms yyyy-MM-dd and yyyy-MM-ddTHH:mm[:ss[.fffffff]], each with an optional Z or ±hh:mm.</summary>
    public static class Iso8601
    {
        private static readonly string[] _formats = { "yyyy-MM-dd", "yyyy-MM-ddTHH:mmK", "yyyy-MM-ddTHH:mm:ssK", "yyyy-MM-ddTHH:mm:ss.FFFFFFFK" };

        public static bool TryParse(string s, out DateTime result)
            => DateTime.TryParseExact(s, _formats, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result);

        public static bool TryParse(string s, out DateTimeOffset result)
            => DateTimeOffset.TryParseExact(s, _formats, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out result);
    }
}
