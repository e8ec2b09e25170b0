/*
 * Builds unions from OneOfBase whose case types all derive from or implement one common type
 * TCommon, in forms with two to five cases, so a caller can handle every case through a single
 * TCommon delegate. Each typed constructor passes the base its case index and value, and sets
 * every other slot to default. Match and Switch take a required TCommon delegate and optional
 * per-case delegates. A case left null is routed to the common delegate, and the full set goes to
 * the base Match or Switch. AsCommon and the implicit conversion to TCommon rely on that Match
 * with an identity delegate.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
	/// <summary>
	/// This is the two-case form, and it is the only one with a protected parameterless
	/// constructor, which calls base() with no index or value.
	/// </summary>
	public class CommonOneOf<TCommon, T0, T1> : OneOfBase<T0, T1>
		where T0 : TCommon
		where T1 : TCommon
	{
		protected CommonOneOf() : base() { }
		/// <summary>
		/// The index given to base matches the position of the type argument, so T0 is 0 and T1 is
		/// 1. The unused slot holds default(T1), which is null for a reference type.
		/// </summary>
		public CommonOneOf(T0 t0) : base(0, t0, default(T1)) { }
		public CommonOneOf(T1 t1) : base(1, default(T0), t1) { }

		/// <summary>
		/// Only the identity delegate is passed, so every case falls back to fd and the stored
		/// value comes back typed as TCommon, whichever case was set.
		/// </summary>
		public TCommon AsCommon => Match(tc => tc);

		/// <summary>
		/// A null wrapper converts to default(TCommon) rather than throwing. MaybeNull tells the
		/// nullability analysis that the result may be null.
		/// </summary>
		[return: MaybeNull]
		public static implicit operator TCommon(CommonOneOf<TCommon, T0, T1> oneOf) => (oneOf is not null) ? (oneOf.AsCommon) : default(TCommon);

		/// <summary>
		/// fd is required even when every per-case delegate is given, because the null check runs
		/// before any fallback is chosen. For example, Match(c =&gt; c.ToString(), f1: t1 =&gt;
		/// "one") uses f1 when case 1 is set and fd for case 0.
		/// </summary>
		public TResult Match<TResult>(
			Func<TCommon, TResult> fd,
			Func<T0, TResult>? f0 = null,
			Func<T1, TResult>? f1 = null)
		{
			if (fd is null) { throw new ArgumentNullException(nameof(fd)); }

			// Each fallback lambda compiles because the where constraints make every Tn
			// convertible to TCommon.
			return base.Match(
				f0 ?? (t0 => fd(t0)),
				f1 ?? (t1 => fd(t1)));
		}

		/// <summary>
		/// This follows the same routing as Match but for side effects: a supplied per-case action
		/// replaces fd for that case only.
		/// </summary>
		public void Switch(
			Action<TCommon> fd,
			Action<T0>? f0 = null,
			Action<T1>? f1 = null)
		{
			if (fd is null) { throw new ArgumentNullException(nameof(fd)); }

			base.Switch(
				f0 ?? (t0 => fd(t0)),
				f1 ?? (t1 => fd(t1)));
		}
	}

	/// <summary>
	/// The three-case form has no parameterless constructor, so an instance starts from one of its
	/// typed constructors.
	/// </summary>
	public class CommonOneOf<TCommon, T0, T1, T2> : OneOfBase<T0, T1, T2>
		where T0 : TCommon
		where T1 : TCommon
		where T2 : TCommon
	{
		public CommonOneOf(T0 t0) : base(0, t0, default(T1), default(T2)) { }
		public CommonOneOf(T1 t1) : base(1, default(T0), t1, default(T2)) { }
		public CommonOneOf(T2 t2) : base(2, default(T0), default(T1), t2) { }

		public TCommon AsCommon => Match(tc => tc);

		[return: MaybeNull]
		public static implicit operator TCommon(CommonOneOf<TCommon, T0, T1, T2> oneOf) => (oneOf is not null) ? (oneOf.AsCommon) : default(TCommon);

		public TResult Match<TResult>(
			Func<TCommon, TResult> fd,
			Func<T0, TResult>? f0 = null,
			Func<T1, TResult>? f1 = null,
			Func<T2, TResult>? f2 = null)
		{
			if (fd is null) { throw new ArgumentNullException(nameof(fd)); }

			return base.Match(
				f0 ?? (t0 => fd(t0)),
				f1 ?? (t1 => fd(t1)),
				f2 ?? (t2 => fd(t2)));
		}

		public void Switch(
			Action<TCommon> fd,
			Action<T0>? f0 = null,
			Action<T1>? f1 = null,
			Action<T2>? f2 = null)
		{
			if (fd is null) { throw new ArgumentNullException(nameof(fd)); }

			base.Switch(
				f0 ?? (t0 => fd(t0)),
				f1 ?? (t1 => fd(t1)),
				f2 ?? (t2 => fd(t2)));
		}
	}

	public class CommonOneOf<TCommon, T0, T1, T2, T3> : OneOfBase<T0, T1, T2, T3>
		where T0 : TCommon
		where T1 : TCommon
		where T2 : TCommon
		where T3 : TCommon
	{
		public CommonOneOf(T0 t0) : base(0, t0, default(T1), default(T2), default(T3)) { }
		public CommonOneOf(T1 t1) : base(1, default(T0), t1, default(T2), default(T3)) { }
		public CommonOneOf(T2 t2) : base(2, default(T0), default(T1), t2, default(T3)) { }
		public CommonOneOf(T3 t3) : base(3, default(T0), default(T1), default(T2), t3) { }

		public TCommon AsCommon => Match(tc => tc);

		[return: MaybeNull]
		public static implicit operator TCommon(CommonOneOf<TCommon, T0, T1, T2, T3> oneOf) => (oneOf is not null) ? (oneOf.AsCommon) : default(TCommon);

		public TResult Match<TResult>(
			Func<TCommon, TResult> fd,
			Func<T0, TResult>? f0 = null,
			Func<T1, TResult>? f1 = null,
			Func<T2, TResult>? f2 = null,
			Func<T3, TResult>? f3 = null)
		{
			if (fd is null) { throw new ArgumentNullException(nameof(fd)); }

			return base.Match(
				f0 ?? (t0 => fd(t0)),
				f1 ?? (t1 => fd(t1)),
				f2 ?? (t2 => fd(t2)),
				f3 ?? (t3 => fd(t3)));
		}

		public void Switch(
			Action<TCommon> fd,
			Action<T0>? f0 = null,
			Action<T1>? f1 = null,
			Action<T2>? f2 = null,
			Action<T3>? f3 = null)
		{
			if (fd is null) { throw new ArgumentNullException(nameof(fd)); }

			base.Switch(
				f0 ?? (t0 => fd(t0)),
				f1 ?? (t1 => fd(t1)),
				f2 ?? (t2 => fd(t2)),
				f3 ?? (t3 => fd(t3)));
		}
	}

	/// <summary>
	/// In the five-case form, T4 is stored with index 4 and every other slot holds its default.
	/// </summary>
	public class CommonOneOf<TCommon, T0, T1, T2, T3, T4> : OneOfBase<T0, T1, T2, T3, T4>
		where T0 : TCommon
		where T1 : TCommon
		where T2 : TCommon
		where T3 : TCommon
		where T4 : TCommon
	{
		public CommonOneOf(T0 t0) : base(0, t0, default(T1), default(T2), default(T3), default(T4)) { }
		public CommonOneOf(T1 t1) : base(1, default(T0), t1, default(T2), default(T3), default(T4)) { }
		public CommonOneOf(T2 t2) : base(2, default(T0), default(T1), t2, default(T3), default(T4)) { }
		public CommonOneOf(T3 t3) : base(3, default(T0), default(T1), default(T2), t3, default(T4)) { }
		public CommonOneOf(T4 t4) : base(4, default(T0), default(T1), default(T2), default(T3), t4) { }

		public TCommon AsCommon => Match(tc => tc);

		[return: MaybeNull]
		public static implicit operator TCommon(CommonOneOf<TCommon, T0, T1, T2, T3, T4> oneOf) => (oneOf is not null) ? (oneOf.AsCommon) : default(TCommon);

		public TResult Match<TResult>(
			Func<TCommon, TResult> fd,
			Func<T0, TResult>? f0 = null,
			Func<T1, TResult>? f1 = null,
			Func<T2, TResult>? f2 = null,
			Func<T3, TResult>? f3 = null,
			Func<T4, TResult>? f4 = null)
		{
			if (fd is null) { throw new ArgumentNullException(nameof(fd)); }

			return base.Match(
				f0 ?? (t0 => fd(t0)),
				f1 ?? (t1 => fd(t1)),
				f2 ?? (t2 => fd(t2)),
				f3 ?? (t3 => fd(t3)),
				f4 ?? (t4 => fd(t4)));
		}

		public void Switch(
			Action<TCommon> fd,
			Action<T0>? f0 = null,
			Action<T1>? f1 = null,
			Action<T2>? f2 = null,
			Action<T3>? f3 = null,
			Action<T4>? f4 = null)
		{
			if (fd is null) { throw new ArgumentNullException(nameof(fd)); }

			// As in the smaller forms, only cases whose action was omitted reach fd.
			base.Switch(
				f0 ?? (t0 => fd(t0)),
				f1 ?? (t1 => fd(t1)),
				f2 ?? (t2 => fd(t2)),
				f3 ?? (t3 => fd(t3)),
				f4 ?? (t4 => fd(t4)));
		}
	}
}
