using System;
using System.Collections.Generic;
using System.Linq;


namespace Meldanor.Utility
{
	public static class EnumExtensions
	{
		public static bool Equals<TEnum>(this TEnum value, TEnum other)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.Equals(value, other);
		}

		public static byte ToByte<TEnum>(this TEnum value)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.ToByte(value);
		}

		public static short ToInt16<TEnum>(this TEnum value)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.ToInt16(value);
		}

		public static int ToInt32<TEnum>(this TEnum value)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.ToInt32(value);
		}

		public static int? ToInt32<TEnum>(this TEnum? value)
			where TEnum : struct, Enum
		{
			if (value == null)
				return null;

			return EnumTraits<TEnum>.ToInt32(value.Value);
		}

		public static long ToInt64<TEnum>(this TEnum value)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.ToInt64(value);
		}

		public static long? ToInt64<TEnum>(this TEnum? value)
			where TEnum : struct, Enum
		{
			if (value == null)
				return null;

			return EnumTraits<TEnum>.ToInt64(value.Value);
		}

		[Obsolete("Use the more succinctly named Has method instead.")]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool HasFlags<TEnum>(this TEnum value, TEnum flags)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.HasFlags(value, flags);
		}

		[Obsolete("Use the more succinctly named Has method instead.")]
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool HasFlags<TEnum>(this TEnum? value, TEnum flags)
			where TEnum : struct, Enum
		{
			if (value == null)
				return false;

			return EnumTraits<TEnum>.HasFlags(value.Value, flags);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool Has<TEnum>(this TEnum value, TEnum flags)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.Has(value, flags);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool Has<TEnum>(this TEnum value, long bits)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.Has(value, bits);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool Has<TEnum>(this TEnum? value, TEnum flags)
			where TEnum : struct, Enum
		{
			if (value == null)
				return false;

			return EnumTraits<TEnum>.Has(value.Value, flags);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool Has<TEnum>(this TEnum? value, long bits)
			where TEnum : struct, Enum
		{
			if (value == null)
				return false;

			return EnumTraits<TEnum>.Has(value.Value, bits);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool HasAll<TEnum>(this TEnum value, TEnum a, TEnum b)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.HasAll(value, a, b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool HasAll<TEnum>(this TEnum value, TEnum a, TEnum b, TEnum c)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.HasAll(value, a, b, c);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool HasAny<TEnum>(this TEnum value, TEnum a, TEnum b)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.HasAny(value, a, b);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
		public static bool HasAny<TEnum>(this TEnum value, TEnum a, TEnum b, TEnum c)
			where TEnum : struct, Enum
		{
			return EnumTraits<TEnum>.HasAny(value, a, b, c);
		}

		/// <summary>
		///		Returns the logical AND of <paramref name="value"/> against the bitwise complement of <paramref name="flag"/>.
		/// </summary>
		/// <typeparam name="TEnum">
		///		The type of the value
		/// </typeparam>
		/// <param name="value">
		///		The value
		/// </param>
		/// <param name="flag">
		///		The flag value to remove from the value
		/// </param>
		/// <returns>
		///		A new value with the indicated flag removed, or unchanged if the flag was not set.
		/// </returns>
		public static TEnum Without<TEnum>(this TEnum value, TEnum flag)
			where TEnum : struct, Enum
		{
			TEnum mask = EnumTraits<TEnum>.Not(flag);
			TEnum result = EnumTraits<TEnum>.And(value, mask);
			return result;
		}

		public static TEnum ToFlags<TEnum>(this IEnumerable<TEnum> values)
			where TEnum : struct, Enum
		{
			if (values == null)
				throw new ArgumentNullException(nameof(values));

			return values.Aggregate(default(TEnum), EnumTraits<TEnum>.Or);
		}

		/// <summary>
		///		Obtains an enumerable over the values in the <paramref name="nullableValue"/>.
		/// </summary>
		/// <typeparam name="TEnum">
		///		The type of the value
		/// </typeparam>
		/// <param name="nullableValue">
		///		The value that is nullable
		///	</param>
		/// <param name="includeDistinctValues">
		///		Specifies whether to include all distinct values (both defined and otherwise).
		/// </param>
		/// <param name="includeDefinedCompositeValues">
		///		Specifies whether to include values that are composite of other defined values (e.g., FileAccess.ReadWrite) or undefined composites.
		/// </param>
		public static IEnumerable<TEnum> AsEnumerableFlags<TEnum>(this TEnum? nullableValue, bool includeDistinctValues = true, bool includeDefinedCompositeValues = false)
			where TEnum : struct, Enum
		{
			if (nullableValue == null)
				return Enumerable.Empty<TEnum>();

			return nullableValue.Value.AsEnumerableFlags(includeDistinctValues, includeDefinedCompositeValues);
		}

		/// <summary>
		///		Obtains an enumerable over the values in the <paramref name="value"/>.
		/// </summary>
		/// <typeparam name="TEnum">
		///		The type of the value
		/// </typeparam>
		/// <param name="value">
		///		The flags value to enumerate
		/// </param>
		/// <param name="includeDistinctValues">
		///		Specifies whether to include all distinct values (both defined and otherwise).
		/// </param>
		/// <param name="includeDefinedCompositeValues">
		///		Specifies whether to include values that are composite of other defined values (e.g., FileAccess.ReadWrite) or undefined composites.
		/// </param>
		public static IEnumerable<TEnum> AsEnumerableFlags<TEnum>(this TEnum value, bool includeDistinctValues = true, bool includeDefinedCompositeValues = false)
			where TEnum : struct, Enum
		{
			IEnumerable<TEnum> set;
			if (includeDistinctValues)
				set = EnumTraits<TEnum>.DistinctValues;
			else
				set = EnumTraits<TEnum>.Values;

			foreach (TEnum v in set)
			{
				if (EnumTraits<TEnum>.Has(value, v)
					&& !EnumTraits<TEnum>.Equals(v, 0L)
					)
				{
					if (!includeDefinedCompositeValues)
					{
						if (EnumTraits<TEnum>.IsComposite(v))
							continue;
					}

					yield return v;
				}
			}
		}

		/// <summary>
		///		Obtains an enumerable of unique combinations of flags that includes the indicated value.
		/// </summary>
		/// <remarks>
		///		This will yield all subsets of combinations of all values other than <paramref name="value"/> combined with <paramref name="value"/>.
		///		This includes the flag value itself as the first element of the result, i.e., if you asked for the <see cref="FileAccess.Write"/> combinations, you would get <see cref="FileAccess.Write"/> and <see cref="FileAccess.ReadWrite"/>.
		///		So, if you are looking for values to filter on, you probably want .Except(new TEnum[]{ value })' so you get precise values to filter by.
		///		Defined composite flag values are not considered as separate dimensions for combinations, i.e., the <see cref="FileAccess.ReadWrite"/>  is distinct from a conceptual <c>FileAccess.Read|FileAccess.Write</c> which in reality is the same value.
		///		Composite flag values which have combinations of values sharing the same dimension, which is to say that single bits can appear in more than one position of the value, are excluded (i.e., <c>(FileAccess)0x4</c>), as these values cannot be unambiguously tested.
		/// </remarks>
		/// <example>
		///		If you're looking for values that set only one flag and are not composite, you would exclude the combination with no other flags.
		///		In order to do so with this method, you would need to call .Except(new TEnum[]{ value } ) to exclude the original flag from the result (as it is intrinsic to all combinations and is impossible to determine from the results).
		///		There is no way to exclude a composite value using this method, as the value for which the combinations are obtained will become part of each combination and there is no other way to determine it.
		/// </example>
		/// <typeparam name="TEnum">
		///		The type of the value
		/// </typeparam>
		/// <param name="value">
		///		The flag value to use as the origin for the combinations.
		/// </param>
		/// <seealso cref="EnumTraits{TEnum}.DistinctValues"/>
		/// <seealso cref="EnumTraits{TEnum}.IsComposite(TEnum)"/>
		/// <seealso cref="EnumTraits{TEnum}.IsDefined(TEnum)"/>
		public static IEnumerable<TEnum> GetAllFlagCombinationsWithValue<TEnum>(this TEnum value)
			where TEnum : struct, Enum
		{
			if (EnumTraits<TEnum>.Equals(value, 0L))
				throw new ArgumentOutOfRangeException(nameof(value), "Value cannot be zero.");

			long value64 = EnumTraits<TEnum>.ToInt64(value);

			var allDistinct =
				EnumTraits<TEnum>.DistinctValues
					.Where((dv) =>
						!EnumTraits<TEnum>.IsComposite(dv)
						)
					.Select((dv) =>
						EnumTraits<TEnum>.ToInt64(dv)
						)
					.Where((dv64) =>
						dv64 != value64
						)
					.OrderBy((dv) =>
						dv
						)
					.ToList();

			if (allDistinct.Count > 8)
				throw new ArgumentException("Cannot process enums with more than 8 distinct, non-composite values.");

			var combinations = Linq.Enumerable2.EnumerateBitwiseOrCombinations(allDistinct);
			var results = combinations.Select((v) => v | value64).Select(EnumTraits<TEnum>.FromInt64);
			return results;
		}
	}
}
