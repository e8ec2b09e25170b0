using System;
using System.Collections.Generic;
using System.Numerics;

namespace Meldanor.Utility
{
    /// <summary>Helpers for sets of enum values kept as the bits of a <see cref="ulong"/>.</summary>
    internal static class BitFieldsUtility
    {
        /// <summary>Number of set bits.</summary>
        public static int GetHighBitCount(ulong bits)
            => BitOperations.PopCount(bits);

        /// <summary>The bit of an enum value: 1 shifted left by the underlying value (0..63).</summary>
        public static ulong ToBit<TEnum>(TEnum value)
            where TEnum : struct, Enum
        {
            long position = EnumTraits<TEnum>.ToInt64(value);
            if (position < 0 || position > 63)
                throw new ArgumentOutOfRangeException(nameof(value), value, "The enum value must be between 0 and 63.");

            return 1UL << (int)position;
        }

        /// <summary>One enum value per set bit, lowest bit first.</summary>
        public static IEnumerator<TEnum> Enumerate<TEnum>(ulong bits)
            where TEnum : struct, Enum
        {
            for (var position = 0; bits != 0; position++, bits >>= 1)
            {
                if ((bits & 1) != 0)
                    yield return EnumTraits<TEnum>.FromInt64(position);
            }
        }
    }
}
