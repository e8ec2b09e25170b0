/*
 * Generates dynamic IL methods that treat an enum value as its underlying integer, returning
 * delegates for casts, equality, flag tests, comparison, bitwise operators and integer arithmetic.
 * Each factory gets a fresh DynamicMethod from Create, loads its arguments, emits the opcode and
 * then EmitConv, so the stack value has the width and sign of the return type. Types not backed by
 * one of the eight integer primitives throw NotSupportedException.
 */
using System;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace Meldanor.Utility {
	/// <summary>Builds the delegates of <see cref="EnumTraits{TEnum}"/>, <see cref="EnumCaster{TEnumSource, TEnumDest}"/> and <see cref="Operators{T}"/> as dynamic methods. On the IL stack an enum is its underlying integer.</summary>
	internal static class EnumTraitsIL {

		public static byte GetSize<TEnum>() where TEnum : struct, Enum =>
			(byte)Unsafe.SizeOf<TEnum>();

		public static Func<TEnum, TValue> CreateEnumToValueCast<TEnum, TValue>() where TEnum : struct, Enum where TValue : struct {
			var (dm, il) = Create(typeof(TValue), typeof(TEnum));
			il.Emit(OpCodes.Ldarg_0);
			// Example: a byte-backed enum holding 200 read as int emits Conv_I4 and stays 200; an
			// sbyte-backed -1 read as uint emits Conv_U4 and gives 4294967295.
			EmitConv(il, GetIntegerType(typeof(TEnum)), GetIntegerType(typeof(TValue)));
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<TEnum, TValue>>();
		}

		public static Func<long, TEnum> CreateFromInt64<TEnum>() where TEnum : struct, Enum {
			var (dm, il) = Create(typeof(TEnum), typeof(long));
			il.Emit(OpCodes.Ldarg_0);
			// Narrowing truncates without a check: 300 converted to a byte-backed enum emits
			// Conv_U1 and gives 44.
			EmitConv(il, typeof(long), GetIntegerType(typeof(TEnum)));
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<long, TEnum>>();
		}

		public static Func<TEnum, TEnum, bool> CreateHasFlags<TEnum>() where TEnum : struct, Enum {
			// Called only for its check, so an enum not backed by an integer primitive fails here
			// before any IL is emitted.
			GetIntegerType(typeof(TEnum));
			var (dm, il) = Create(typeof(bool), typeof(TEnum), typeof(TEnum));
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			// Computes (a & b) == b: true when every bit of b is also set in a, and always true
			// when b is zero. Example: 0b0110 with 0b0100 gives 0b0100, which equals b.
			il.Emit(OpCodes.And);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Ceq);
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<TEnum, TEnum, bool>>();
		}

		public static Func<TEnum, TEnum, bool> CreateEquals<TEnum>() where TEnum : struct, Enum {
			GetIntegerType(typeof(TEnum));
			var (dm, il) = Create(typeof(bool), typeof(TEnum), typeof(TEnum));
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Ceq);
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<TEnum, TEnum, bool>>();
		}

		public static Func<TEnum, long, bool> CreateEqualsInt64<TEnum>() where TEnum : struct, Enum {
			var (dm, il) = Create(typeof(bool), typeof(TEnum), typeof(long));
			il.Emit(OpCodes.Ldarg_0);
			// Widening to 64 bits sign-extends signed and zero-extends unsigned types, so a
			// byte-backed 255 equals 255L and an sbyte-backed -1 equals -1L.
			EmitConv(il, GetIntegerType(typeof(TEnum)), typeof(long));
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Ceq);
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<TEnum, long, bool>>();
		}

		/// <summary>Returns a function giving <c>(a &gt; b) - (a &lt; b)</c>, compared unsigned for unsigned underlying types.</summary>
		public static Func<TEnum, TEnum, int> CreateCompare<TEnum>() where TEnum : struct, Enum {
			// Unsigned types need Cgt_Un and Clt_Un: with the signed opcodes a uint-backed
			// 0x80000000 would be read as negative and sort below 1.
			bool unsigned = IsUnsigned(GetIntegerType(typeof(TEnum)));
			var (dm, il) = Create(typeof(int), typeof(TEnum), typeof(TEnum));
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(unsigned ? OpCodes.Cgt_Un : OpCodes.Cgt);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(unsigned ? OpCodes.Clt_Un : OpCodes.Clt);
			// Each comparison pushes 0 or 1, so the difference is -1, 0 or 1. Example: a = 5, b =
			// 3 gives 1 - 0 = 1.
			il.Emit(OpCodes.Sub);
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<TEnum, TEnum, int>>();
		}

		public static Func<TEnum, TEnum, TEnum> CreateAnd<TEnum>() where TEnum : struct, Enum =>
			CreateEnumBinaryOp<TEnum>(OpCodes.And);

		public static Func<TEnum, TEnum, TEnum> CreateOr<TEnum>() where TEnum : struct, Enum =>
			CreateEnumBinaryOp<TEnum>(OpCodes.Or);

		public static Func<TEnum, TEnum, TEnum> CreateXor<TEnum>() where TEnum : struct, Enum =>
			CreateEnumBinaryOp<TEnum>(OpCodes.Xor);

		public static Func<TEnum, TEnum> CreateComplement<TEnum>() where TEnum : struct, Enum {
			var underlying = GetIntegerType(typeof(TEnum));
			var (dm, il) = Create(typeof(TEnum), typeof(TEnum));
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Not);
			// Not works on the whole stack value, so for 1- and 2-byte types the result is cut
			// back to width: a byte-backed 0x0F becomes 0xFFFFFFF0, then Conv_U1 gives 0xF0.
			EmitConv(il, underlying, underlying);
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<TEnum, TEnum>>();
		}

		public static Func<TSource, TDest> CreateEnumToEnumCast<TSource, TDest>() where TSource : struct, Enum where TDest : struct, Enum {
			var (dm, il) = Create(typeof(TDest), typeof(TSource));
			il.Emit(OpCodes.Ldarg_0);
			EmitConv(il, GetIntegerType(typeof(TSource)), GetIntegerType(typeof(TDest)));
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<TSource, TDest>>();
		}

		/// <summary>Returns an unchecked narrowing of a <see cref="long"/> to the integer type <typeparamref name="T"/>.</summary>
		/// <exception cref="NotSupportedException"><typeparamref name="T"/> is not an integer primitive.</exception>
		public static Func<long, T> CreateInt64ToT<T>() {
			// Passing typeof(T) straight to GetPrimitiveIntegerType, not GetIntegerType, makes an
			// enum T throw.
			var type = GetPrimitiveIntegerType(typeof(T));
			var (dm, il) = Create(type, typeof(long));
			il.Emit(OpCodes.Ldarg_0);
			EmitConv(il, typeof(long), type);
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<long, T>>();
		}

		/// <summary>Returns <c>(x, y) =&gt; x op y</c> for the integer type <typeparamref name="T"/>. For 1- and 2-byte types the result is converted back to <typeparamref name="T"/>, with an overflow check for the <c>*_Ovf</c> codes.</summary>
		/// <exception cref="NotSupportedException"><typeparamref name="T"/> is not an integer primitive.</exception>
		public static Func<T, T, T> CreateSingleOpFunc<T>(OpCode op) {
			var type = GetPrimitiveIntegerType(typeof(T));
			var (dm, il) = Create(type, type, type);
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(op);
			// For 1- and 2-byte types the opcode yields a 32-bit result that can leave T's range,
			// so it is narrowed. Example with byte 200 + 100 = 300: Add then Conv_U1 gives 44;
			// Add_Ovf then Conv_Ovf_U1 throws OverflowException.
			if (Type.GetTypeCode(type) is TypeCode.SByte or TypeCode.Byte or TypeCode.Int16 or TypeCode.UInt16) {
				if (op == OpCodes.Add_Ovf || op == OpCodes.Sub_Ovf || op == OpCodes.Mul_Ovf)
					il.Emit(GetConvOvf(type, false));
				else if (op == OpCodes.Add_Ovf_Un || op == OpCodes.Sub_Ovf_Un || op == OpCodes.Mul_Ovf_Un)
					il.Emit(GetConvOvf(type, true));
				else
					EmitConv(il, type, type);
			}
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<T, T, T>>();
		}

		private static Func<TEnum, TEnum, TEnum> CreateEnumBinaryOp<TEnum>(OpCode op) where TEnum : struct, Enum {
			var underlying = GetIntegerType(typeof(TEnum));
			var (dm, il) = Create(typeof(TEnum), typeof(TEnum), typeof(TEnum));
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(op);
			EmitConv(il, underlying, underlying);
			il.Emit(OpCodes.Ret);
			return dm.CreateDelegate<Func<TEnum, TEnum, TEnum>>();
		}

		private static (DynamicMethod, ILGenerator) Create(Type returnType, params Type[] parameterTypes) {
			// skipVisibility is true and the method is tied to this module, so the IL can use
			// non-public enum types.
			var dm = new DynamicMethod(nameof(EnumTraitsIL), returnType, parameterTypes, typeof(EnumTraitsIL).Module, true);
			return (dm, dm.GetILGenerator());
		}

		/// <summary>Gets the underlying type of an enum, or the type itself for an integer primitive.</summary>
		private static Type GetIntegerType(Type type) =>
			GetPrimitiveIntegerType(type.IsEnum ? Enum.GetUnderlyingType(type) : type);

		private static Type GetPrimitiveIntegerType(Type type) {
			switch (Type.GetTypeCode(type)) {
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
					// Type.GetTypeCode reports an enum by its underlying type's code, so this test
					// keeps enums out; GetIntegerType unwraps them first, while CreateInt64ToT and
					// CreateSingleOpFunc do not.
					if (!type.IsEnum)
						return type;
					break;
			}
			throw new NotSupportedException($"Type {type} is not an integer type.");
		}

		private static bool IsUnsigned(Type type) =>
			Type.GetTypeCode(type) is TypeCode.Byte or TypeCode.UInt16 or TypeCode.UInt32 or TypeCode.UInt64;

		/// <summary>Emits the unchecked conversion of an integer of type <paramref name="from"/> on the stack to <paramref name="to"/>: widening sign-extends signed and zero-extends unsigned sources, narrowing truncates.</summary>
		private static void EmitConv(ILGenerator il, Type from, Type to) {
			switch (Type.GetTypeCode(to)) {
				case TypeCode.SByte: il.Emit(OpCodes.Conv_I1); break;
				case TypeCode.Byte: il.Emit(OpCodes.Conv_U1); break;
				case TypeCode.Int16: il.Emit(OpCodes.Conv_I2); break;
				case TypeCode.UInt16: il.Emit(OpCodes.Conv_U2); break;
				case TypeCode.Int32: il.Emit(OpCodes.Conv_I4); break;
				case TypeCode.UInt32: il.Emit(OpCodes.Conv_U4); break;
				case TypeCode.Int64:
				// Only the source sign matters for 8-byte targets: uint 0xFFFFFFFF becomes
				// 4294967295 via Conv_U8; int -1 stays -1 via Conv_I8.
				case TypeCode.UInt64: il.Emit(IsUnsigned(from) ? OpCodes.Conv_U8 : OpCodes.Conv_I8); break;
				default: throw new NotSupportedException($"Type {to} is not an integer type.");
			}
		}

		/// <summary>
		/// Called only for 1- and 2-byte targets; unsignedSource picks the _Un forms, which read
		/// the stack value as unsigned.
		/// </summary>
		private static OpCode GetConvOvf(Type to, bool unsignedSource) {
			switch (Type.GetTypeCode(to)) {
				case TypeCode.SByte: return unsignedSource ? OpCodes.Conv_Ovf_I1_Un : OpCodes.Conv_Ovf_I1;
				case TypeCode.Byte: return unsignedSource ? OpCodes.Conv_Ovf_U1_Un : OpCodes.Conv_Ovf_U1;
				case TypeCode.Int16: return unsignedSource ? OpCodes.Conv_Ovf_I2_Un : OpCodes.Conv_Ovf_I2;
				case TypeCode.UInt16: return unsignedSource ? OpCodes.Conv_Ovf_U2_Un : OpCodes.Conv_Ovf_U2;
				default: throw new NotSupportedException($"Type {to} is not a 1- or 2-byte integer type.");
			}
		}
	}
}
