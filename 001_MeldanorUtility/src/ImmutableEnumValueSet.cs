/*
 * Read-only set of TEnum values stored as one ulong bitmask, each value mapped to a bit by
 * BitFieldsUtility.ToBit. The constructor copies the bits out of a MutableEnumValueSet, so later
 * changes to that set do not reach this snapshot, and a default instance is empty.
 */
namespace Meldanor.Utility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public readonly struct ImmutableEnumValueSet<TEnum> : IEnumerable<TEnum>, IReadOnlyCollection<TEnum> where TEnum : struct, Enum
    {
        private readonly ulong bits;
        public ImmutableEnumValueSet(MutableEnumValueSet<TEnum> mutable)
        {
            if (mutable is null)
                throw new ArgumentNullException(nameof(mutable));

            this.bits = mutable.GetBits();
        }

        public int Count => BitFieldsUtility.GetHighBitCount(this.bits);

        public bool Contains(TEnum value)
        {
            ulong bit = BitFieldsUtility.ToBit(value);
            return (this.bits & bit) == bit;
        }

        public IEnumerator<TEnum> GetEnumerator()
        {
            return BitFieldsUtility.Enumerate<TEnum>(this.bits);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
