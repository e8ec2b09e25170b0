/*
 * Attaches a checked name to a DateRange, which it stores and which serves every bound and length
 * property. The name is checked before the bounds, and the span checks run inside the wrapped
 * DateRange constructor, so a NamedDateRange obeys the same day rules. Equality and hashing ignore
 * Name: two named spans with different names but the same bounds compare equal and share a hash,
 * and they also compare equal to a plain DateRange with those bounds.
 */
using System;

namespace Meldanor.Utility
{
    public readonly struct NamedDateRange : IRange<Date>, IEquatable<DateRange>, IEquatable<NamedDateRange>
    {
        /// <summary>
        /// Drops the name; the bounds have already passed DateRange's checks, so rebuilding through
        /// its constructor does not throw for a value made by this type's constructor.
        /// </summary>
        public static implicit operator DateRange(NamedDateRange self) => new DateRange(self.Lower, self.UpperExcl);

        private readonly DateRange dateRange;

        public NamedDateRange(String name, Date lower, Date upperExcl)
        {
            // When the name check fails, the exception it produced is thrown before any bound is
            // examined.
            if (ArgEx.IsInvalid(name, nameof(name), out ArgumentException exception))
                throw exception;

            this.Name = name;
            this.dateRange = new DateRange(lower, upperExcl);
        }

        public String Name { get; }

        public Date Lower => this.dateRange.Lower;

        public Date UpperExcl => this.dateRange.UpperExcl;

        public Date UpperIncl => this.dateRange.UpperIncl;

        public Int32 Length => this.dateRange.Length;

        public Date From => this.Lower;

        public Date To => this.UpperExcl;

        /// <summary>
        /// Hands back the stored span itself, without building a new one.
        /// </summary>
        public DateRange AsDateRange => this.dateRange;

        #region Equality overloads:

        public override Boolean Equals(Object obj)
        {
            // DateRange is tested first, then NamedDateRange, then any other IRange<Date>; every
            // branch compares bounds only.
            if (obj is DateRange dateRangeOther)
                return this.Equals(dateRangeOther);

            if (obj is NamedDateRange other)
                return this.Equals(other);

            if (obj is IRange<Date> otherDateRange)
                return this.Equals(otherDateRange);

            return false;
        }

        public Boolean Equals(NamedDateRange namedDateRange) =>
            this.Lower == namedDateRange.Lower
            &&
            this.UpperExcl == namedDateRange.UpperExcl;

        /// <summary>
        /// Uses the same formula as DateRange.GetHashCode, so a named span and a DateRange with
        /// equal bounds hash alike, which matches the cross-type equality.
        /// </summary>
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

        public static Boolean operator ==(NamedDateRange left, NamedDateRange right) => left.Equals(right);

        public static Boolean operator !=(NamedDateRange left, NamedDateRange right) => !left.Equals(right);

        public static Boolean operator ==(DateRange left, NamedDateRange right) => left.Equals(right);

        public static Boolean operator !=(DateRange left, NamedDateRange right) => !left.Equals(right);

        public static Boolean operator ==(NamedDateRange left, DateRange right) => left.Equals(right);

        public static Boolean operator !=(NamedDateRange left, DateRange right) => !left.Equals(right);

        Boolean IEquatable<DateRange>.Equals(DateRange other) => this.Equals(other);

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
            if (otherRange == null)
                return false;

            return this.Lower == otherRange.Lower
                   &&
                   this.UpperExcl == otherRange.UpperExcl;
        }

        #endregion
    }
}
