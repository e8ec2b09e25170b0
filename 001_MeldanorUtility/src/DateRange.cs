/*
 * Represents a half-open run of whole days, from Lower up to but not including UpperExcl. The
 * constructor checks the bounds once, so every constructed value holds at least one day. Length
 * and Count both come from the gap between the two Excel serial numbers, and the indexer and
 * enumerator walk that same gap day by day, so all of them agree on size. Equality, hashing and
 * the operators look only at the two bounds.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    public readonly struct DateRange : IIntegralRange<Date>, IEquatable<DateRange>
    {
        public DateRange(Date lower, Date upperExcl)
        {
            // Rejects any lower bound before Excel serial 61, the 1900-03-01 named in the message.
            if (lower.ExcelSerial < 61)
                throw new ArgumentOutOfRangeException(nameof(lower), lower, $"Inclusive lower-bound value must be greater than or equal-to Excel day 61 (1900-03-01).");

            // Equal bounds are refused too, so Length is at least 1; for example, a Lower of
            // serial 100 needs an UpperExcl of serial 101 or later.
            if (upperExcl <= lower)
                throw new ArgumentOutOfRangeException(nameof(upperExcl), upperExcl, $"Exclusive upper-bound value must be greater than the inclusive lower-bound value.");

            this.Lower = lower;
            this.UpperExcl = upperExcl;
        }

        public Date Lower { get; }

        public Date UpperExcl { get; }

        /// <summary>
        /// This is the last day actually inside the span, and it is never before Lower because the
        /// constructor keeps UpperExcl at least one day past Lower.
        /// </summary>
        public Date UpperIncl => this.UpperExcl.AddDays(-1);

        public Int32 Length => this.UpperExcl.ExcelSerial - this.Lower.ExcelSerial;

        public Date From => this.Lower;

        public Date To => this.UpperExcl;

        #region Equality overloads:

        public override Boolean Equals(Object obj)
        {
            // Only a boxed DateRange can match here; any other object, including another
            // IRange<Date> type with the same bounds, gives false.
            if (obj is DateRange other)
                return this.Equals(other);

            return false;
        }

        public Boolean Equals(DateRange other) =>
            this.Lower == other.Lower
            &&
            this.UpperExcl == other.UpperExcl;

        public override Int32 GetHashCode()
        {
            Int32 hash = 229471824;
            // Unchecked lets the multiply-and-add wrap on overflow instead of throwing, and the
            // result depends on hashing Lower before UpperExcl.
            unchecked
            {
                hash = hash * -1521134295 + this.Lower.GetHashCode();
                hash = hash * -1521134295 + this.UpperExcl.GetHashCode();
            }
            return hash;
        }

        public static Boolean operator ==(DateRange left, DateRange right) => left.Equals(right);

        public static Boolean operator !=(DateRange left, DateRange right) => !(left == right);

        public Boolean Equals(IRange<Date> other)
        {
            if (other == null)
                return false;

            return this.Lower == other.Lower
                   &&
                   this.UpperExcl == other.UpperExcl;
        }

        public Boolean Equals<TOther>(TOther otherRange)
            where TOther : IRange<Date>
        {
            // For a value-type TOther this null test is always false; for a reference type, a null
            // range is never equal.
            if (otherRange == null)
                return false;

            return this.Lower == otherRange.Lower
                   &&
                   this.UpperExcl == otherRange.UpperExcl;
        }

        /// <summary>
        /// Forwards to the bound comparison, so the interface form agrees with the public
        /// overloads.
        /// </summary>
        Boolean IEquatable<IIntegralRange<Date>>.Equals(IIntegralRange<Date> other) => this.Equals(other);

        #endregion

        #region IReadOnlyList<Date> - Enumerator and Indexer:

        public IEnumerator<Date> GetEnumerator()
        {
            Int32 lowerSerial = this.Lower.ExcelSerial;
            Int32 upperSerial = this.UpperExcl.ExcelSerial;

            // Yields one Date per serial from Lower up to UpperExcl minus one, lazily, so a span
            // whose Length is n yields exactly n days.
            for (Int32 i = lowerSerial; i < upperSerial; i++)
            {
                yield return new Date(i);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();

        /// <summary>
        /// Gets the <see cref="Date"/> at the specified day offset from the lower bound of this date-range.
        /// </summary>
        /// <param name="index">Target-index between 0 (inclusive) and <see cref="Count"/> (exclusive)</param>
        /// <returns>Date between the lower (inclusive) and upper (exclusive) bounds of this instance.</returns>
        /// <exception cref="ArgumentOutOfRangeException">When <paramref name="index"/> is outside the range of 0 (inclusive) to <see cref="Count"/> (exclusive).</exception>
        public Date this[Int32 index]
        {
            get
            {
                // Example: Lower at serial 100 and UpperExcl at serial 103 give a Count of 3, so
                // index 2 returns serial 102 while index 3 or -1 throws.
                if (0 <= index && index < this.Count)
                    return this.Lower.AddDays(index);

                throw new ArgumentOutOfRangeException(nameof(index), index, $"Indexer argument must be a day offset from the lower date in the date-range.");
            }
        }

        public Int32 Count => this.UpperExcl.ExcelSerial - this.Lower.ExcelSerial;

        #endregion
    }
}
