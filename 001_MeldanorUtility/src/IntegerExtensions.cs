/*
 * Tells whether a value equals any of a set of candidates, for every built-in integer type, for
 * char, for string and for any enumeration type. Each type gets the same five overloads: two,
 * three or four fixed candidates compared with short-circuiting ==, a params array, and an
 * IEnumerable sequence. The last two throw ArgumentNullException for a null collection and then
 * hand the search to LINQ's Any, which stops at the first match. For two to four candidates, C#
 * overload resolution picks the fixed overloads over the params form, so no array is built; from
 * five candidates on, the params overload is used. The methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility {
	/// <summary>
	/// The Obsolete attribute gives every call site a compiler warning, not an error, so existing
	/// calls still build and behave the same. The unsigned overloads carry CLSCompliant(false)
	/// because unsigned parameter types are outside the CLS; the compiler checks this only when the
	/// assembly claims CLS compliance. As static extension methods they can also be called on a
	/// null string receiver.
	/// </summary>
	[Obsolete("Obsoleted by C#'s `is` operator.")]
	public static class IntegerExtensions {
		#region ulong

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ulong value, ulong value0, ulong value1) {
			// Worked example: for value 5 with candidates 3 and 5, the code compares 5 with 3
			// (false), then 5 with 5 (true); once one comparison is true, || evaluates no later
			// candidates.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ulong value, ulong value0, ulong value1, ulong value2) {
			// Candidates are tested from left to right. Putting the likeliest one first saves
			// comparisons but never changes the result.
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ulong value, ulong value0, ulong value1, ulong value2, ulong value3) {
			// Repeated candidates, as in value 7 against 7, 7, 8, 9, do no harm: the first equal
			// one already returns true.
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ulong value, params ulong[] values) {
			// A null array arrives only when the caller passes one explicitly, such as
			// (ulong[])null. A call with no candidates produces an empty array instead and goes on
			// to the length check.
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// Any would give the same false for an empty array; this shortcut returns it without
			// enumerating.
			if (values.Length == 0) {
				return false;
			}
			// Any walks the array from index 0 and returns at the first element equal to value.
			// For { 1, 9, 9 } and value 9 it stops at index 1.
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ulong value, IEnumerable<ulong> values) {
			// There is no separate empty check here, because Any on an empty sequence already
			// returns false.
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// The sequence is enumerated only up to the first match, so a lazily produced sequence
			// may be left partly unread. A sequence that never ends and never matches keeps the
			// call from returning. A ulong[] argument binds to the params overload instead,
			// because an exact array type is a better match than the conversion to IEnumerable.
			return values.Any(v => (v == value));
		}

		#endregion

		#region long

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this long value, long value0, long value1) {
			// This is exact signed equality with no conversion to an unsigned type. For value -1
			// with candidates 0 and -1, the second comparison matches.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this long value, long value0, long value1, long value2) {
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this long value, long value0, long value1, long value2, long value3) {
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this long value, params long[] values) {
			// The null check runs before anything else, so a null array is reported even when
			// value would have matched nothing.
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			if (values.Length == 0) {
				return false;
			}
			// The lambda captures value, and v == value is plain long equality. For values { 10,
			// 20, 30 } and value 20 the result is true after two comparisons.
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this long value, IEnumerable<long> values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// A List<long>, a HashSet<long> or a LINQ query all bind here. Any with a predicate
			// always enumerates item by item, so a set's own fast lookup is not used.
			return values.Any(v => (v == value));
		}

		#endregion

		#region uint

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this uint value, uint value0, uint value1) {
			// Equality covers the full unsigned range, so values above int.MaxValue compare
			// exactly as written, with no sign involved.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this uint value, uint value0, uint value1, uint value2) {
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this uint value, uint value0, uint value1, uint value2, uint value3) {
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this uint value, params uint[] values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// A call with no candidates at all passes an empty uint[] and ends here with false.
			if (values.Length == 0) {
				return false;
			}
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this uint value, IEnumerable<uint> values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// Elements are compared in enumeration order; the same sequence with the same contents
			// always gives the same answer, whatever order its items come in.
			return values.Any(v => (v == value));
		}

		#endregion

		#region int

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this int value, int value0, int value1) {
			// Integer literals bind to these int overloads without any conversion. For value 3
			// with candidates 1 and 2, both comparisons run and the result is false.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this int value, int value0, int value1, int value2) {
			// Only ==, the same operator callers would write themselves, is used, so the result
			// matches the expanded expression exactly.
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this int value, int value0, int value1, int value2, int value3) {
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this int value, params int[] values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			if (values.Length == 0) {
				return false;
			}
			// Only the first equal element matters; elements after it are never read.
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this int value, IEnumerable<int> values) {
			// Passing an int[] picks the params overload above, while other collections of int
			// come here; for the same elements both give the same result.
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			return values.Any(v => (v == value));
		}

		#endregion

		#region ushort

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ushort value, ushort value0, ushort value1) {
			// Both operands are promoted to int before ==. Every ushort maps to a distinct int, so
			// this changes nothing about which values are equal.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ushort value, ushort value0, ushort value1, ushort value2) {
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ushort value, ushort value0, ushort value1, ushort value2, ushort value3) {
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ushort value, params ushort[] values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// Same empty-array shortcut as the other types: no candidates means false.
			if (values.Length == 0) {
				return false;
			}
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this ushort value, IEnumerable<ushort> values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// The lambda compares each element with value through the same promotion to int as the
			// fixed overloads.
			return values.Any(v => (v == value));
		}

		#endregion

		#region short

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this short value, short value0, short value1) {
			// Promotion to int keeps the sign: short -1 becomes int -1, so it equals only a
			// candidate of -1 and never 65535.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this short value, short value0, short value1, short value2) {
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this short value, short value0, short value1, short value2, short value3) {
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this short value, params short[] values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// An empty candidate list never matches, not even when value is 0.
			if (values.Length == 0) {
				return false;
			}
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this short value, IEnumerable<short> values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// A sequence holding value several times still returns true on its first occurrence.
			return values.Any(v => (v == value));
		}

		#endregion

		#region byte

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this byte value, byte value0, byte value1) {
			// Bytes are promoted to int before comparison; 255 matches only 255, since a byte
			// candidate can't hold any other form of it.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this byte value, byte value0, byte value1, byte value2) {
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this byte value, byte value0, byte value1, byte value2, byte value3) {
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this byte value, params byte[] values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			if (values.Length == 0) {
				return false;
			}
			// For values { 0, 128, 255 } and value 128, the result is true at the second element.
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this byte value, IEnumerable<byte> values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// A byte[] goes to the params overload; a Stream or other byte source must be turned
			// into IEnumerable<byte> to come here.
			return values.Any(v => (v == value));
		}

		#endregion

		#region sbyte

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this sbyte value, sbyte value0, sbyte value1) {
			// Signed bytes keep their sign when promoted, so -128 matches only a candidate of
			// -128.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this sbyte value, sbyte value0, sbyte value1, sbyte value2) {
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this sbyte value, sbyte value0, sbyte value1, sbyte value2, sbyte value3) {
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this sbyte value, params sbyte[] values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			if (values.Length == 0) {
				return false;
			}
			// Any stops at the first element equal to value; the remaining elements are never
			// read.
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		[CLSCompliant(false)]
		public static bool IsOneOf(this sbyte value, IEnumerable<sbyte> values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// Same search as the params overload, but over any enumerable source of sbyte.
			return values.Any(v => (v == value));
		}

		#endregion

		#region char

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this char value, char value0, char value1) {
			// char equality compares UTF-16 code units exactly, with no case folding, culture or
			// normalization, so 'a' does not match 'A'.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this char value, char value0, char value1, char value2) {
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this char value, char value0, char value1, char value2, char value3) {
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this char value, params char[] values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			if (values.Length == 0) {
				return false;
			}
			// With char arrays of separators, for example { ',', ';' }, the call is true when
			// value is one of them.
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this char value, IEnumerable<char> values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// A string argument binds here because string implements IEnumerable<char>. For value
			// 'e' with candidates "aeiou", the search matches at the second character.
			return values.Any(v => (v == value));
		}

		#endregion

		#region string

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this string value, string value0, string value1) {
			// string == compares contents ordinally and case-sensitively, not references, and null
			// equals only null. For "Abc" with candidates "abc" and "ABC" the result is false.
			return value == value0 || value == value1;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this string value, string value0, string value1, string value2) {
			// A null value is allowed and matches only a null candidate: for a null value with
			// candidates "a", null, "b", the match is the second candidate.
			return value == value0 || value == value1 || value == value2;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this string value, string value0, string value1, string value2, string value3) {
			return value == value0 || value == value1 || value == value2 || value == value3;
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this string value, params string[] values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			if (values.Length == 0) {
				return false;
			}
			// Each element is compared with the overloaded string ==, so null elements in the
			// array are allowed and match only a null value.
			return values.Any(v => (v == value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf(this string value, IEnumerable<string> values) {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// A null element in the sequence is compared like any other, ordinally and without
			// throwing.
			return values.Any(v => (v == value));
		}

		#endregion

		#region enum

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/> or <paramref name="value1"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf<TEnum>(this TEnum value, TEnum value0, TEnum value1) where TEnum : struct, Enum {
			// Comparison goes through EnumTraits<TEnum>.Equals because == is not defined for a
			// generic TEnum, even under the struct, Enum constraint.
			return (EnumTraits<TEnum>.Equals(value, value0) || EnumTraits<TEnum>.Equals(value, value1));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// or <paramref name="value2"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf<TEnum>(this TEnum value, TEnum value0, TEnum value1, TEnum value2) where TEnum : struct, Enum {
			// Short-circuiting still applies: once one call returns true, no further
			// EnumTraits<TEnum>.Equals calls are made.
			return (EnumTraits<TEnum>.Equals(value, value0) || EnumTraits<TEnum>.Equals(value, value1) || EnumTraits<TEnum>.Equals(value, value2));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is either <paramref name="value0"/>, <paramref name="value1"/>,
		/// <paramref name="value2"/>, or <paramref name="value3"/>, <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf<TEnum>(this TEnum value, TEnum value0, TEnum value1, TEnum value2, TEnum value3) where TEnum : struct, Enum {
			// TEnum is inferred from value, and the Enum constraint rules out non-enum types, so
			// these overloads bind only to enumeration values; plain integers use the typed
			// overloads above.
			return (EnumTraits<TEnum>.Equals(value, value0) || EnumTraits<TEnum>.Equals(value, value1) || EnumTraits<TEnum>.Equals(value, value2) || EnumTraits<TEnum>.Equals(value, value3));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf<TEnum>(this TEnum value, params TEnum[] values) where TEnum : struct, Enum {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			if (values.Length == 0) {
				return false;
			}
			// Each element is passed to EnumTraits<TEnum>.Equals together with value until one
			// call returns true.
			return values.Any(v => EnumTraits<TEnum>.Equals(v, value));
		}

		/// <summary>
		/// Returns <c>true</c> if <paramref name="value"/> is one of <paramref name="values"/>,
		/// <c>false</c> otherwise.
		/// </summary>
		public static bool IsOneOf<TEnum>(this TEnum value, IEnumerable<TEnum> values) where TEnum : struct, Enum {
			if (values == null) {
				throw new ArgumentNullException(nameof(values));
			}
			// The search is the same as the params overload, but over any sequence of TEnum,
			// enumerated only up to the first match.
			return values.Any(v => EnumTraits<TEnum>.Equals(v, value));
		}

		#endregion
	}
}
