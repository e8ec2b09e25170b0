/*
 * Stores a percentage as a fraction in one double, where 1.0 is 100 percent (see P100_00). It
 * converts to and from float, double and decimal. Equality and hashing round to
 * hundred-thousandths, while ordering uses the raw double. Serialization writes the single double
 * under one key.
 */
using System;
using System.Runtime.Serialization;

namespace Meldanor.Utility
{
    [Serializable]
    public readonly struct Percent : IEquatable<Percent>, IComparable<Percent>, IFormattable, ISerializable
    {
        /// <summary>Implicit conversion operator from Percent to <see langword="float"/> jettisoning any extra precision in this instance.</summary>
        public static implicit operator float(Percent self) => self.AsSingle;
        /// <summary>Implicit conversion operator from Percent to <see langword="double"/> jettisoning any extra precision in this instance.</summary>
        public static implicit operator double(Percent self) => self.AsDouble;
        /// <summary>Implicit conversion operator from Percent to <see langword="decimal"/> jettisoning any extra precision in this instance.</summary>
        public static implicit operator decimal(Percent self) => self.AsDecimal;

        /// <summary>Implicit conversion operator from <see langword="float"/> to Percent.</summary>
        public static implicit operator Percent(float sglValue) => new Percent(sglValue);
        /// <summary>Implicit conversion operator from <see langword="double"/> to Percent.</summary>
        public static implicit operator Percent(double dblValue) => new Percent(dblValue);
        /// <summary>Implicit conversion operator from <see langword="decimal"/> to Percent.</summary>
        public static implicit operator Percent(decimal decValue) => new Percent(decValue);

        public Percent(float  sglValue) => AsDouble = sglValue;
        public Percent(double dblValue) => AsDouble = dblValue;
        /// <summary>
        /// Converting from decimal can lose digits beyond what a double holds.
        /// </summary>
        public Percent(decimal decValue) => AsDouble = decimal.ToDouble(decValue);
        public double AsDouble { get; }
        public float  AsSingle => (float) AsDouble;
        /// <summary>
        /// The decimal-from-double constructor keeps at most 15 significant digits. It throws
        /// OverflowException for NaN, infinity or magnitudes too large for decimal.
        /// </summary>
        public decimal AsDecimal => new decimal(AsDouble);
        public override string ToString() => AsDouble.Fmt("P2");
        public string ToStringP0() => AsDouble.Fmt("P0");
        /// <summary>
        /// Goes straight to double formatting, so a "P" format here scales the fraction by 100.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider) => AsDouble.ToString(format, formatProvider);
        public override bool Equals(object? obj) => obj is Percent asThisType && Equals(asThisType);
        /// <summary>
        /// Two values are equal when they round to the same hundred-thousandth. For example,
        /// 0.123454 gives 12345.4, which rounds to 12345, and 0.123449 gives 12344.9, which also
        /// rounds to 12345, so they are equal.
        /// </summary>
        public bool Equals(Percent other) => AsPercOf_100_000 == other.AsPercOf_100_000;
        public override int GetHashCode() => AsPercOf_100_000.GetHashCode();
        public static bool operator ==(Percent left, Percent right) => left.Equals(right);
        public static bool operator !=(Percent left, Percent right) => !left.Equals(right);
        /// <summary>
        /// Math.Round uses round-half-to-even by default, so 0.000025 gives 2.5, which rounds to 2,
        /// not 3.
        /// </summary>
        public int AsPercOf_100_000 => (int) Math.Round(100000 * AsDouble);
        public int AsPercOf__10_000 => (int) Math.Round( 10000 * AsDouble);
        public int AsPercOf___1_000 => (int) Math.Round(  1000 * AsDouble);
        public int AsPercOf_____100 => (int) Math.Round(   100 * AsDouble);
        /// <summary>
        /// Ordering compares the unrounded doubles, not the rounded values used for equality.
        /// </summary>
        public int CompareTo(Percent other) => AsDouble.CompareTo(other.AsDouble);
        public static bool operator < (Percent left, Percent right) => left.AsDouble <  right.AsDouble;
        public static bool operator <=(Percent left, Percent right) => left.AsDouble <= right.AsDouble;
        public static bool operator > (Percent left, Percent right) => left.AsDouble >  right.AsDouble;
        public static bool operator >=(Percent left, Percent right) => left.AsDouble >= right.AsDouble;
        /// <summary>
        /// Each name gives a percentage written as the fraction it stands for, such as P001_00 =
        /// 0.01, which is 1 percent.
        /// </summary>
        public static Percent P100_00 { get; } = new Percent(1d);
        public static Percent P010_00 { get; } = new Percent(0.1);
        public static Percent P001_00 { get; } = new Percent(0.01);
        public static Percent P000_10 { get; } = new Percent(0.001);
        public static Percent P000_01 { get; } = new Percent(0.0001);
        public static Percent P000_00 { get; } = new Percent(0d);

        void ISerializable.GetObjectData(SerializationInfo? info, StreamingContext context)
        {
            if (info is null)
                throw new ArgumentNullException(nameof(info));

            // The "Percent" key must match the one read in the private constructor below.
            info.AddValue("Percent",   AsDouble);
        }

        private Percent(SerializationInfo? serializationInfo, StreamingContext streamingContext)
        {
            if (serializationInfo is null)
                throw new ArgumentNullException(nameof(serializationInfo));

            var dblValue  = serializationInfo.GetDouble("Percent");

            AsDouble = dblValue;
        }
    }
}
