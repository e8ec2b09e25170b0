/*
 * Generic integer arithmetic and conversion from 64-bit values. Each call forwards to a delegate
 * cached per type in Operators<T>. The Checked variants map to overflow-checked IL opcodes, and
 * the Unsigned ones to their unsigned forms.
 */
using System;

namespace Meldanor.Utility
{
    public static class Integer
    {
        /// <summary>
        /// The unchecked cast keeps the bits, so ulong.MaxValue arrives as -1 before conversion to
        /// T.
        /// </summary>
        [CLSCompliant(false)]
        public static T ToGeneric<T>(ulong u64) => ToGeneric<T>(unchecked((long)u64));

        public static T ToGeneric<T>(long i64) => Operators<T>.fromInt64(i64);

        public static T ToGenericValueType<T>(long i64) where T : struct => Operators<T>.fromInt64(i64);

        public static T ToGenericUnmanagedType<T>(long i64) where T : unmanaged => Operators<T>.fromInt64(i64);

        [CLSCompliant(false)]
        public static long ToInt64<T>(T value) where T : unmanaged, IConvertible => value.ToInt64(null);

        public static T Add<T>(T x, T y) where T : unmanaged => Operators<T>.add(x, y);

        /// <summary>
        /// Uses add.ovf, which raises OverflowException on signed overflow instead of wrapping.
        /// </summary>
        public static T AddChecked<T>(T x, T y) where T : unmanaged => Operators<T>.addOvf(x, y);

        public static T AddUnsigned<T>(T x, T y) where T : unmanaged => Operators<T>.addOvfUn(x, y);

        public static T Sub<T>(T x, T y) where T : unmanaged => Operators<T>.sub(x, y);

        public static T SubChecked<T>(T x, T y) where T : unmanaged => Operators<T>.subOvf(x, y);

        public static T SubUnsigned<T>(T x, T y) where T : unmanaged => Operators<T>.subOvfUn(x, y);

        public static T Mul<T>(T x, T y) where T : unmanaged => Operators<T>.mul(x, y);

        public static T MulChecked<T>(T x, T y) where T : unmanaged => Operators<T>.mulOvf(x, y);

        public static T MulUnsigned<T>(T x, T y) where T : unmanaged => Operators<T>.mulOvfUn(x, y);

        public static T Div<T>(T x, T y) where T : unmanaged => Operators<T>.div(x, y);

        /// <summary>
        /// div.un treats both operands as unsigned.
        /// </summary>
        public static T DivUnsigned<T>(T x, T y) where T : unmanaged => Operators<T>.divUn(x, y);
    }
}
