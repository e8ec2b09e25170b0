/*
 * Mutable set of TEnum values held as the bits of a single ulong, each value turned into a bit by
 * BitFieldsUtility.ToBit; ImmutableEnumValueSet takes a snapshot through GetBits.
 */
namespace Meldanor.Utility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public sealed class MutableEnumValueSet<TEnum> : IEnumerable<TEnum>, ICollection<TEnum> where TEnum : struct, Enum
    {
        private ulong bits;

        public MutableEnumValueSet()
        {
        }

        public int Count => BitFieldsUtility.GetHighBitCount(this.bits);

        public bool IsReadOnly => false;

        internal ulong GetBits() => this.bits;
        /// <summary>
        /// Adding a value already present leaves the bits unchanged, so duplicates are absorbed.
        /// </summary>
        public void Add(TEnum value)
        {
            ulong bit = BitFieldsUtility.ToBit(value);
            this.bits |= bit;
        }

        public bool Remove(TEnum value)
        {
            bool result = this.Contains(value);
            if (result)
            {
                ulong bit = ~BitFieldsUtility.ToBit(value);
                this.bits &= bit;
            }
            return result;
        }

        public bool Contains(TEnum value)
        {
            ulong bit = BitFieldsUtility.ToBit(value);
            return (this.bits & bit) == bit;
        }

        /// <summary>
        /// The bits are passed by value, so an enumeration already started sees the set as it was
        /// at this call.
        /// </summary>
        public IEnumerator<TEnum> GetEnumerator()
        {
            return BitFieldsUtility.Enumerate<TEnum>(this.bits);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        public void Clear()
        {
            this.bits = 0;
        }

        void ICollection<TEnum>.CopyTo(TEnum[] array, int arrayIndex)
        {
            if (array is null)
                throw new ArgumentNullException(nameof(array));

            // Checks that the whole set fits from arrayIndex onward. With 3 values, arrayIndex 2
            // and an array of length 4, 2 + 3 = 5 exceeds 4, so the method throws before anything
            // is copied.
            int count = this.Count;
            int index = arrayIndex + count;
            if (arrayIndex < 0 || index > array.Length)
                throw new ArgumentOutOfRangeException(nameof(arrayIndex));

            int i = arrayIndex;
            foreach (TEnum value in this)
                array[i++] = value;
        }
    }
}
