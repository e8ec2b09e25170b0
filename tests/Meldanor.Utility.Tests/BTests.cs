/*
 * Checks the binary reader and writer extensions (big-endian integers, 7-bit variable-length
 * integers, C strings, Pascal strings and length-prefixed strings), the money, currency and
 * percent types, lenient parsers for numbers, booleans, enums, query strings, IP addresses and
 * dates, and assorted numeric, comparison, identity and value-cast helpers. Binary tests write
 * into memory through a small helper and read back through a reader built over the same bytes, so
 * each format is checked both as exact bytes and as a round trip. Tests that depend on culture set
 * the current culture first or pass one in.
 */
using System.Collections.Specialized;
using System.Globalization;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using Meldanor.Utility.CollectionAdapters;
using Meldanor.Utility.Internal;

#pragma warning disable CS0618 // IntegerExtensions and FloatingPointComparisons are [Obsolete]

namespace Meldanor.Utility.Tests
{
    public class BTests
    {
        /// <summary>
        /// Cached culture used wherever a test needs en-US currency symbols, group separators or
        /// decimal points.
        /// </summary>
        private static readonly CultureInfo EnUS = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Disposing the writer flushes its buffered output before ToArray. leaveOpen keeps the
        /// memory stream usable after the writer is disposed.
        /// </summary>
        private static byte[] Bytes(Action<BinaryWriter2> write)
        {
            var ms = new MemoryStream();
            using (var w = new BinaryWriter2(ms, leaveOpen: true)) write(w);
            return ms.ToArray();
        }

        private static BinaryReader2 Reader(byte[] bytes) => new BinaryReader2(bytes);

        /// <summary>
        /// Writes the value to memory and reads it back through the same serializer. The stream is
        /// rewound before reading, or the read would start at the end.
        /// </summary>
        private static T RoundTripDataContract<T>(T value)
        {
            var dcs = new DataContractSerializer(typeof(T));
            var ms = new MemoryStream();
            dcs.WriteObject(ms, value);
            ms.Position = 0;
            return (T)dcs.ReadObject(ms)!;
        }

        [Fact]
        public void B1_BigEndian()
        {
            // The most significant byte comes first: 0x12345678 becomes 12 34 56 78.
            Assert.Equal(new byte[] { 0x12, 0x34, 0x56, 0x78 }, Bytes(w => w.WriteBigEndian(0x12345678)));

            // Several values are written one after another and read back in the same order, so
            // each read must consume exactly its own width (4 or 8 bytes). The -2 and the high-bit
            // ulong check sign handling.
            var bytes = Bytes(w => { w.WriteBigEndian(-2); w.WriteBigEndian(0x0102030405060708L); w.WriteBigEndian(0xF102030405060708UL); });
            var r = Reader(bytes);
            Assert.Equal(-2, r.ReadBigEndianInt32());
            Assert.Equal(0x0102030405060708L, r.ReadBigEndianInt64());
            Assert.Equal(0xF102030405060708UL, r.ReadBigEndianUInt64());

            // The null-argument checks report the parameter names "writer" and "reader" for these
            // methods, and "w" and "r" for the variable-length ones below.
            Assert.Equal("writer", Assert.Throws<ArgumentNullException>(() => ((BinaryWriter)null!).WriteBigEndian(1)).ParamName);
            Assert.Equal("reader", Assert.Throws<ArgumentNullException>(() => ((BinaryReader)null!).ReadBigEndianInt32()).ParamName);
        }

        [Fact]
        public void B2_VarInt()
        {
            // 300 is 0b1_0010_1100. The low seven bits 0x2C get the continuation bit, giving 0xAC,
            // and the remaining 2 follows as the last byte.
            Assert.Equal(new byte[] { 0xAC, 0x02 }, Bytes(w => w.Write7BitEncodedUInt64(300UL)));
            // The signed encoding of -100 is pinned to these two bytes. Writing long.MinValue and
            // long.MaxValue then reading them back checks the extremes.
            Assert.Equal(new byte[] { 0xE4, 0x01 }, Bytes(w => w.Write7BitEncodedSignedInt64(-100L)));

            var r = Reader(Bytes(w => { w.Write7BitEncodedSignedInt64(long.MinValue); w.Write7BitEncodedSignedInt64(long.MaxValue); }));
            Assert.Equal(long.MinValue, r.Read7BitEncodedSignedInt64());
            Assert.Equal(long.MaxValue, r.Read7BitEncodedSignedInt64());

            Assert.Equal("w", Assert.Throws<ArgumentNullException>(() => ((BinaryWriter)null!).Write7BitEncodedUInt64(1)).ParamName);
            Assert.Equal("r", Assert.Throws<ArgumentNullException>(() => ((BinaryReader)null!).Read7BitEncodedSignedInt64()).ParamName);
            // A 64-bit value needs at most ten 7-bit groups, so eleven bytes that all have the
            // continuation bit set are rejected as malformed.
            Assert.Throws<FormatException>(() => Reader(Enumerable.Repeat((byte)0xFF, 11).ToArray()).Read7BitEncodedUInt64());
        }

        [Fact]
        public void B3_VarIntLength()
        {
            // 128 needs eight bits, so it takes two 7-bit groups. -1 as a 32-bit value has all 32
            // bits set, which takes five groups.
            Assert.Equal(2, BinaryVarInt.GetVarUInt32Length(128));
            Assert.Equal(5, BinaryVarInt.GetVarInt32Length(-1));
            // With the signed encoding, 63 fits in one byte but -64 needs two.
            Assert.Equal(1, BinaryVarInt.GetSignedVarInt64Length(63));
            Assert.Equal(2, BinaryVarInt.GetSignedVarInt64Length(-64));

            // The predicted length must match what the writer actually produces for the largest
            // value.
            Assert.Equal(Bytes(w => w.Write7BitEncodedUInt64(ulong.MaxValue)).Length, BinaryVarInt.GetVarUInt64Length(ulong.MaxValue));
        }

        [Fact]
        public void B4_BinaryStrings()
        {
            // A C string is the UTF-8 bytes followed by a single zero terminator, which is why
            // text with an embedded NUL is rejected below.
            Assert.Equal(new byte[] { 0x61, 0x62, 0x00 }, Bytes(w => w.WriteNonNullCString("ab")));

            var p16 = Bytes(w => w.WriteNonNullPascal16String("hello"));
            // Pascal16 puts a two-byte little-endian length (5, 0) before the bytes of the string.
            Assert.Equal(new byte[] { 5, 0, 0x68, 0x65, 0x6C, 0x6C, 0x6F }, p16);
            Assert.Equal("hello", Reader(p16).ReadNonNullPascal16String());

            // A nullable length-prefixed string writes 0 for null. A present value writes 1, then
            // its length, then its bytes, which gives 1, 2, 'h', 'i'. The byte-array reader uses
            // the same layout: 1, length 3, then three bytes.
            Assert.Equal(new byte[] { 0, 1, 2, 0x68, 0x69 }, Bytes(w => { w.WriteNullableVarLengthPrefixedString(null!); w.WriteNullableVarLengthPrefixedString("hi"); }));
            Assert.Equal(new byte[] { 1, 2, 3 }, new BinaryReader2(new byte[] { 1, 3, 1, 2, 3 }).ReadNullVarLengthPrefixedBytes());

            Assert.Throws<ArgumentException>(() => Bytes(w => w.WriteNonNullCString("a\0b")));
            // A negative length is out of range. A Pascal16 prefix of 5 followed by only one byte
            // ends the stream early and raises IOException.
            Assert.Throws<ArgumentOutOfRangeException>(() => Reader(new byte[] { 1 }).ReadRawString(-1));
            Assert.Throws<IOException>(() => Reader(new byte[] { 5, 0, 0x68 }).ReadNonNullPascal16String());
        }

        [Fact]
        public void B4_PascalPrefixCountsBytes()
        {
            // The prefix counts UTF-8 bytes, not chars: "é" is one char but two bytes (C3 A9), so
            // the prefix is 2.
            var p8 = Bytes(w => w.WriteNonNullPascal8String("é"));
            Assert.Equal(new byte[] { 2, 0xC3, 0xA9 }, p8);
            Assert.Equal("é", Reader(p8).ReadNonNullPascal8String());

            // The byte written after the string is read back intact, which shows the reader
            // consumed exactly the prefixed number of bytes even though the text holds multi-byte
            // characters.
            var r = Reader(Bytes(w => { w.WriteNonNullPascal16String("héllo wörld"); w.Write((byte)7); }));
            Assert.Equal("héllo wörld", r.ReadNonNullPascal16String());
            Assert.Equal(7, r.ReadByte());

            // 200 chars but 400 bytes: over the Pascal8 limit.
            Assert.Throws<ArgumentException>(() => Bytes(w => w.WriteNonNullPascal8String(new string('é', 200))));
        }

        [Fact]
        public void B4_ReadRawStringCountsBytes()
        {
            // ReadRawString takes a byte count: 100 'é' chars are 200 bytes, and the extra "a"
            // makes 201.
            var e100 = new string('é', 100);
            Assert.Equal(e100, Reader(Encoding.UTF8.GetBytes(e100)).ReadRawString(200));
            Assert.Equal("a" + e100, Reader(Encoding.UTF8.GetBytes("a" + e100)).ReadRawString(201));
        }

        [Fact]
        public void B5_Money()
        {
            CultureInfo.CurrentCulture = EnUS;
            // 1.10 plus 2.205 is 3.305, which is shown as $3.31 to two decimals.
            Assert.Equal("$3.31", (Money.USD(1.10m) + Money.USD(2.205m)).ToString());
            Assert.Equal("$1,234.50", Money.USD(1234.5m).ToString());
            // Yen has no decimal digits, so 1234.5 is shown as ¥1,235. A code missing from the
            // built-in table is shown as the number followed by the code.
            Assert.Equal("¥1,235", new Money(1234.5m, KnownIsoCurrency.JPY).ToString());
            Assert.Equal("-5.00 XYZ", new Money(-5m, "XYZ").ToString());
            Assert.Equal("£2.00", 2m.ToMoney(KnownIsoCurrency.GBP).ToString(EnUS));
            // Comparing different currencies does not go by amount alone, since 1000 CAD sorts
            // before 1 USD here, whereas adding two different currencies throws.
            Assert.True(Money.CAD(1000m) < Money.USD(1m));
            Assert.Equal("dollar", Money.USD(1m).CurrencyName);
            Assert.Equal("United States dollar", Money.USD(1m).CurrencyFullName);
            Assert.Equal(Money.EUR(3m), RoundTripDataContract(Money.EUR(3m)));

            Assert.Throws<ArgumentException>(() => Money.USD(1m) + Money.EUR(1m));
            // A two-letter code is rejected with a message about length. A null code throws, and a
            // lowercase code is refused both by the constructor and by the validity check.
            Assert.Contains("2 chars", Assert.Throws<ArgumentException>(() => new Money(1m, "US", "$")).Message);
            Assert.Throws<ArgumentNullException>(() => new Money(1m, null!, "$"));
            Assert.Throws<ArgumentNullException>(() => new Money(1m, (string)null!));
            Assert.Throws<ArgumentException>(() => new Money(1m, "usd"));
            Assert.False(Money.IsValidIso4217Code("usd", "code", out _));
        }

        [Fact]
        public void B5_MoneyFormatsThroughNumberFormatInfo()
        {
            // Passing only a NumberFormatInfo to string.Format is still enough for Money to pick
            // up the culture's currency layout.
            Assert.Equal("$12.50", string.Format(EnUS.NumberFormat, "{0}", Money.USD(12.5m)));
            Assert.Equal("¥1,235", string.Format(EnUS.NumberFormat, "{0}", new Money(1234.5m, KnownIsoCurrency.JPY)));
        }

        [Fact]
        public void B5_MoneyFormatCacheKeysOnCultureName()
        {
            var akGH = CultureInfo.GetCultureInfo("ak-GH");
            var afNA = CultureInfo.GetCultureInfo("af-NA");
            // Formats once with a different culture beforehand, so the af-NA result below must be
            // built for af-NA and not reused from ak-GH.
            Money.USD(1m).ToString(akGH);
            var nf = (NumberFormatInfo)afNA.NumberFormat.Clone();
            nf.CurrencySymbol = "$";
            // The expected text is af-NA's own currency format with the symbol replaced by "$".
            Assert.Equal(1234.5m.ToString("C", nf), Money.USD(1234.5m).ToString(afNA));
        }

        [Fact]
        public void B6_Currencies()
        {
            // The lookup by ISO code works with a lowercase key.
            var usd = CurrenciesDatabase.CurrenciesByIsoCode["usd"];
            Assert.Equal(("$", "dollar", "United States dollar", true), (usd.Symbol, usd.Name, usd.FullName, usd.IsBuiltIn));
            Assert.Equal(0, CurrenciesDatabase.DefaultByEnum[KnownIsoCurrency.JPY].DecimalDigits);
            Assert.Equal("¤", CurrenciesDatabase.UnknownCurrencySymbol);

            // 13 decimal digits is out of range, and so are a blank name and a lowercase code.
            Assert.Throws<ArgumentOutOfRangeException>(() => new CurrencyInfo("XAU", "Gold", "Au", null, 13));
            Assert.Throws<ArgumentException>(() => new CurrencyInfo("XAU", " ", "Au", null, 2));
            Assert.Throws<ArgumentException>(() => new CurrencyInfo("usd", "Gold", "Au", null, 2));
        }

        [Fact]
        public void B7_Percent()
        {
            CultureInfo.CurrentCulture = EnUS;
            // The default format shows two decimals of the percentage, and ToStringP0 shows none.
            Assert.Equal("12.34%", new Percent(0.1234).ToString());
            Assert.Equal("12%", new Percent(0.1234).ToStringP0());
            // These two values count as equal under ==, yet > still orders them, so equality
            // allows a small difference that ordering does not.
            Assert.True(new Percent(0.123454) == new Percent(0.123449));
            Assert.True(new Percent(0.123454) > new Percent(0.123449));
            // Constants convert implicitly to double as the plain fraction, so 10% is 0.1.
            double d = Percent.P010_00;
            Assert.Equal(0.1, d);
            Assert.Equal(new Percent(0.25), RoundTripDataContract(new Percent(0.25)));

            Assert.Throws<ArgumentNullException>(() => ((ISerializable)new Percent(0.5)).GetObjectData(null!, default));
        }

        [Fact]
        public void B8_ParseNumbers()
        {
            CultureInfo.CurrentCulture = EnUS;
            // The current-culture parser accepts group separators and the invariant one does not.
            // ToInt32 gives null for this text while NullableInt32 parses it.
            Assert.Equal(1234, Parse.Int32("1,234"));
            Assert.Throws<FormatException>(() => Parse.Int32Inv("1,234"));
            Assert.Null(Parse.ToInt32("1,234"));
            Assert.Equal(1234, Parse.NullableInt32("1,234"));
            Assert.True("12.5".TryParseNumber(out decimal d));
            Assert.Equal(12.5m, d);

            Assert.Throws<ArgumentNullException>(() => Parse.Int32(null!));
        }

        [Fact]
        public void B9_DecOrHex()
        {
            // Hex is accepted with either a 0x or a &h prefix, and the same prefix works in the
            // Try overload for byte.
            Assert.Equal(31, Parse.Int32DecOrHexInv("0x1F"));
            Assert.Equal(255, Parse.Int32DecOrHexInv("&hFF"));
            Assert.True("0xFF".TryParseInteger(out byte b));
            Assert.Equal(255, b);
            Assert.Equal(42L, "42".TryParseInteger());

            Assert.Throws<ArgumentNullException>(() => Parse.Int32DecOrHexInv(null!));
            // The Try overload returns false for null input, while the Parse method throws.
            Assert.False(((string)null!).TryParseInteger(out int _));
        }

        [Fact]
        public void B10_CurrencyAmounts()
        {
            // Parentheses mark a negative amount, so ($5.00) becomes -5.00. The en-GB variant
            // accepts the pound sign and group separators.
            Assert.Equal(-5.00m, Parse.DecimalCurrencyENUS("($5.00)"));
            Assert.Equal(1234.50m, Parse.DecimalCurrencyENGB("£1,234.50"));
            Assert.Null(Parse.NullableDecimalCurrencyENUS("abc"));
            Assert.True("$7.25".TryParseCurrency(EnUS, out decimal c));
            Assert.Equal(7.25m, c);

            Assert.Throws<ArgumentNullException>(() => Parse.DecimalCurrencyENUS(null!));
        }

        [Fact]
        public void B11_Booleans()
        {
            // Besides true and false, words and numbers such as Y, -1 and off are recognised, and
            // text not in that set throws or gives null.
            Assert.True(Parse.Boolean("Y"));
            Assert.True(Parse.Boolean("-1"));
            Assert.True(Boolean2.TryParse("off", out bool off) && !off);
            Assert.Null(Parse.NullableBoolean("maybe"));
            // Match takes the null, true and false results in that order. The delegate overload
            // throws when any delegate is null, even one that would not be called.
            Assert.Equal("n", ((bool?)null).Match("n", "t", "f"));
            Assert.Equal("t", ((bool?)true).Match(() => "n", () => "t", () => "f"));
            Assert.Null(((bool?)null).Match((string?)null, () => "t", () => "f"));

            Assert.Throws<FormatException>(() => Parse.Boolean("maybe"));
            Assert.Throws<ArgumentNullException>(() => ((bool?)true).Match(() => "n", null!, () => "f"));
        }

        [Fact]
        public void B12_Enums()
        {
            // EnumCI ignores case. Enum takes numeric text but needs the name's exact case.
            Assert.Equal(DayOfWeek.Monday, Parse.EnumCI<DayOfWeek>("monday"));
            Assert.Equal(DayOfWeek.Monday, Parse.Enum<DayOfWeek>("1"));
            Assert.Null(Parse.NullableEnum<DayOfWeek>(null!));

            Assert.Throws<FormatException>(() => Parse.Enum<DayOfWeek>("monday"));
        }

        [Fact]
        public void B13_QueryString()
        {
            // A leading '?' is skipped, %20 is decoded, and a key with no '=' maps to an empty
            // string.
            var q = Parse.QueryString("?a=1&b=x%20y&c");
            Assert.Equal(("1", "x y", ""), (q["a"], q["b"], q["c"]));
            // Empty input gives an empty collection, but whitespace-only input or a pair with two
            // '=' signs is malformed.
            Assert.Empty(Parse.QueryString(""));

            Assert.Throws<FormatException>(() => Parse.QueryString("a=b=c"));
            Assert.False(Parse.TryParseQueryString("a=b=c", out NameValueCollection _));
            Assert.Throws<FormatException>(() => Parse.QueryString("  "));
            Assert.Throws<ArgumentNullException>(() => Parse.TryParseQueryString((TextReader)null!, out NameValueCollection _));
        }

        [Fact]
        public void B13_QueryStringDecodesPlus()
        {
            // A '+' in a value is decoded as a space.
            Assert.Equal("a b", Parse.QueryString("d=a+b")["d"]);
        }

        [Fact]
        public void B14_IpAndDates()
        {
            Assert.Equal(IPAddress.Loopback, Parse.ToIPAddress("127.0.0.1"));
            Assert.Equal(new DateTime(2024, 1, 31), Parse.ToDateTimeInvariant("2024-01-31", "yyyy-MM-dd"));

            // Failed parses give null, false or the type's MinValue instead of throwing.
            Assert.Null(Parse.ToIPAddress("not an ip"));
            Assert.False(Parse.ToIPAddress("not an ip", out _));
            Assert.Equal(DateTime.MinValue, Parse.ToDateTimeInvariant("31/01/2024", "yyyy-MM-dd"));
            Assert.Equal(DateTimeOffset.MinValue, Parse.ToDateTimeOffsetInvariant("31/01/2024", "yyyy-MM-dd"));
        }

        [Fact]
        public void B15_NumericExtensions()
        {
            // The base argument picks the digit system. Base 3 is not accepted.
            Assert.Equal("11111111", 255.ToString(2));
            Assert.Equal(new string('1', 16), ((sbyte)-1).ToString(2));
            // The default midpoint rule rounds 2.5 to the even neighbour 2, and AwayFromZero gives
            // 3. NaN has no integer value and throws.
            Assert.Equal(2, 2.5.ToInt32Round());
            Assert.Equal(3, 2.5m.ToInt32Round(MidpointRounding.AwayFromZero));

            Assert.Throws<ArgumentOutOfRangeException>(() => double.NaN.ToInt32Round());
            Assert.Throws<ArgumentException>(() => 255.ToString(3));
        }

        [Fact]
        public void B15_UInt64InBase10()
        {
            // The largest ulong must keep every digit in base 10 and show as sixteen 'f' in base
            // 16.
            Assert.Equal("18446744073709551615", ulong.MaxValue.ToString(10));
            Assert.Equal(new string('f', 16), ulong.MaxValue.ToString(16));
        }

        [Fact]
        public void B16_Math2()
        {
            // The arguments are min, value, max: 15 clamped to 0..10 gives 10, and a min above the
            // max throws.
            Assert.Equal(10, Math2.Clamp(0, 15, 10));
            // A null operand gives null for Min, but Max returns the other operand.
            Assert.Null(Math2.Min<int>(null, 5));
            Assert.Equal(5, Math2.Max<int>(null, 5));
            Assert.Equal(DayOfWeek.Monday, Math2.MinEnum(DayOfWeek.Friday, DayOfWeek.Monday));
            Assert.Equal(9, Math2.Max(3, 9, 1));

            Assert.Throws<ArgumentOutOfRangeException>(() => Math2.Clamp(10, 5, 0));
            // NaN cannot be rounded, and 1e12 is larger than an int can hold.
            Assert.Throws<ArgumentException>(() => Math2.Ceiling(double.NaN));
            Assert.Throws<OverflowException>(() => Math2.Floor(1e12));
        }

        [Fact]
        public void B17_Integer()
        {
            Assert.Equal(5, Integer.Add(2, 3));
            Assert.Equal(7L, Integer.ToInt64((byte)7));

            // AddChecked throws on overflow.
            Assert.Throws<OverflowException>(() => Integer.AddChecked(int.MaxValue, 1));
        }

        [Fact]
        public void B18_IsOneOf()
        {
            Assert.True(5.IsOneOf(1, 2, 5));
            Assert.False("b".IsOneOf("a", "c"));
            Assert.True(DayOfWeek.Monday.IsOneOf(DayOfWeek.Sunday, DayOfWeek.Monday));

            // A null candidate array throws instead of returning false.
            Assert.Throws<ArgumentNullException>(() => 5.IsOneOf((int[])null!));
        }

        [Fact]
        public void B19_Fmt()
        {
            CultureInfo.CurrentCulture = EnUS;
            // Fmt follows the current culture, so de-DE gives a comma, while FmtInv always gives a
            // point. A null nullable gives null.
            Assert.Equal("1234.5", 1234.5.Fmt());
            CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            Assert.Equal("1234,5", 1234.5.Fmt());
            Assert.Equal("1234.5", 1234.5.FmtInv());

            Assert.Null(((int?)null).Fmt());
        }

        /// <summary>
        /// Converter that always succeeds with 5, to check the out-parameter extension forwards to
        /// it.
        /// </summary>
        private sealed class FiveConverter : ITryConvertTo<int>
        {
            public int TryConvert(out bool success) { success = true; return 5; }
        }

        /// <summary>
        /// Reports a null Identity, which Is must refuse.
        /// </summary>
        private sealed class NullIdentity : IAm
        {
            public object Identity => null!;
        }

        [Fact]
        public void B20_IdentityAndTryConvert()
        {
            var list = new List<int> { 1 };
            // Is compares the Identity of each side, so two adapters over the same list match,
            // while adapters over two lists with equal contents do not.
            Assert.True(new ReadOnlyListToListAdapter<int>(list).Is(new ReadOnlyListToListAdapter<int>(list)));
            Assert.False(new ReadOnlyListToListAdapter<int>(list).Is(new ReadOnlyListToListAdapter<int>(new List<int> { 1 })));
            Assert.True(new FiveConverter().TryConvert(out int v));
            Assert.Equal(5, v);

            // Comparing objects whose Identity is null throws InvalidOperationException. Null
            // converters throw ArgumentNullException, with the two-type one naming "converter".
            Assert.Throws<InvalidOperationException>(() => new NullIdentity().Is(new NullIdentity()));
            Assert.Throws<ArgumentNullException>(() => ((ITryConvertTo<int>)null!).TryConvert(out int _));
            Assert.Equal("converter", Assert.Throws<ArgumentNullException>(() => ((ITryConverter<string, int>)null!).TryConvert("x", out int _)).ParamName);
        }

        [Fact]
        public void B21_Equal4DP()
        {
            // Values within the tolerance compare equal, as do two NaNs. Opposite infinities do
            // not, and neither does NaN against a number.
            Assert.True(FloatingPointComparisons.Equal4DP(1.0, 1.00001));
            Assert.True(FloatingPointComparisons.Equal4DP(double.NaN, double.NaN));
            Assert.False(FloatingPointComparisons.Equal4DP(double.PositiveInfinity, double.NegativeInfinity));
            Assert.False(FloatingPointComparisons.Equal4DP(double.NaN, 1.0));
        }

        [Fact]
        public void B21_Equal4DPToleranceIsFourPlaces()
        {
            // A difference of 0.05 is outside the tolerance.
            Assert.False(FloatingPointComparisons.Equal4DP(1.0, 1.05));
        }

        /// <summary>
        /// A and B are both four bytes, and C is eight bytes.
        /// </summary>
        private struct A { public int X; }
        private struct B { public int Y; }
        private struct C { public long Z; }

        [Fact]
        public void B22_ValueCast()
        {
            // Same-size structs are reinterpreted bit for bit, so X = 7 reads back as Y = 7.
            Assert.Equal(7, UnsafeValueCasts<A, B>.Convert(new A { X = 7 }).Y);

            // The size mismatch is detected when the generic type is first initialised, so the
            // InvalidOperationException comes wrapped in TypeInitializationException.
            var ex = Assert.Throws<TypeInitializationException>(() => UnsafeValueCasts<A, C>.Convert(new A { X = 7 }));
            Assert.IsType<InvalidOperationException>(ex.InnerException);
        }

        [Fact]
        public void B23_Base16ParseOptions()
        {
            // Combining the two prefix flags gives 9, which fixes their numeric values in place.
            Assert.Equal(9, (int)(Base16ParseOptions.AllowHexPrefix | Base16ParseOptions.AllowBasicPrefix));
        }
    }
}
