/*
 * Caches, once per type T, delegates built through EnumTraitsIL: one converts from long, and each
 * of the rest applies a single IL arithmetic opcode. Static readonly fields are initialized when
 * Operators<T> is first used. Each T therefore pays the build cost once, and later calls reuse the
 * same delegates.
 */
using System;
using System.Reflection.Emit;

namespace Meldanor.Utility
{
    internal static class Operators<T>
    {
        // ReSharper disable InconsistentNaming

        internal static readonly Func<long, T> fromInt64 = EnumTraitsIL.CreateInt64ToT<T>();
        /// <summary>
        /// Each field pairs the opcode named in its initializer with T. The Ovf forms throw
        /// OverflowException on overflow, and the Un forms treat operands as unsigned.
        /// </summary>
        internal static readonly Func<T, T, T> add = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Add);
        internal static readonly Func<T, T, T> addOvf = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Add_Ovf);
        internal static readonly Func<T, T, T> addOvfUn = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Add_Ovf_Un);
        internal static readonly Func<T, T, T> sub = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Sub);
        internal static readonly Func<T, T, T> subOvf = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Sub_Ovf);
        internal static readonly Func<T, T, T> subOvfUn = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Sub_Ovf_Un);
        internal static readonly Func<T, T, T> mul = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Mul);
        internal static readonly Func<T, T, T> mulOvf = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Mul_Ovf);
        internal static readonly Func<T, T, T> mulOvfUn = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Mul_Ovf_Un);
        internal static readonly Func<T, T, T> div = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Div);
        internal static readonly Func<T, T, T> divUn = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Div_Un);
        internal static readonly Func<T, T, T> mod = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Rem);
        internal static readonly Func<T, T, T> modUn = EnumTraitsIL.CreateSingleOpFunc<T>(OpCodes.Rem_Un);
        
        // ReSharper restore InconsistentNaming
    }
}
