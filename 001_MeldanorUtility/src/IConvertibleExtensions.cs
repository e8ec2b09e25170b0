using System;
using System.Diagnostics.CodeAnalysis;

using System.Runtime.CompilerServices;

using System.Globalization;

using Meldanor.Utility.Reflection;


namespace Meldanor.Utility
{
	//
	// summary:
	//		Provides extension methods for types implementing the System.IConvertible interface.
	//
	// remarks:
	//		For efficiency reasons, all methods in this class are marked with
	//		the [MethodImpl(MethodImplOptions.AggressiveInlining)] attribute,
	//		which will cause the compiler to inline the method calls whenever
	//		possible.
	//
	public static class IConvertibleExtensions
	{
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[CLSCompliant(false)]
		public static String Fmt<TValue>(this TValue value) where TValue : notnull, IConvertible
		{
			return value.ToString(provider: CultureInfo.CurrentCulture);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[CLSCompliant(false)]
		public static String FmtInv<TValue>(this TValue value) where TValue : notnull, IConvertible
		{
			return value.ToString(provider: GenericTypeInfoCache<TValue>.InvariantCultureInfo);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[CLSCompliant(false)]
		[return: NotNullIfNotNull(nameof(value))]
		public static String? Fmt<TValue>(this TValue? value) where TValue : struct, IConvertible
		{
			return value?.ToString(provider: CultureInfo.CurrentCulture);
		}

		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		[CLSCompliant(false)]
		[return: NotNullIfNotNull(nameof(value))]
		public static String? FmtInv<TValue>(this TValue? value) where TValue : struct, IConvertible
		{
			return value?.ToString(provider: GenericTypeInfoCache<TValue>.InvariantCultureInfo);
		}
	}
}
