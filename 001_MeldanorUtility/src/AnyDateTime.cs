using System;
using System.Globalization;

namespace Meldanor.Utility;

/// <summary>
/// A date/time value with time-of-day that has a
/// <see cref="DateTimeKind.Unspecified"/> kind.
/// </summary>
[Serializable]
public readonly struct AnyDateTime :
    System.IFormattable
    , System.IConvertible
    , System.Runtime.Serialization.ISerializable
    , ITemporal
    , System.IEquatable<System.DateTime>
    , System.IEquatable<AnyDateTime>
    , System.IComparable
    , System.IComparable<System.DateTime>
    , System.IComparable<AnyDateTime>
    , IConvertTo<System.DateTime>
    , IConvertTo<Date>
{
    /// <summary>
    /// Initialized with
    /// (year: 0001, month: 01, day: 01,
    /// hour: 00, minute: 00, second: 00,
    /// millisecond: 000, microsecond: 000).
    /// </summary>
    public static AnyDateTime MinValue { get; }
        = new AnyDateTime(
            System.DateTime.SpecifyKind(
                value: System.DateTime.MinValue,
                kind:  System.DateTimeKind.Unspecified
            )
        );

    /// <summary>
    /// Initialized with
    /// (year: 9999, month: 12, day: 31,
    /// hour: 23, minute: 59, second: 59,
    /// millisecond: 999, microsecond: 999).
    /// </summary>
    public static AnyDateTime MaxValue { get; }
        = new AnyDateTime(
            System.DateTime.SpecifyKind(
                value: System.DateTime.MaxValue,
                kind:  System.DateTimeKind.Unspecified
            )
        );

    readonly System.DateTime dateTimeValue;

    /// <summary>
    /// Initializes an <see cref="AnyDateTime"/> instance
    /// using a <see cref="System.DateTime"/> instance that:
    /// <br/>
    /// <para>
    /// <see cref="System.DateTime.Kind"/> property value has
    /// <see cref="DateTimeKind.Unspecified"/> kind.
    /// </para>
    /// </summary>
    /// <param name="unspecifiedKindDateTime">
    /// <see cref="System.DateTime"/> value whose
    /// property <see cref="System.DateTime.Kind"/>
    /// is set to <see cref="DateTimeKind.Unspecified"/>.
    /// </param>
    /// <exception cref="ArgumentException">
    /// Input <paramref name="unspecifiedKindDateTime"/>
    /// is not of <see cref="DateTimeKind.Unspecified"/>
    /// kind, which is the value expected for this
    /// constructor.
    /// </exception>
    public AnyDateTime(System.DateTime unspecifiedKindDateTime)
    {
        if (unspecifiedKindDateTime.Kind != DateTimeKind.Unspecified)
            throw new ArgumentException(
                paramName: nameof(unspecifiedKindDateTime),
                message:   $"Expected argument to have {nameof(DateTimeKind)}"
                         + $".{nameof(DateTimeKind.Unspecified)}, but encountered "
                         + $"{nameof(DateTimeKind)}.{unspecifiedKindDateTime.Kind}.");

        this.dateTimeValue = unspecifiedKindDateTime;
    }

    /// <inheritdoc cref="System.DateTime.System.DateTime(int, int, int, int, int, int, int)"/>
    public AnyDateTime(
        int        year,
        int        month,
        int        day = 1,
        int        hour = 0,
        int        minute = 0,
        int        second = 0,
        int        millisecond = 0
    ) =>
        this.dateTimeValue = new System.DateTime(year,
                                                 month,
                                                 day,
                                                 hour,
                                                 minute,
                                                 second,
                                                 millisecond,
                                                 DateTimeKind.Unspecified);

    /// <inheritdoc cref="AnyDateTime( int, int, int, TimeSpan )"/>
    public AnyDateTime(Date date, TimeSpan timeOfDay) : this(date.Year,
                                                             date.Month,
                                                             date.Day,
                                                             timeOfDay) { }

    /// <inheritdoc cref="System.DateTime.System.DateTime(int, int, int, int, int, int, int)"/>
    /// <exception cref="ArgumentOutOfRangeException">
    /// Input <paramref name="timeOfDay"/> is negative or reaches
    /// 24 hours.
    /// </exception>
    public AnyDateTime(
        int       year,
        int       month,
        int       day       = 1,
        TimeSpan  timeOfDay = default
    )
    {
        if (timeOfDay.TotalHours < 0 || timeOfDay.TotalHours >= 24)
            throw new ArgumentOutOfRangeException(
                paramName: nameof(timeOfDay),
                actualValue: timeOfDay,
                message: "Value cannot be negative, " +
                         "and must be less than 24 hours.");

        this.dateTimeValue = new System.DateTime(year,
                                                 month,
                                                 day,
                                                 timeOfDay.Hours,
                                                 timeOfDay.Minutes,
                                                 timeOfDay.Seconds,
                                                 timeOfDay.Milliseconds,
                                                 DateTimeKind.Unspecified);
    }
    System.DateTime ITemporal.AsDateTime => DateTime;

    /// <summary>
    /// Underlying <see cref="System.DateTime"/> value of
    /// <see cref="DateTimeKind.Unspecified"/> kind.
    /// </summary>
    public System.DateTime DateTime
    {
        get
        {
            if (this.dateTimeValue.Kind == DateTimeKind.Unspecified)
                return this.dateTimeValue;

            throw new
              System.InvalidOperationException(
                    $@"This {nameof(AnyDateTime)} value is in an invalid state."
              );
        }
    }

    /// <inheritdoc cref="System.DateTime.Ticks"/>
    public long Ticks      => DateTime.Ticks;

    /// <inheritdoc cref="System.DateTime.Second"/>
    public int  Second      => DateTime.Second;

    /// <inheritdoc cref="System.DateTime.Month"/>
    public int  Month       => DateTime.Month;

    /// <inheritdoc cref="System.DateTime.Minute"/>
    public int  Minute      => DateTime.Minute;

    /// <inheritdoc cref="System.DateTime.Millisecond"/>
    public int  Millisecond => DateTime.Millisecond;

    /// <inheritdoc cref="System.DateTime.Hour"/>
    public int  Hour        => DateTime.Hour;

    /// <inheritdoc cref="System.DateTime.DayOfYear"/>
    public int  DayOfYear   => DateTime.DayOfYear;

    /// <inheritdoc cref="System.DateTime.DayOfWeek"/>
    public DayOfWeek DayOfWeek  => DateTime.DayOfWeek;

    /// <inheritdoc cref="System.DateTime.Day"/>
    public int  Day         => DateTime.Day;

    /// <inheritdoc cref="System.DateTime.TimeOfDay"/>
    public TimeSpan TimeOfDay  => DateTime.TimeOfDay;

    /// <inheritdoc cref="System.DateTime.Year"/>
    public int  Year        => DateTime.Year;

    /// <inheritdoc cref="System.DateTime.ToOADate"/>
    public double ToOADate() => DateTime.ToOADate();

    /// <inheritdoc cref="DateTime.Microseconds(DateTime)"/>
    public int Microsecond        => DateTime.Microseconds();

    /// <inheritdoc cref="DateTime.MilliMicroseconds(DateTime)"/>
    public int MilliMicrosecond   => DateTime.MilliMicroseconds();

    /// <summary>
    /// Always <see cref="DateTimeKind.Unspecified"/>.
    /// </summary>
    public DateTimeKind Kind => DateTimeKind.Unspecified;

    public Date Date =>
        new(DateTime.Year,
                DateTime.Month,
                DateTime.Day);

    /// <summary>
    /// <see cref="Date"/> instance's
    /// <see cref="Date.YearQuarter"/>.
    /// </summary>
    public YearQuarter YearQuarter =>
        global::Meldanor.Utility.YearQuarter.FromAnyDateTime(this);

    /// <inheritdoc cref="ToString(string)"/>
    public override string ToString() =>
        DateTime.ToString(CultureInfo.CurrentCulture);

    /// <summary>
    /// <see cref="DateTime"/> instance's
    /// <inheritdoc cref="DateTime.ToString(string)"/>
    /// </summary>
    public string ToString(string? format) =>
        this.DateTime.Fmt(format);

    /// <summary>
    /// <see cref="DateTime"/> instance's
    /// <inheritdoc cref="DateTime.ToString(string?, IFormatProvider?)"/>
    /// </summary>
    public string ToString(string? format, IFormatProvider? formatProvider) =>
        DateTime.ToString(format, formatProvider);

    /// <summary>
    /// <see cref="DateTime"/> instance's
    ///  <inheritdoc cref="DateTime.ToString(IFormatProvider?)"/>
    /// </summary>
    public string ToString(IFormatProvider? formatProvider)  =>
        DateTime.ToString(formatProvider);

    /// <summary>
    /// Allows for direct use of
    /// <see cref="AnyDateTime"/> in place of
    /// <see cref="System.DateTime"/>.
    /// </summary>
    public static implicit operator DateTime(AnyDateTime self) => self.DateTime;

    /// <summary>
    /// Only the date part is copied; the time of day is dropped.
    /// </summary>
    public static implicit operator Date(AnyDateTime self) => self.Date;

    System.DateTime IConvertTo<System.DateTime>.Convert() =>
        DateTime;

    Date IConvertTo<Date>.Convert() => Date;

    /// <inheritdoc cref="DateTime"/>
    /// <returns>
    /// <see cref="AnyDateTime"/> constructed
    /// from summation of <see cref="DateTime"/>
    /// components.
    /// </returns>
    public AnyDateTime Add(TimeSpan time) =>
        new(DateTime.Add(time));

    /// <inheritdoc cref="AnyDateTime.Add(TimeSpan)"/>
    public AnyDateTime AddDays(double days) =>
        new(DateTime.AddDays(days));

    /// <inheritdoc cref="AnyDateTime.Add(TimeSpan)"/>
    public AnyDateTime AddHours(double hours) =>
        new(DateTime.AddHours(hours));

    /// <inheritdoc cref="AnyDateTime.Add(TimeSpan)"/>
    public AnyDateTime AddMilliseconds(double ms) =>
        new(DateTime.AddMilliseconds(ms));

    /// <inheritdoc cref="AnyDateTime.Add(TimeSpan)"/>
    public AnyDateTime AddMinutes(double minutes) =>
        new(DateTime.AddMinutes(minutes));

    /// <inheritdoc cref="AnyDateTime.Add(TimeSpan)"/>
    public AnyDateTime AddMonths(int months) =>
        new(DateTime.AddMonths(months));

    /// <inheritdoc cref="AnyDateTime.Add(TimeSpan)"/>
    public AnyDateTime AddSeconds(double seconds) =>
        new(DateTime.AddSeconds(seconds));

    /// <inheritdoc cref="AnyDateTime.Add(TimeSpan)"/>
    public AnyDateTime AddTicks(long ticks) =>
        new(DateTime.AddTicks(ticks));

    /// <inheritdoc cref="AnyDateTime.Add(TimeSpan)"/>
    public AnyDateTime AddYears(int years) =>
        new(DateTime.AddYears(years));

    /// <inheritdoc cref="DateTime"/>
    /// <returns>
    /// <see cref="AnyDateTime"/> constructed
    /// from subtraction of <see cref="DateTime"/>
    /// components.
    /// </returns>
    public AnyDateTime Subtract(TimeSpan time) =>
        new(DateTime.Subtract(time));

    /// <summary>
    /// Get time span difference.
    /// </summary>
    public TimeSpan Difference(AnyDateTime other) =>
        DateTime.Subtract(other.DateTime);

    public AnyDateTime SpecifyTimeOfDay(TimeSpan timeOfDay) =>
        Date.SpecifyTimeOfDayAny(timeOfDay);

    /// <inheritdoc cref="AnyDateTime.SpecifyTimeOfDay(TimeSpan)"/>
    public UtcDateTime SpecifyTimeOfDayUtc(TimeSpan utcTimeOfDay) =>
        new (this.Date.SpecifyTimeOfDay(utcTimeOfDay, DateTimeKind.Utc));

    public override bool Equals(object? obj) =>
        obj is System.DateTime  dateTime   && Equals(dateTime  ) ||
        obj is AnyDateTime anyDateTime && Equals(anyDateTime);

    public override int GetHashCode() => DateTime.GetHashCode();

    public bool Equals(System.DateTime dateTime) =>
        dateTime.Kind == DateTimeKind.Unspecified &&
        DateTime.Equals(dateTime);

    public bool Equals(AnyDateTime other) =>
        DateTime.Equals(other.DateTime);

    int IComparable.CompareTo(object? obj) =>
        obj is System.DateTime dateTime ?
            CompareTo(dateTime) :
            obj is AnyDateTime anyDateTime ?
                CompareTo(anyDateTime) :
                obj is Date localDate ? CompareTo(localDate.DateTime) :
                    1;

    public int CompareTo(System.DateTime dateTime) => DateTime.CompareTo(dateTime);

    public int CompareTo(AnyDateTime other) =>
        DateTime.CompareTo(other.DateTime);

    public static bool operator ==(AnyDateTime left, AnyDateTime right) =>
        left.Equals(right);

    public static bool operator !=(AnyDateTime left, AnyDateTime right) =>
        !left.Equals(right);

    public static bool operator >(AnyDateTime left, AnyDateTime right) =>
        left.CompareTo(right) > 0;

    public static bool operator <(AnyDateTime left, AnyDateTime right) =>
        left.CompareTo(right) < 0;

    public static bool operator >=(AnyDateTime left, AnyDateTime right) =>
        left.CompareTo(right) >= 0;

    public static bool operator <=(AnyDateTime left, AnyDateTime right) =>
        left.CompareTo(right) <= 0;


    public static bool operator ==(AnyDateTime left, System.DateTime right) =>
        left.Equals(right);

    public static bool operator !=(AnyDateTime left, System.DateTime right) =>
        !left.Equals(right);

    public static bool operator >(AnyDateTime left, System.DateTime right) =>
        left.CompareTo(right) > 0;

    public static bool operator <(AnyDateTime left, System.DateTime right) =>
        left.CompareTo(right) < 0;

    public static bool operator >=(AnyDateTime left, System.DateTime right) =>
        left.CompareTo(right) >= 0;

    public static bool operator <=(AnyDateTime left, System.DateTime right) =>
        left.CompareTo(right) <= 0;


    public static bool operator ==(System.DateTime left, AnyDateTime right) =>
        left.Equals(right);

    public static bool operator !=(System.DateTime left, AnyDateTime right) =>
        !left.Equals(right);

    public static bool operator >(System.DateTime left, AnyDateTime right) =>
        left.CompareTo(right) > 0;

    public static bool operator <(System.DateTime left, AnyDateTime right) =>
        left.CompareTo(right) < 0;

    public static bool operator >=(System.DateTime left, AnyDateTime right) =>
        left.CompareTo(right) >= 0;

    public static bool operator <=(System.DateTime left, AnyDateTime right) =>
        left.CompareTo(right) <= 0;

    public static AnyDateTime operator +(AnyDateTime left, TimeSpan right) =>
        left.Add(right);

    public static AnyDateTime operator -(AnyDateTime left, TimeSpan right) =>
        left.Subtract(right);

    public static TimeSpan operator -(AnyDateTime left, AnyDateTime right) =>
        left.Difference(right);

    private static OneOf<AnyDateTime, UtcDateTime, System.DateTimeOffset> DetermineKind(
        string input,
        IFormatProvider? formatProvider,
        System.DateTimeOffset dtoDefault)
    {
        // Only text without an offset specifier parses to Unspecified kind, whatever the host zone.
        System.DateTime.TryParse(s: input,
                                 provider: formatProvider,
                                 styles: DateTimeStyles.AllowWhiteSpaces
                                       | DateTimeStyles.RoundtripKind,
                                 out var dt
        );
        if (dt.Kind == DateTimeKind.Unspecified)
            return new AnyDateTime(dtoDefault.DateTime);

        return dtoDefault.Offset == TimeSpan.Zero ?
            new UtcDateTime(dtoDefault) : dtoDefault;
    }

    /// <summary>
    /// Parse a <see langword="string" /> that
    /// takes form of date values
    /// given to 'constructors' of
    /// <see cref="AnyDateTime"/>
    /// / <see cref="System.DateTime"/> and, optionally,
    /// their time of day.
    /// </summary>
    /// <param name="input">
    /// Date, optional time of day and optional offset specifier.
    /// </param>
    /// <returns>
    /// One of the three supported date types found in this
    /// library, namely <see cref="AnyDateTime"/>,
    /// <see cref="UtcDateTime"/> or <see cref="System.DateTimeOffset"/>.
    /// <br/>
    /// <br/>
    /// Configured in a way to mimic <see cref="System.DateTime.Parse(string?)"/> or
    /// <see cref="System.DateTimeOffset.Parse(string?)"/> when executed against
    /// <see cref="CultureInfo.CurrentCulture"/> (for year values) and the
    /// respective behavior of <see cref="AnyDateTime(DateTime)"/>,
    /// <see cref="UtcDateTime(System.DateTime)"/>.
    /// </returns>
    public static OneOf<AnyDateTime, UtcDateTime, System.DateTimeOffset> Parse(string input)
    {
        // Parse assuming local time when the input specifies no offset.
        var dtoDefault =
            System.DateTimeOffset.Parse(input: input,
                                        formatProvider: CultureInfo.CurrentCulture,
                                        styles: DateTimeStyles.AllowWhiteSpaces
                                        );

        return DetermineKind(input, CultureInfo.CurrentCulture, dtoDefault);
    }

    /// <summary>
    /// Parse a <see langword="string" /> that
    /// takes form of date values
    /// given to 'constructors' of
    /// <see cref="AnyDateTime"/>
    /// / <see cref="System.DateTime"/> and, optionally,
    /// their time of day.
    /// </summary>
    /// <param name="input">
    /// Date, optional time of day and optional offset specifier.
    /// </param>
    /// <returns>
    /// One of the three supported date types found in this
    /// library, namely <see cref="AnyDateTime"/>,
    /// <see cref="UtcDateTime"/> or <see cref="System.DateTimeOffset"/>.
    /// <br/>
    /// <br/>
    /// Configured in a way to mimic <see cref="System.DateTime.Parse(string?)"/> or
    /// <see cref="System.DateTimeOffset.Parse(string?)"/> when executed against
    /// <see cref="CultureInfo.CurrentCulture"/> (for year values) and the
    /// respective behavior of <see cref="AnyDateTime(DateTime)"/>,
    /// <see cref="UtcDateTime(System.DateTime)"/>.
    /// </returns>
    /// <remarks>
    /// Uses <see cref="CultureInfo2.InvariantCultureWithIso8601"/> culture,
    /// which follows ISO 8601 (yyyy-MM-dd) formatting guidelines.
    /// </remarks>
    public static OneOf<AnyDateTime, UtcDateTime, System.DateTimeOffset> ParseInv(string input)
    {
        // Parse assuming local time when the input specifies no offset.
        var dtoDefault =
            System.DateTimeOffset.Parse(input: input,
                                        formatProvider: CultureInfo2.InvariantCultureWithIso8601,
                                        styles: DateTimeStyles.AllowWhiteSpaces
                                        );

        return DetermineKind(input, CultureInfo2.InvariantCultureWithIso8601, dtoDefault);
    }

    /// <inheritdoc cref="Parse(string)"/>
    public static bool TryParse(
        string                                               input,
        out OneOf<AnyDateTime ,UtcDateTime, System.DateTimeOffset> parsed
    ) =>
        TryParse(input: input, formatProvider: CultureInfo.CurrentCulture, out parsed);

    /// <param name="input"></param>
    /// <param name="parsed">
    /// One of the three supported date types found in this
    /// library, namely <see cref="AnyDateTime"/>,
    /// <see cref="UtcDateTime"/> or <see cref="System.DateTimeOffset"/>.
    /// <br/>
    /// <br/>
    /// Configured in a way to mimic <see cref="System.DateTime.Parse(string?)"/> or
    /// <see cref="System.DateTimeOffset.Parse(string?)"/> when executed against
    /// <see cref="CultureInfo.CurrentCulture"/> (for year values) and the
    /// respective behavior of <see cref="AnyDateTime(System.DateTime)" />,
    /// <see cref="UtcDateTime(System.DateTime)" />.
    /// </param>
    /// <inheritdoc cref="TryParse(string, out OneOf{AnyDateTime, UtcDateTime, DateTimeOffset} )"/>
    public static Nullable<OneOf<AnyDateTime ,UtcDateTime, System.DateTimeOffset>> TryParse(string input) =>

        TryParse(input: input, out var ret) ? ret : null;

    /// <summary>
    /// This is a convenience method to test whether a
    /// string is not completely unparsable.
    /// If in doubt, utilize, instead, the
    /// <see cref="TryParse(string, out OneOf{AnyDateTime,UtcDateTime,System.DateTimeOffset})"/>
    /// method when you plan to use the result value
    /// in further processing.
    /// </summary>
    /// <param name="input"></param>
    /// <inheritdoc cref="ParseInv(string)"/>
    public static bool TryParseInv(
        string                                               input,
        out OneOf<AnyDateTime ,UtcDateTime, System.DateTimeOffset> parsed
    ) =>
        TryParse(input: input, formatProvider: CultureInfo2.InvariantCultureWithIso8601, out parsed);

    /// <inheritdoc cref="ParseInv(string)" />
    public static Nullable<OneOf<AnyDateTime ,UtcDateTime, System.DateTimeOffset>>
        TryParseInv(string input) =>
        TryParseInv(input: input, out var ret)
        ? ret
        : default(OneOf<AnyDateTime, UtcDateTime, System.DateTimeOffset>?);


    /// <inheritdoc cref="Parse(string)"/>
    public static bool TryParse(
        string                                               input,
        IFormatProvider?                                     formatProvider,
        out OneOf<AnyDateTime ,UtcDateTime, System.DateTimeOffset> parsed
    )
    {
        // Parse assuming local time when the input specifies no offset.
        var r1 =
            System.DateTimeOffset.TryParse(input: input,
                                           formatProvider: formatProvider,
                                           styles: DateTimeStyles.AllowWhiteSpaces,
                                           out var dtoDefault
            );

        if (r1)
        {
            parsed = DetermineKind(input, formatProvider, dtoDefault);
            return true;
        }
        
        parsed = default;
        return false;
    }
    
    /// <param name="input"></param>
    /// <param name="formatProvider"></param>
    /// <param name="parsed">
    /// One of the three supported date types found in this
    /// library, namely <see cref="AnyDateTime"/>,
    /// <see cref="UtcDateTime"/> or <see cref="System.DateTimeOffset"/>.
    /// <br/>
    /// <br/>
    /// Configured in a way to mimic <see cref="System.DateTime.Parse(string?)"/> or
    /// <see cref="System.DateTimeOffset.Parse(string?)"/> when executed against
    /// <see cref="CultureInfo.CurrentCulture"/> (for year values) and the
    /// respective behavior of <see cref="AnyDateTime(DateTime)" />,
    /// <see cref="UtcDateTime(System.DateTime)" />.
    /// </param>
    /// <inheritdoc cref="TryParse(string, out OneOf{AnyDateTime,UtcDateTime,System.DateTimeOffset})"/>
    public static Nullable<OneOf<AnyDateTime ,UtcDateTime, System.DateTimeOffset>>
        TryParse(string input, IFormatProvider? formatProvider) =>
        TryParse(input: input, formatProvider: formatProvider, out var ret)
        ? ret
            : default(OneOf<AnyDateTime, UtcDateTime, System.DateTimeOffset>?);

    /// <summary>
    /// Parses a round-trip ("O") formatted string.
    /// </summary>
    public static Nullable<OneOf<AnyDateTime ,UtcDateTime, System.DateTimeOffset>>
        TryParseRoundtrip(string input) =>
        TryParseRoundtrip(input: input, out var parsedDateTime) ? parsedDateTime : null;

    /// <inheritdoc cref="TryParseRoundtrip(string)"/>
    public static bool TryParseRoundtrip(
        string input,
        out OneOf<AnyDateTime ,UtcDateTime, System.DateTimeOffset> parsed
    )
    {
        if (System.DateTimeOffset.TryParseExact(input: input,
                                                format: "O",
                                                formatProvider: CultureInfo2.InvariantCultureWithIso8601,
                                                styles: DateTimeStyles.RoundtripKind,
                                                out var dateTimeOffset))
        {
            if (System.DateTime.TryParseExact(input,
                                              "O",
                                              CultureInfo2.InvariantCultureWithIso8601,
                                              DateTimeStyles.RoundtripKind,
                                              out var dateTime) &&
                dateTime.Kind == DateTimeKind.Unspecified)
            {
                parsed = new AnyDateTime(dateTime);
                return true;
            }

            else if (dateTimeOffset.Offset == System.TimeSpan.Zero)
            {
                parsed = new UtcDateTime(dateTimeOffset);
                return true;
            }

            parsed = dateTimeOffset;
            return true;
        }

        parsed = default;
        return false;
    }

    /// <param name="conversionType"></param>
    /// <param name="provider"></param>
    /// <summary>
    /// Conversion to <see langword="string" /> yields the
    /// round-trip ("O") format.
    /// </summary>
    /// <inheritdoc cref="IConvertible.ToType(Type, IFormatProvider)"/>
    object IConvertible.ToType(Type conversionType, IFormatProvider? provider) =>
        conversionType == typeof(string)  ? this.DateTime.FmtInv("O") :
        conversionType == typeof(System.DateTime)      ? this.DateTime :
        conversionType == typeof(AnyDateTime)  ? this :
        conversionType == typeof(Date) ? this.Date :
        ((IConvertible)this.DateTime).ToType(conversionType, provider);

    TypeCode IConvertible.GetTypeCode() => TypeCode.Object;

    System.DateTime IConvertible.ToDateTime(IFormatProvider? provider) => DateTime;
    bool IConvertible.ToBoolean(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToBoolean(provider);

    byte IConvertible.ToByte(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToByte(provider);

    char IConvertible.ToChar(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToChar(provider);

    decimal IConvertible.ToDecimal(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToDecimal(provider);

    double IConvertible.ToDouble(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToDouble(provider);

    short IConvertible.ToInt16(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToInt16(provider);

    int IConvertible.ToInt32(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToInt32(provider);

    long IConvertible.ToInt64(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToInt64(provider);

    sbyte IConvertible.ToSByte(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToSByte(provider);

    float IConvertible.ToSingle(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToSingle(provider);

    ushort IConvertible.ToUInt16(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToUInt16(provider);

    uint IConvertible.ToUInt32(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToUInt32(provider);

    ulong IConvertible.ToUInt64(IFormatProvider? provider) =>
        ((IConvertible)this.DateTime).ToUInt64(provider);

    /// <inheritdoc cref="System.Runtime.Serialization.ISerializable.GetObjectData" />
    void System.Runtime.Serialization.ISerializable.GetObjectData(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context
    )
    {
        if (info == null)
        {
            throw new ArgumentNullException(nameof(info));
        }

        info.AddValue("DateTime", this.DateTime);
    }
    private AnyDateTime(
        System.Runtime.Serialization.SerializationInfo serializationInfo,
        System.Runtime.Serialization.StreamingContext streamingContext)
    {
        if (serializationInfo == null)
        {
            throw new ArgumentNullException(nameof(serializationInfo));
        }

        dateTimeValue = serializationInfo.GetDateTime("DateTime");
    }
}
