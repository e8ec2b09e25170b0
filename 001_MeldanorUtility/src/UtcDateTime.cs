using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;
using Meldanor.Utility.Internal;

#nullable enable

namespace Meldanor.Utility;

/// <summary>
///     Represents a date and time value that always has DateTimeKind.Utc
/// </summary>
[Serializable]
public readonly struct UtcDateTime : IFormattable, IConvertible, ISerializable, ITemporal,
#pragma warning disable CS0618
  IEquatable<DateTime>, IEquatable<UtcDateTime>, IEquatable<DateTimeOffset>,
#pragma warning restore CS0618
  IComparable, IComparable<DateTime>, IComparable<UtcDateTime>, IComparable<DateTimeOffset>,
  IConvertTo<DateTime>, IConvertTo<DateTimeOffset>
{
    #region private field

    private readonly DateTime dateTimeValue;

    #endregion private field

    #region constructors

    private const DateTimeStyles DT_STYLES =
        DateTimeStyles.AllowLeadingWhite
        | DateTimeStyles.AllowTrailingWhite
        | DateTimeStyles.AllowInnerWhite
        | DateTimeStyles.AssumeUniversal;

    /// <summary>
    ///     Creates a strongly typed Utc DateTime value from a DateTime or DateTimeOffset
    /// </summary>
    /// <param name="dateTimeWithDateTimeKindUtc">
    ///     Pure DateTime value - must have DateTimeKind.Utc
    /// </param>
    public UtcDateTime(DateTime dateTimeWithDateTimeKindUtc)
    {
        if (dateTimeWithDateTimeKindUtc.Kind != DateTimeKind.Utc)
            throw new ArgumentException(
                "Expected argument to have DateTimeKind.Utc, but encountered DateTimeKind." + dateTimeWithDateTimeKindUtc.Kind,
                nameof(dateTimeWithDateTimeKindUtc));

        this.dateTimeValue = dateTimeWithDateTimeKindUtc;
    }

    public UtcDateTime(DateTimeOffset dateTimeOffset)
        : this(dateTimeOffset.UtcDateTime)
    {
    }

    public UtcDateTime(int year, int month, int day = 1, int hour = 0, int minute = 0,
        int second = 0, int millisecond = 0)
        => dateTimeValue = new DateTime(year, month, day, hour, minute, second, millisecond, DateTimeKind.Utc);

    public UtcDateTime(long ticks)
        => dateTimeValue = new DateTime(ticks, DateTimeKind.Utc);

    #endregion constructors

    #region DateTime

    /// <summary>
    ///     Retrieves the DateTime value for this UtcDateTime.
    /// </summary>
    /// <exception cref="InvalidOperationException">
    ///     Exception is thrown if there is a problem with our interop or there is a bug in
    ///     our package.
    /// </exception>
    public DateTime DateTime
    {
        get
        {
            var ret = this.dateTimeValue;

            if (ret == default) return MinDateTimeUtc;

            var kind = ret.Kind;

            return kind == DateTimeKind.Utc
                ? this.dateTimeValue
                : throw new InvalidOperationException(
                    $"This {nameof(UtcDateTime)} value has been improperly initialized (its internal {nameof(DateTimeKind)} != {nameof(DateTimeKind)}.{DateTimeKind.Utc}). This should never happen.");
        }
    }

    DateTime ITemporal.AsDateTime => this.DateTime;

    #endregion DateTime

    #region DateTimeOffset

    /// <summary>
    ///     Retrieves this UtcDateTime value as a DateTimeOffset.
    /// </summary>
    public DateTimeOffset DateTimeOffset => new(DateTime, TimeSpan.Zero);

    /// <summary>
    ///     Retrieves this UtcDateTime value as a DateTimeOffset with the given Offset.
    ///     Take a look at the built-in ToOffset() method for DateTimeOffset - use that if you need your time
    ///     modified and not just the Offset.
    /// </summary>
    /// <param name="newUtcOffset">
    ///     New Offset for the DateTimeOffset created. The DateTime remains the same, it just gets a new Offset.
    /// </param>
    public DateTimeOffset SpecifyOffset(TimeSpan newUtcOffset)
    {
        // Rely on DateTimeOffset implementation to assure Offset is in bounds
        return new DateTimeOffset(DateTime.SpecifyKind(this.DateTime, DateTimeKind.Unspecified), newUtcOffset);
    }

    #endregion DateTimeOffset

    #region members from underlying DateTime

    public long Ticks => this.DateTime.Ticks;

    public int Second => this.DateTime.Second;

    public int Month => this.DateTime.Month;

    public int Minute => this.DateTime.Minute;

    public int Millisecond => this.DateTime.Millisecond;

    public int Hour => this.DateTime.Hour;

    public int DayOfYear => this.DateTime.DayOfYear;

    public DayOfWeek DayOfWeek => this.DateTime.DayOfWeek;

    public int Day => this.DateTime.Day;

    public TimeSpan TimeOfDay => this.DateTime.TimeOfDay;

    public int Year => this.DateTime.Year;

    public int Microsecond => this.DateTime.Microseconds();
    public int MilliMicrosecond => this.DateTime.MilliMicroseconds();

    public double ToOADate() => this.DateTime.ToOADate();

    public DateTimeKind Kind => DateTimeKind.Utc;

    #endregion members from underlying DateTime

    #region members from underlying DateTimeOffset

    public TimeSpan Offset => TimeSpan.Zero;

    public DateTime LocalDateTime => this.DateTimeOffset.LocalDateTime;

    public Date Date
    {
        get
        {
            var d = this.DateTime;
            return new(d.Year, d.Month, d.Day);
        }
    }

    #endregion members from underlying DateTimeOffset

    #region Unix time conversions

    public long ToUnixTimeSeconds() => ((DateTimeOffset)this).ToUnixTimeSeconds();

    public long ToUnixTimeMilliseconds() => ((DateTimeOffset)this).ToUnixTimeMilliseconds();

    public static UtcDateTime FromUnixTimeSeconds(long unixTime)
        => DateTimeOffset.FromUnixTimeSeconds(unixTime);

    public static UtcDateTime FromUnixTimeMilliseconds(long unixTimeMS)
        => DateTimeOffset.FromUnixTimeMilliseconds(unixTimeMS);

    #endregion Unix time conversions

    #region ToString

    public override string ToString() => this.DateTime.ToString();

    public string ToString(string format)
    {
        if (!DateTimeFormattingValidator.IsNonEmptyFormatStringSafe(DateTimeKind.Utc, format, out var formatError))
            throw new ArgumentException(formatError, nameof(format));
        return this.DateTime.ToString(format);
    }

    public string ToString(string format, IFormatProvider formatProvider)
    {
        if (!DateTimeFormattingValidator.IsNonEmptyFormatStringSafe(DateTimeKind.Utc, format, out var formatError))
            throw new ArgumentException(formatError, nameof(format));
        return this.DateTime.ToString(format, formatProvider);
    }

    public string ToString(IFormatProvider formatProvider) => this.DateTime.ToString(formatProvider);

    #endregion ToString

    #region conversions

    public static implicit operator DateTime(UtcDateTime self) => self.DateTime;
    public static implicit operator DateTimeOffset(UtcDateTime self) => self.DateTime;

    public static implicit operator UtcDateTime(DateTimeOffset dto)
        => new UtcDateTime(dto.UtcDateTime);

    DateTime IConvertTo<DateTime>.Convert() => this.DateTime;

    DateTimeOffset IConvertTo<DateTimeOffset>.Convert() => this.DateTime;

    #endregion conversions

    #region mathematical operations

    public UtcDateTime Add(TimeSpan time) => this.DateTimeOffset.Add(time);

    public UtcDateTime AddDays(double days) => new UtcDateTime(this.DateTime.AddDays(days));

    public UtcDateTime AddHours(double hours) => new UtcDateTime(this.DateTime.AddHours(hours));

    public UtcDateTime AddMilliseconds(double ms) => new UtcDateTime(this.DateTime.AddMilliseconds(ms));

    public UtcDateTime AddMinutes(double minutes) => new UtcDateTime(this.DateTime.AddMinutes(minutes));

    public UtcDateTime AddMonths(int months) => new UtcDateTime(this.DateTime.AddMonths(months));

    public UtcDateTime AddSeconds(double seconds) => new UtcDateTime(this.DateTime.AddSeconds(seconds));

    public UtcDateTime AddTicks(long ticks) => new UtcDateTime(this.DateTime.AddTicks(ticks));

    public UtcDateTime AddYears(int years) => new UtcDateTime(this.DateTime.AddYears(years));

    public UtcDateTime Subtract(TimeSpan time) => this.DateTimeOffset.Subtract(time);

    public TimeSpan Difference(UtcDateTime other) => this.DateTimeOffset.Subtract(other.DateTimeOffset);

    #endregion mathematical operations

    #region Equals and CompareTo

    public override bool Equals(object? obj) => obj is DateTime dt ? this.Equals(dt)
        : obj is DateTimeOffset dto ? this.Equals(dto)
        : obj is UtcDateTime utc ? this.Equals(utc)
        : false;

    public override int GetHashCode() => this.DateTime.GetHashCode();

    public bool Equals(DateTime dateTime) => dateTime.Kind == DateTimeKind.Utc && this.DateTime.Equals(dateTime);

    public bool Equals(UtcDateTime utcDateTime) => this.DateTime.Equals(utcDateTime.DateTime);
    public bool Equals(DateTimeOffset dateTimeOffset) => this.DateTime.Equals(dateTimeOffset.UtcDateTime);

    public int CompareTo(object? obj) => obj is DateTime dt ? this.CompareTo(dt)
        : obj is DateTimeOffset dto ? this.CompareTo(dto)
        : obj is UtcDateTime utc ? this.CompareTo(utc)
        : obj is Date d ? this.CompareTo(d.DateTime)
        : 1;

    public int CompareTo(DateTime dateTime) => this.DateTime.CompareTo(dateTime);

    public int CompareTo(UtcDateTime utcDateTime) => this.DateTime.CompareTo(utcDateTime.DateTime);

    public int CompareTo(DateTimeOffset dateTimeOffset) => this.DateTime.CompareTo(dateTimeOffset.UtcDateTime);

    #endregion Equals and CompareTo

    #region operators

    public static bool operator == (UtcDateTime left, UtcDateTime right) => left.Equals(right);

    public static bool operator != (UtcDateTime left, UtcDateTime right) => !left.Equals(right);

    public static bool operator >(UtcDateTime left, UtcDateTime right) => left.CompareTo(right) > 0;

    public static bool operator <(UtcDateTime left, UtcDateTime right) => left.CompareTo(right) < 0;

    public static bool operator >=(UtcDateTime left, UtcDateTime right) => left.CompareTo(right) >= 0;

    public static bool operator <=(UtcDateTime left, UtcDateTime right) => left.CompareTo(right) <= 0;

    public static bool operator == (UtcDateTime left, DateTime right) => left.Equals(right);

    public static bool operator != (UtcDateTime left, DateTime right) => !left.Equals(right);

    public static bool operator > (UtcDateTime left, DateTime right) => left.CompareTo(right) > 0;

    public static bool operator < (UtcDateTime left, DateTime right) => left.CompareTo(right) < 0;

    public static bool operator >= (UtcDateTime left, DateTime right) => left.CompareTo(right) >= 0;

    public static bool operator <= (UtcDateTime left, DateTime right) => left.CompareTo(right) <= 0;

    public static bool operator == (DateTime left, UtcDateTime right) => left.Equals(right);

    public static bool operator != (DateTime left, UtcDateTime right) => !left.Equals(right);

    public static bool operator > (DateTime left, UtcDateTime right) => left.CompareTo(right) > 0;

    public static bool operator < (DateTime left, UtcDateTime right) => left.CompareTo(right) < 0;

    public static bool operator >= (DateTime left, UtcDateTime right) => left.CompareTo(right) >= 0;

    public static bool operator <= (DateTime left, UtcDateTime right) => left.CompareTo(right) <= 0;

    public static bool operator ==(UtcDateTime left, DateTimeOffset right) => left.Equals(right);

    public static bool operator !=(UtcDateTime left, DateTimeOffset right) => !left.Equals(right);

    public static bool operator >(UtcDateTime left, DateTimeOffset right) => left.CompareTo(right) > 0;

    public static bool operator <(UtcDateTime left, DateTimeOffset right) => left.CompareTo(right) < 0;

    public static bool operator >=(UtcDateTime left, DateTimeOffset right) => left.CompareTo(right) >= 0;

    public static bool operator <=(UtcDateTime left, DateTimeOffset right) => left.CompareTo(right) <= 0;

    public static bool operator ==(DateTimeOffset left, UtcDateTime right) => left.Equals(right);

    public static bool operator !=(DateTimeOffset left, UtcDateTime right) => !left.Equals(right);

    public static bool operator >(DateTimeOffset left, UtcDateTime right) => left.CompareTo(right) > 0;

    public static bool operator <(DateTimeOffset left, UtcDateTime right) => left.CompareTo(right) < 0;

    public static bool operator >=(DateTimeOffset left, UtcDateTime right) => left.CompareTo(right) >= 0;

    public static bool operator <=(DateTimeOffset left, UtcDateTime right) => left.CompareTo(right) <= 0;

    public static UtcDateTime operator +(UtcDateTime left, TimeSpan right) => left.Add(right);

    public static UtcDateTime operator -(UtcDateTime left, TimeSpan right) => left.Subtract(right);

    public static TimeSpan operator -(UtcDateTime left, UtcDateTime right) => left.Difference(right);

    #endregion operators

    #region static members

    public static UtcDateTime MinValue { get; } =
        new UtcDateTime(DateTime.SpecifyKind(DateTime.MinValue, DateTimeKind.Utc));

    public static UtcDateTime MaxValue { get; } =
        new UtcDateTime(DateTime.SpecifyKind(DateTime.MaxValue, DateTimeKind.Utc));
    #endregion static members

    #region additional static members

    public static DateTime MinDateTimeUtc
        => DateTime.SpecifyKind(default, DateTimeKind.Utc);

    public static UtcDateTime UnixEpoch
        => new UtcDateTime(DateTime2.UnixEpoch);

    public static UtcDateTime NTEpoch
        => new UtcDateTime(DateTime2.NTEpoch);

    public static UtcDateTime AD1
        => new UtcDateTime(DateTime2.AD1);

    public static UtcDateTime Now
        => new UtcDateTime(DateTime.UtcNow);

    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public static UtcDateTime UtcNow
        => new UtcDateTime(DateTime.UtcNow);

    public static UtcDateTime Today
        => new UtcDateTime(DateTime.UtcNow.Date);

    #region Constructors: Coercions

    /// <summary>
    ///     Constructor which will "coerce" any dateTime.Kind into a DateTimeKind.Utc value.
    ///     If one uses this, one is responsible for assuring that that is the case. Use at your own risk.
    /// </summary>
    /// <param name="value">
    ///     New value's Kind will be <see cref="DateTimeKind.Utc"/>.
    /// </param>
    public static UtcDateTime CoerceAnyKind(DateTime value)
        => new UtcDateTime(DateTime.SpecifyKind(value, DateTimeKind.Utc));

    [return: NotNullIfNotNull(nameof(value))]
    public static UtcDateTime? CoerceAnyKind(DateTime? value)
        => value.HasValue ? CoerceAnyKind(value.Value) : null;

    /// <summary>
    /// Interpret DateTimeKind.Unspecified as DateTimeKind.Utc, or convert DateTimeKind.Local
    ///     via DateTime.ToUniversalTime().
    /// </summary>
    /// <param name="value">
    ///      New value's Kind will be <see cref="DateTimeKind.Utc"/>.
    /// </param>
    public static UtcDateTime FromLocalTime(DateTime value)
        => value.Kind == DateTimeKind.Local ? new UtcDateTime(value.ToUniversalTime()) : CoerceUnspecified(value);

    [return: NotNullIfNotNull(nameof(value))]
    public static UtcDateTime? FromLocalTime(DateTime? value)
        => value.HasValue ? FromLocalTime(value.Value) : null;

    /// <summary>
    /// Interpret DateTimeKind.Unspecified as DateTimeKind.Utc
    ///     but DateTimeKind.Local is not allowed!
    /// </summary>
    /// <param name="value">
    ///      New value's Kind will be <see cref="DateTimeKind.Utc"/>.
    /// </param>
    public static UtcDateTime CoerceUnspecified(DateTime value) => value.Kind switch {
        DateTimeKind.Local => throw new ArgumentException($"Value has {nameof(DateTimeKind)}.{nameof(DateTimeKind.Local)}.", nameof(value)),
        DateTimeKind.Unspecified => new UtcDateTime(DateTime.SpecifyKind(value, DateTimeKind.Utc)),
        DateTimeKind.Utc => new UtcDateTime(value),
        var badValue => throw EnumException.New(badValue),
    };

    [return: NotNullIfNotNull(nameof(value))]
    public static UtcDateTime? CoerceUnspecified(DateTime? value)
        => value.HasValue ? CoerceUnspecified(value.Value) : null;

    #endregion Constructors: Coercions

    #endregion additional static members

    #region Parse methods

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static UtcDateTime Parse(string input)
        => DateTimeOffset.Parse(input, CultureInfo.CurrentCulture, DT_STYLES);

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static UtcDateTime ParseInv(string input)
        => DateTimeOffset.Parse(input, CultureInfo2.InvariantCultureWithIso8601, DT_STYLES);

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="format"></param>
    /// <returns></returns>
    public static UtcDateTime ParseExact(string input, string format)
        => DateTimeOffset.ParseExact(input, format, CultureInfo.CurrentCulture, DT_STYLES);

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="format"></param>
    /// <param name="formatProvider"></param>
    /// <returns></returns>
    public static UtcDateTime ParseExact(string input, string format, IFormatProvider formatProvider)
        => DateTimeOffset.ParseExact(input, format, formatProvider, DT_STYLES);

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="format"></param>
    /// <returns></returns>
    public static UtcDateTime ParseExactInv(string input, string format)
        => DateTimeOffset.ParseExact(input, format, CultureInfo2.InvariantCultureWithIso8601, DT_STYLES);

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="formats"></param>
    /// <returns></returns>
    public static UtcDateTime ParseExactInv(string input, string[] formats)
        => DateTimeOffset.ParseExact(input, formats, CultureInfo2.InvariantCultureWithIso8601, DT_STYLES);

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool TryParse(string input, out UtcDateTime value)
        => TryParse(input, CultureInfo.CurrentCulture, out value);

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool TryParseInv(string input, out UtcDateTime value)
        => TryParse(input, CultureInfo2.InvariantCultureWithIso8601, out value);

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="formatProvider"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool TryParse(string input, IFormatProvider formatProvider, out UtcDateTime value)
    {
        if (DateTimeOffset.TryParse(input, formatProvider, DT_STYLES, out var result))
        {
            value = result;
            return true;
        }

        value = default;
        return false;
    }

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="format"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool TryParseExact(string input, string format, out UtcDateTime value)
    {
        if (DateTimeOffset.TryParseExact(input, format, CultureInfo2.InvariantCultureWithIso8601, DT_STYLES, out var result))
        {
            value = result;
            return true;
        }

        value = default;
        return false;
    }

    /// <summary>
    /// Translate text to a UtcDateTime value; a non-Universal (UTC) offset is interpreted as being UTC!!!
    /// 
    /// Converts DateTimeOffset.UtcDateTime to UtcDateTime.
    /// </summary>
    /// <param name="input"></param>
    /// <param name="formats"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static bool TryParseExact(string input, string[] formats, out UtcDateTime value)
    {
        if (DateTimeOffset.TryParseExact(input, formats, CultureInfo2.InvariantCultureWithIso8601, DT_STYLES, out var result))
        {
            value = result;
            return true;
        }

        value = default;
        return false;
    }

    object IConvertible.ToType(Type conversionType, IFormatProvider? provider)
    {
        if (conversionType == typeof(string))
            return this.DateTime.FmtInv("O");
        if (conversionType == typeof(DateTime))
            return this.DateTime;
        if (conversionType == typeof(UtcDateTime))
            return this;
        if (conversionType == typeof(Date))
            return new Date(this.Year, this.Month, this.Day);
        if (conversionType == typeof(DateTimeOffset))
            return this.DateTimeOffset;
        return ((IConvertible)this.DateTime).ToType(conversionType, provider);
    }

    #endregion Parse methods

    #region IConvertible implementation

    TypeCode IConvertible.GetTypeCode() => TypeCode.Object;

    DateTime IConvertible.ToDateTime(IFormatProvider? provider) => this.DateTime;

    bool IConvertible.ToBoolean(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToBoolean(provider);

    byte IConvertible.ToByte(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToByte(provider);

    char IConvertible.ToChar(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToChar(provider);

    decimal IConvertible.ToDecimal(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToDecimal(provider);

    double IConvertible.ToDouble(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToDouble(provider);

    short IConvertible.ToInt16(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToInt16(provider);

    int IConvertible.ToInt32(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToInt32(provider);

    long IConvertible.ToInt64(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToInt64(provider);

    sbyte IConvertible.ToSByte(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToSByte(provider);

    float IConvertible.ToSingle(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToSingle(provider);

    ushort IConvertible.ToUInt16(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToUInt16(provider);

    uint IConvertible.ToUInt32(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToUInt32(provider);

    ulong IConvertible.ToUInt64(IFormatProvider? provider)
        => ((IConvertible)this.DateTime).ToUInt64(provider);

    #endregion IConvertible implementation

    #region ISerializable members

    /// <summary>
    ///     Serializes the UtcDateTime
    /// </summary>
    void ISerializable.GetObjectData(SerializationInfo serializationInfo, StreamingContext streamingContext)
    {
        UtcDateTimeSerialization.Serialize(this, serializationInfo, streamingContext);
    }

    /// <summary>
    ///     Deserializes the UtcDateTime
    /// </summary>
    private UtcDateTime(SerializationInfo serializationInfo, StreamingContext streamingContext)
    {
        this.dateTimeValue = UtcDateTimeSerialization.Deserialize(serializationInfo, streamingContext);
    }
    #endregion ISerializable members
}
