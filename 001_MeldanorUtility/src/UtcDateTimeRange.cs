/*
 * Represents a half-open span of UTC instants from Lower up to but not including UpperExcl, and
 * the constructor requires UpperExcl to lie strictly after Lower. Length is their difference as a
 * TimeSpan, and the implicit conversion hands out that same duration. Equality, hashing and the
 * operators use only the two bounds.
 */
using System;

namespace Meldanor.Utility
{
    public readonly struct UtcDateTimeRange : IRange<UtcDateTime>, IEquatable<UtcDateTimeRange>
    {
        /// <summary>
        /// For a constructed value the resulting TimeSpan is always positive, because the
        /// constructor refuses equal or reversed bounds.
        /// </summary>
        public static implicit operator TimeSpan(UtcDateTimeRange self) => self.Length;

        public UtcDateTimeRange(UtcDateTime lower, UtcDateTime upperExcl)
        {
            // Unlike DateRange, there is no lowest allowed instant; only the order of the bounds
            // is checked.
            if (upperExcl <= lower)
                throw new ArgumentOutOfRangeException(nameof(upperExcl), upperExcl, $"Exclusive upper-bound value must be greater than the inclusive lower-bound value.");

            this.Lower = lower;
            this.UpperExcl = upperExcl;
        }

        public UtcDateTime Lower { get; }

        public UtcDateTime UpperExcl { get; }

        public TimeSpan Length => this.UpperExcl - this.Lower;

        public UtcDateTime From => this.Lower;

        public UtcDateTime To => this.UpperExcl;

        #region Equality overloads:

        public override Boolean Equals(Object obj)
        {
            // Only a boxed UtcDateTimeRange matches; other IRange<UtcDateTime> types need the
            // typed overloads below.
            if (obj is UtcDateTimeRange other) return this.Equals(other);
            return false;
        }

        public Boolean Equals(UtcDateTimeRange other) =>
            this.Lower == other.Lower
            &&
            this.UpperExcl == other.UpperExcl;

        public override Int32 GetHashCode()
        {
            Int32 hash = 229471824;
            unchecked
            {
                hash = hash * -1521134295 + this.Lower.GetHashCode();
                hash = hash * -1521134295 + this.UpperExcl.GetHashCode();
            }
            return hash;
        }

        public static Boolean operator ==(UtcDateTimeRange left, UtcDateTimeRange right) => left.Equals(right);
        public static Boolean operator !=(UtcDateTimeRange left, UtcDateTimeRange right) => !(left == right);

        public Boolean Equals(IRange<UtcDateTime> other)
        {
            if (other == null)
                return false;

            return this.Lower == other.Lower
                   &&
                   this.UpperExcl == other.UpperExcl;
        }

        /// <summary>
        /// The constraint lets struct ranges be compared without boxing.
        /// </summary>
        public Boolean Equals<TOther>(TOther otherRange)
            where TOther : IRange<UtcDateTime>
        {
            if (otherRange == null)
                return false;

            return this.Lower == otherRange.Lower
                   &&
                   this.UpperExcl == otherRange.UpperExcl;
        }

        #endregion
    }
}
