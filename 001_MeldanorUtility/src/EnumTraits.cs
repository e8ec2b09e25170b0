using System;
using System.Buffers;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Meldanor.Utility;

namespace Meldanor.Utility {
	/// <summary>
	/// Thin wrappers that turn the EnumText try-pattern calls into plain return values, adding a
	/// value.ToString() fallback where the flag asks for one.
	/// </summary>
	public static class EnumTextExtensions {

		/// <summary>
		/// Unlike its siblings, this method forwards fallbackToString into
		/// EnumText.TryGetDescription and adds no ToString fallback of its own, so it returns null
		/// whenever that call reports failure, whatever the flag says.
		/// </summary>
		public static string? GetDescription<TEnum>(this TEnum value, bool fallbackToString = true) where TEnum : struct, Enum =>
			EnumText.TryGetDescription(value, out string? description, true, fallbackToString)
				? description
				: null;

		/// <summary>
		/// When TryGetDisplayName fails, fallbackToString picks the result: true gives
		/// value.ToString(), false gives null. The three methods below follow the same pattern for
		/// description, short name and prompt.
		/// </summary>
		public static string? GetDisplayName<TEnum>(this TEnum value, bool fallbackToString = true) where TEnum : struct, Enum =>
			EnumText.TryGetDisplayName(value, out string? name)
				? name
				: fallbackToString
					? value.ToString()
					: null;

		public static string? GetDisplayDescription<TEnum>(this TEnum value, bool fallbackToString = true) where TEnum : struct, Enum =>
			EnumText.TryGetDisplayDescription(value, out string? description)
				? description
				: fallbackToString
					? value.ToString()
					: null;

		public static string? GetDisplayShortName<TEnum>(this TEnum value, bool fallbackToString = true) where TEnum : struct, Enum =>
			EnumText.TryGetDisplayShortName(value, out string? shortName)
				? shortName
				: fallbackToString
					? value.ToString()
					: null;

		public static string? GetDisplayPrompt<TEnum>(this TEnum value, bool fallbackToString = true) where TEnum : struct, Enum =>
			EnumText.TryGetDisplayPrompt(value, out string? prompt)
				? prompt
				: fallbackToString
					? value.ToString()
					: null;

		/// <summary>
		/// There is no string fallback here: when TryGetDisplayOrder fails the result is null
		/// rather than 0, so a missing order stays distinct from an explicit order of 0.
		/// </summary>
		public static int? GetDisplayOrder<TEnum>(this TEnum value) where TEnum : struct, Enum =>
			EnumText.TryGetDisplayOrder(value, out int order)
				? order
				: null;

		public static bool IsObsolete<TEnum>(this TEnum value, out string? message) where TEnum : struct, Enum =>
			EnumText.IsObsolete(value, out message);

		/// <summary>
		/// This overload always produces a non-null string: it asks TryGetSerialized for fallback,
		/// and if the call still fails it uses value.ToString() itself.
		/// </summary>
		public static string GetSerializedString<TEnum>(this TEnum value) where TEnum : struct, Enum =>
			EnumText.TryGetSerialized(value, fallbackToString: true, out string? stringValue)
				? stringValue
				: value.ToString();

		/// <summary>
		/// The flag is passed through unchanged, and no local fallback is added, so a failed lookup
		/// returns null even when fallbackToString is true.
		/// </summary>
		public static string? GetSerializedString<TEnum>(this TEnum value, bool fallbackToString) where TEnum : struct, Enum =>
			EnumText.TryGetSerialized(value, fallbackToString, out string? stringValue)
				? stringValue
				: null;
	}

	/// <summary>
	/// Reads attributes placed on an enum member's field by reflection, either from a value or from
	/// a member name; the value overloads resolve a name first and then take the same name-based
	/// route.
	/// </summary>
	public static class EnumAttributeExtensions {

		public static bool TryGetFirstEnumAttribute<TEnum, TAttribute>(this TEnum value,
				[NotNullWhen(true)] out TAttribute? attribute)
				where TEnum : struct, Enum where TAttribute : Attribute {
			// First is read only after the try call reports success, and its out type is a
			// non-empty sequence, so the first element is taken without a separate emptiness
			// check.
			if (TryGetEnumAttributes<TEnum, TAttribute>(value, out var attributes)) {
				attribute = attributes.First;
				return true;
			}
			attribute = null;
			return false;
		}

		public static bool TryGetFirstEnumAttribute<TEnum, TAttribute>(string valueName,
				[NotNullWhen(true)] out TAttribute? attribute)
				where TEnum : struct, Enum where TAttribute : Attribute {
			if (TryGetEnumAttributes<TEnum, TAttribute>(valueName, out var attributes)) {
				attribute = attributes.First;
				return true;
			}
			attribute = null;
			return false;
		}

		public static bool TryGetEnumAttributes<TEnum, TAttribute>(this TEnum value,
				[NotNullWhen(true)] out INonEmptyEnumerable<TAttribute>? attributes)
				where TEnum : struct, Enum where TAttribute : Attribute {
			// Only values equal to a named member get through; a flag combination such as 3 for
			// members 1 and 2 is not defined, so this returns false even if the parts carry
			// attributes. When two members share a value, ToString("G") yields only one name, so
			// the other alias's attributes are not read.
			if (Enum.IsDefined(typeof(TEnum), value))
				return TryGetEnumAttributes<TEnum, TAttribute>(value.ToString("G"), out attributes);

			attributes = null;
			return false;
		}

		public static bool TryGetEnumAttributes<TEnum, TAttribute>(string valueName,
				[NotNullWhen(true)] out INonEmptyEnumerable<TAttribute>? attributes)
				where TEnum : struct, Enum where TAttribute : Attribute {
			// Null, empty or whitespace names are rejected before any reflection lookup is made.
			if (string.IsNullOrWhiteSpace(valueName)) {
				attributes = null;
				return false;
			}
			// The lookup matches public static fields by exact, case-sensitive name, so "red" does
			// not find a member named Red and yields false.
			var enumField = EnumReflection<TEnum>.GetField(valueName);
			if (enumField == null) {
				attributes = null;
				return false;
			}
			return CommonEnumerableExtensions.TryEnumerate(
				enumField.GetCustomAttributes<TAttribute>(),
				out attributes);
		}
	}

	/// <summary>
	/// Per-enum cache: the static constructor runs once for each closed TEnum, storing typed
	/// delegates from EnumTraitsIL and the name and value tables, and every member below only reads
	/// those tables or invokes a stored delegate.
	/// </summary>
	public static class EnumTraits<TEnum> where TEnum : struct, Enum {
		/// <summary>
		/// _names and _values come from Enum.GetNames and Enum.GetValues, which the runtime sorts
		/// the same way, so _names[i] names _values[i]; GetMembers depends on that pairing.
		/// </summary>
		private static readonly string[] _names;
		private static readonly TEnum[] _values;
		/// <summary>
		/// The set collapses aliases: members A = 1 and B = 1 give two entries in _names and
		/// _values but a single entry here. Because of this, its Count can be smaller than
		/// Values.Count.
		/// </summary>
		private static readonly HashSet<TEnum> _valuesSet;
		private static readonly byte _size;
		private static readonly Func<TEnum, sbyte> _toS8;
		private static readonly Func<TEnum, byte> _toU8;
		private static readonly Func<TEnum, short> _toS16;
		private static readonly Func<TEnum, ushort> _toU16;
		private static readonly Func<TEnum, int> _toS32;
		private static readonly Func<TEnum, uint> _toU32;
		private static readonly Func<TEnum, long> _toS64;
		private static readonly Func<TEnum, ulong> _toU64;
		private static readonly Func<long, TEnum> _fromS64;
		private static readonly Func<TEnum, TEnum, bool> _hasFlags;
		private static readonly Func<TEnum, TEnum, bool> _equals;
		private static readonly Func<TEnum, long, bool> _equalsS64;
		private static readonly Func<TEnum, TEnum, int> _compare;
		private static readonly Func<TEnum, TEnum, TEnum> _bitwiseAnd;
		private static readonly Func<TEnum, TEnum, TEnum> _bitwiseOr;
		private static readonly Func<TEnum, TEnum, TEnum> _bitwiseXor;
		private static readonly Func<TEnum, TEnum> _bitwiseNot;

		/// <summary>
		/// The cached arrays themselves are handed out, not copies, so an internal caller that
		/// writes into them changes what every later lookup sees.
		/// </summary>
		internal static void GetMembers(out string[] names, out TEnum[] values) {
			names = EnumTraits<TEnum>._names;
			values = EnumTraits<TEnum>._values;
		}

		/// <summary>
		/// The delegates are built before the tables because the min/max loop below already
		/// converts each value with _toS64.
		/// </summary>
		static EnumTraits() {
			EnumTraits<TEnum>._size = EnumTraitsIL.GetSize<TEnum>();
			EnumTraits<TEnum>._toS8 = EnumTraitsIL.CreateEnumToValueCast<TEnum, sbyte>();
			EnumTraits<TEnum>._toU8 = EnumTraitsIL.CreateEnumToValueCast<TEnum, byte>();
			EnumTraits<TEnum>._toS16 = EnumTraitsIL.CreateEnumToValueCast<TEnum, short>();
			EnumTraits<TEnum>._toU16 = EnumTraitsIL.CreateEnumToValueCast<TEnum, ushort>();
			EnumTraits<TEnum>._toS32 = EnumTraitsIL.CreateEnumToValueCast<TEnum, int>();
			EnumTraits<TEnum>._toU32 = EnumTraitsIL.CreateEnumToValueCast<TEnum, uint>();
			EnumTraits<TEnum>._toS64 = EnumTraitsIL.CreateEnumToValueCast<TEnum, long>();
			EnumTraits<TEnum>._toU64 = EnumTraitsIL.CreateEnumToValueCast<TEnum, ulong>();
			EnumTraits<TEnum>._fromS64 = EnumTraitsIL.CreateFromInt64<TEnum>();
			EnumTraits<TEnum>._hasFlags = EnumTraitsIL.CreateHasFlags<TEnum>();
			EnumTraits<TEnum>._equals = EnumTraitsIL.CreateEquals<TEnum>();
			EnumTraits<TEnum>._equalsS64 = EnumTraitsIL.CreateEqualsInt64<TEnum>();
			EnumTraits<TEnum>._compare = EnumTraitsIL.CreateCompare<TEnum>();
			EnumTraits<TEnum>._bitwiseAnd = EnumTraitsIL.CreateAnd<TEnum>();
			EnumTraits<TEnum>._bitwiseOr = EnumTraitsIL.CreateOr<TEnum>();
			EnumTraits<TEnum>._bitwiseXor = EnumTraitsIL.CreateXor<TEnum>();
			EnumTraits<TEnum>._bitwiseNot = EnumTraitsIL.CreateComplement<TEnum>();

			var enumType = typeof(TEnum);
			EnumTraits<TEnum>.IsFlags = enumType.GetCustomAttributes(typeof(FlagsAttribute), false).Length > 0;

			EnumTraits<TEnum>._names = Enum.GetNames(enumType);
			EnumTraits<TEnum>._values = (TEnum[])Enum.GetValues(enumType);
			EnumTraits<TEnum>._valuesSet = new HashSet<TEnum>(EnumTraits<TEnum>._values);

			// Both extremes start at the opposite end so the first value replaces them. For an
			// enum with no members the loop never runs, leaving MinValue at long.MaxValue,
			// MaxValue at long.MinValue and AllFlags at 0.
			long minV = long.MaxValue;
			long maxV = long.MinValue;
			for (int i = 0; i < EnumTraits<TEnum>._values.Length; i++) {
				long lv = EnumTraits<TEnum>._toS64(EnumTraits<TEnum>._values[i]);
				// Every member's 64-bit value is ORed in; members 1, 2 and 8 give AllFlags 11.
				EnumTraits<TEnum>.AllFlags |= lv;
				minV = lv < minV ? lv : minV;
				maxV = lv > maxV ? lv : maxV;
			}
			EnumTraits<TEnum>.MinValue = minV;
			EnumTraits<TEnum>.MaxValue = maxV;
		}

		/// <summary>Gets the number of bytes in a value of the enum, i.e. <c>1</c> for <see cref="byte"/>, <c>2</c> for <see cref="short"/>, <c>4</c> for <see cref="int"/>, or <c>8</c> for <see cref="long"/>, respectively.</summary>
		public static byte Size => EnumTraits<TEnum>._size;

		/// <summary>Indicates whether or not the enum has values.</summary>
		public static bool IsEmpty => EnumTraits<TEnum>._values.Length == 0;

		/// <summary>Indicates whether or not the enum has the <see cref="FlagsAttribute"/>.</summary>
		public static bool IsFlags { get; }

		/// <summary>Gets the minimum value of the enum.</summary>
		public static long MinValue { get; }

		/// <summary>Gets the maximum value of the enum.</summary>
		public static long MaxValue { get; }

		/// <summary>Gets the combination of all the values of the enum.</summary>
		public static long AllFlags { get; }

		/// <summary>Gets the zero value of the enum.</summary>
		public static TEnum Zero => EnumTraits<TEnum>._fromS64(0);

		/// <summary>Gets the minimum value of the enum.</summary>
		public static TEnum Min => EnumTraits<TEnum>._fromS64(EnumTraits<TEnum>.MinValue);

		/// <summary>Gets the maximum value of the enum.</summary>
		public static TEnum Max => EnumTraits<TEnum>._fromS64(EnumTraits<TEnum>.MaxValue);

		/// <summary>Gets the combination of all the values of the enum.</summary>
		public static TEnum All => EnumTraits<TEnum>._fromS64(EnumTraits<TEnum>.AllFlags);

		/// <summary>
		/// Names and values are paired by index, and aliases appear once per name, so a value can
		/// occur more than once.
		/// </summary>
		public static IEnumerable<(string Name, TEnum Value)> GetMembers() {
			for (int i = 0; i < EnumTraits<TEnum>._names.Length; i++)
				yield return (EnumTraits<TEnum>._names[i], EnumTraits<TEnum>._values[i]);
		}


		// This is primarily for flags enums, but does an equally good job on regular enums.
		public static bool TryConvertToEnum(long integerValue, out TEnum enumValue) {
			// The integer is converted first and then validated with IsValid. For a flags enum
			// with members 1, 2 and 4, input 5 succeeds, while 8 fails and returns default, i.e.
			// zero.
			TEnum temp = EnumTraits<TEnum>.FromInt64(integerValue);
			if (EnumTraits<TEnum>.IsValid(temp)) {
				enumValue = temp;
				return true;
			}
			else {
				enumValue = default;
				return false;
			}
		}

		public static bool CanCastTo<TDestinationEnumType>() where TDestinationEnumType : struct, Enum {
			// This throws when either side is a flags enum, before any value is looked at.
			if (IsFlags || EnumTraits<TDestinationEnumType>.IsFlags)
				throw new NotImplementedException("The safe cast-check for Flags enums is not yet implemented.");

			// Each distinct value is cast to the destination and back; any value that does not
			// come back equal makes the check fail.
			foreach (var val in EnumTraits<TEnum>._valuesSet) {
				TEnum dest = EnumCaster<TDestinationEnumType, TEnum>.Cast(EnumCaster<TEnum, TDestinationEnumType>.Cast(val));
				if (!EnumTraits<TEnum>._equals(val, dest))
					return false;
			}
			return true;
		}

		public static TOtherEnum CastTo<TOtherEnum>(TEnum value) where TOtherEnum : struct, Enum {
			return EnumCaster<TEnum, TOtherEnum>.Cast(value);
		}

		public static TEnum CastFrom<TOtherEnum>(TOtherEnum value) where TOtherEnum : struct, Enum {
			return EnumCaster<TOtherEnum, TEnum>.Cast(value);
		}

		/// <summary>
		/// The cheap checks run first: distinct count, minimum, maximum and combined bits must all
		/// match before any casting. For a flags enum that passes them, the CanCastTo call below
		/// throws NotImplementedException.
		/// </summary>
		public static bool HasValuesEquivalentTo<TOtherEnum>() where TOtherEnum : struct, Enum {
			// Technically, we can cast enums with the exact same values. It wouldn't be guranteed to match on things like Flags enums offering distinct negative values
			if (EnumTraits<TEnum>._valuesSet.Count != EnumTraits<TOtherEnum>._valuesSet.Count || EnumTraits<TEnum>.MaxValue != EnumTraits<TOtherEnum>.MaxValue || EnumTraits<TEnum>.MinValue != EnumTraits<TOtherEnum>.MinValue || EnumTraits<TEnum>.AllFlags != EnumTraits<TOtherEnum>.AllFlags)
				return false;
			if (EnumTraits<TOtherEnum>.CanCastTo<TEnum>()) {
				// The other enum's values are mapped into TEnum, and the two sets are compared
				// without regard to order.
				HashSet<TEnum> castSet = [.. EnumTraits<TOtherEnum>._valuesSet.Select(EnumCaster<TOtherEnum, TEnum>.Cast)];
				return EnumTraits<TEnum>._valuesSet.SetEquals(castSet);
			}
			return false;
		}

		/// <summary>
		/// The subset and superset checks cast without a CanCastTo check first, so a value changed
		/// by the cast is compared in its cast form. Normal HashSet rules apply to empty enums: if
		/// TOtherEnum has no members, its cast set is empty and IsValueSupersetOf is true.
		/// </summary>
		public static bool IsValueSupersetOf<TOtherEnum>() where TOtherEnum : struct, Enum {
			HashSet<TEnum> castSet = [.. EnumTraits<TOtherEnum>._valuesSet.Select(EnumCaster<TOtherEnum, TEnum>.Cast)];
			return EnumTraits<TEnum>._valuesSet.IsSupersetOf(castSet);
		}

		/// <summary>
		/// A proper superset also needs at least one distinct TEnum value that no cast value
		/// matches; equal sets give false.
		/// </summary>
		public static bool IsValueProperSupersetOf<TOtherEnum>() where TOtherEnum : struct, Enum {
			HashSet<TEnum> castSet = [.. EnumTraits<TOtherEnum>._valuesSet.Select(EnumCaster<TOtherEnum, TEnum>.Cast)];
			return EnumTraits<TEnum>._valuesSet.IsProperSupersetOf(castSet);
		}

		public static bool IsValueSubsetOf<TOtherEnum>() where TOtherEnum : struct, Enum {
			HashSet<TEnum> castSet = [.. EnumTraits<TOtherEnum>._valuesSet.Select(EnumCaster<TOtherEnum, TEnum>.Cast)];
			return EnumTraits<TEnum>._valuesSet.IsSubsetOf(castSet);
		}

		public static bool IsValueProperSubsetOf<TOtherEnum>() where TOtherEnum : struct, Enum {
			HashSet<TEnum> castSet = [.. EnumTraits<TOtherEnum>._valuesSet.Select(EnumCaster<TOtherEnum, TEnum>.Cast)];
			return EnumTraits<TEnum>._valuesSet.IsProperSubsetOf(castSet);
		}

		/// <summary>Returns a value indicating whether the integer has a direct equivalent in the enum.</summary>
		public static bool IsDefined(long integerValue) {
			// "Defined" means an exact member value after conversion, so a flags combination such
			// as 3 for members 1 and 2 is not defined here, though IsValid accepts it.
			TEnum enumValue = EnumTraits<TEnum>.FromInt64(integerValue);
			return EnumTraits<TEnum>._valuesSet.Contains(enumValue);
		}

		public static bool IsDefined(TEnum value) {
			return EnumTraits<TEnum>._valuesSet.Contains(value);
		}

		public static TEnum FromInt64(long value) => EnumTraits<TEnum>._fromS64(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining), CLSCompliant(false)]
		public static sbyte ToSByte(TEnum value) => EnumTraits<TEnum>._toS8(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static byte ToByte(TEnum value) => EnumTraits<TEnum>._toU8(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static short ToInt16(TEnum value) => EnumTraits<TEnum>._toS16(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining), CLSCompliant(false)]
		public static ushort ToSUInt16(TEnum value) => EnumTraits<TEnum>._toU16(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining)] 
		public static int ToInt32(TEnum value) => EnumTraits<TEnum>._toS32(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining), CLSCompliant(false)]
		public static uint ToUInt32(TEnum value) => EnumTraits<TEnum>._toU32(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static long ToInt64(TEnum value) => EnumTraits<TEnum>._toS64(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining), CLSCompliant(false)]
		public static ulong ToUInt64(TEnum value) => EnumTraits<TEnum>._toU64(value);

		// Equality checks
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool Equals(TEnum left, TEnum right) => EnumTraits<TEnum>._equals(left, right);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool NotEqual(TEnum left, TEnum right) => !EnumTraits<TEnum>._equals(left, right);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool Equals(TEnum left, long right) => EnumTraits<TEnum>._equalsS64(left, right);

		// Comparison checks
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static int Compare(TEnum left, TEnum right) => EnumTraits<TEnum>._compare(left, right);

		// Bitwise Checks (passed into and out of methods as enum type)
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static TEnum Or(TEnum left, TEnum right) => EnumTraits<TEnum>._bitwiseOr(left, right);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static TEnum And(TEnum left, TEnum right) => EnumTraits<TEnum>._bitwiseAnd(left, right);
		[MethodImpl(MethodImplOptions.AggressiveInlining), Obsolete("Use Not instead.")]
		public static TEnum Negate(TEnum value) => EnumTraits<TEnum>._bitwiseNot(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static TEnum Not(TEnum value) => EnumTraits<TEnum>._bitwiseNot(value);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static TEnum Xor(TEnum left, TEnum right) => EnumTraits<TEnum>._bitwiseXor(left, right);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool GreaterThan(TEnum left, TEnum right) => EnumTraits<TEnum>._compare(left, right) > 0;
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool GreaterThanOrEqualTo(TEnum left, TEnum right) => EnumTraits<TEnum>._compare(left, right) >= 0;
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool LessThan(TEnum left, TEnum right) => EnumTraits<TEnum>._compare(left, right) < 0;
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool LessThanOrEqualTo(TEnum left, TEnum right) => EnumTraits<TEnum>._compare(left, right) <= 0;
		/// <summary>Checks the value is valid, while also allowing values that represnt combinations of flags.</summary>
		public static bool IsValid(TEnum value) {
			if (EnumTraits<TEnum>.IsFlags) {
				// For flags enums a value is valid when it sets no bits outside AllFlags. With
				// AllFlags 11 (1|2|8), 3 & 11 = 3 is valid, while 4 & 11 = 0 ≠ 4 is invalid; 0 is
				// always valid.
				long lv = EnumTraits<TEnum>._toS64(value);
				return (lv & EnumTraits<TEnum>.AllFlags) == lv;
			}
			else {
				// Non-flags enums fall back to exact membership in the distinct value set.
				return EnumTraits<TEnum>.IsDefined(value);
			}
		}
		/// <summary>Checks if the value is a combination of two or more flags. This is meaningless in regular enums, but common in falgs enums. This will be <c>false</c> for <c>0</c> values.</summary>
		public static bool IsComposite(TEnum value) {
			// Starting from the full value, each other non-zero member whose bits the value
			// contains clears those bits, and the method returns true once nothing remains. With
			// members 1, 2 and 4, value 3 clears 1 and then 2, giving true. Value 2 skips itself
			// and gives false. With members 1, 2 and 3, value 3 is still composite because members
			// 1 and 2 cover it.
			long lv = EnumTraits<TEnum>._toS64(value);
			long remainFlags = lv;
			// The iteration runs over the distinct set, so aliases are tested once. Because the
			// loop stops as soon as the bits are cleared, the set's order does not change the
			// result.
			foreach (var iv in EnumTraits<TEnum>.DistinctValues) {
				long liv = EnumTraits<TEnum>._toS64(iv);
				if (lv != liv && liv != 0 && EnumTraits<TEnum>._hasFlags(value, iv)) {
					remainFlags &= ~liv;
					if (remainFlags == 0)
						return true;
				}
			}
			return false;
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining), Obsolete("Use the more succinctly named Has method instead.")]
		public static bool HasFlags(TEnum value, TEnum flags) => EnumTraits<TEnum>._hasFlags(value, flags);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool Has(TEnum value, TEnum flags) => EnumTraits<TEnum>._hasFlags(value, flags);
		/// <summary>Checks if the specified 64-bit integer value has all of the bits present in the enumerated value. This method is intended for faster and more convenient comparisions with <see cref="FlagsAttribute">flags enums</see>.</summary>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool Has(TEnum value, long bits) {
			// The raw bits are converted to TEnum first so the same _hasFlags delegate serves both
			// Has overloads.
			TEnum flag = EnumTraits<TEnum>._fromS64(bits);
			return EnumTraits<TEnum>._hasFlags(value, flag);
		}
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool HasAll(TEnum value, TEnum a, TEnum b) =>
			EnumTraits<TEnum>._hasFlags(value, a) && EnumTraits<TEnum>._hasFlags(value, b);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool HasAll(TEnum value, TEnum a, TEnum b, TEnum c) =>
			EnumTraits<TEnum>._hasFlags(value, a) && EnumTraits<TEnum>._hasFlags(value, b) && EnumTraits<TEnum>._hasFlags(value, c);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool HasAny(TEnum value, TEnum a, TEnum b) =>
			EnumTraits<TEnum>._hasFlags(value, a) || EnumTraits<TEnum>._hasFlags(value, b);
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool HasAny(TEnum value, TEnum a, TEnum b, TEnum c) =>
			EnumTraits<TEnum>._hasFlags(value, a) || EnumTraits<TEnum>._hasFlags(value, b) || EnumTraits<TEnum>._hasFlags(value, c);

		/// <summary>Gets a static read-only copy of the names of the enumerated values. (A comparable method in the BCL, <seealso cref="Enum.GetNames(Type)"/>, always returns a new collection.)</summary>
		public static IReadOnlyList<string> Names => EnumTraits<TEnum>._names;

		/// <summary>Gets a static read-only copy of the enumerated values. (A comparable method in the BCL, <seealso cref="Enum.GetValues(Type)"/>, always returns a new collection.)</summary>
		public static IReadOnlyList<TEnum> Values => EnumTraits<TEnum>._values;

		/// <summary>
		/// The set itself is exposed, so aliases appear once and the order is the set's own, not
		/// declaration or sorted order.
		/// </summary>
		public static IEnumerable<TEnum> DistinctValues => EnumTraits<TEnum>._valuesSet;

		public static TEnum MaxOf(TEnum a, TEnum b) => EnumTraits<TEnum>.GreaterThan(a, b) ? a : b;
		/// <summary>
		/// The three- and four-argument overloads fold pairwise from the left, reusing the
		/// two-argument comparison; MinOf below works the same way.
		/// </summary>
		public static TEnum MaxOf(TEnum a, TEnum b, TEnum c) => EnumTraits<TEnum>.MaxOf(EnumTraits<TEnum>.MaxOf(a, b), c);
		public static TEnum MaxOf(TEnum a, TEnum b, TEnum c, TEnum d) => EnumTraits<TEnum>.MaxOf(EnumTraits<TEnum>.MaxOf(EnumTraits<TEnum>.MaxOf(a, b), c), d);
		public static TEnum MinOf(TEnum a, TEnum b) => EnumTraits<TEnum>.LessThan(a, b) ? a : b;
		public static TEnum MinOf(TEnum a, TEnum b, TEnum c) => EnumTraits<TEnum>.MinOf(EnumTraits<TEnum>.MinOf(a, b), c);
		public static TEnum MinOf(TEnum a, TEnum b, TEnum c, TEnum d) => EnumTraits<TEnum>.MinOf(EnumTraits<TEnum>.MinOf(EnumTraits<TEnum>.MinOf(a, b), c), d);
	}

	/// <summary>
	/// Only public static fields are returned, which for an enum are exactly its named members; the
	/// instance field that holds the underlying value is excluded.
	/// </summary>
	internal static class EnumReflection<TEnum> where TEnum : struct, Enum {
		public static IReadOnlyList<FieldInfo> GetFields() =>
			typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static);
		public static FieldInfo? GetField(string name) =>
			typeof(TEnum).GetField(name, BindingFlags.Public | BindingFlags.Static);
	}

	/// <summary>
	/// Each source and destination pair gets its own closed generic type. Its conversion delegate
	/// is built once, on first use, and then shared by CastTo, CastFrom, CanCastTo and the set
	/// comparisons.
	/// </summary>
	internal static class EnumCaster<TEnumSource, TEnumDest>
		where TEnumSource : struct, Enum where TEnumDest : struct, Enum {

		public static TEnumDest Cast(TEnumSource value) =>
			_func(value);

		private static readonly Func<TEnumSource, TEnumDest> _func =
			EnumTraitsIL.CreateEnumToEnumCast<TEnumSource, TEnumDest>();
	}
}
