/*
 * Defines small value types used as union case markers and wrappers, plus extension methods over
 * IMaybeHas. None, True and False carry no data, while Success and Error each wrap one value and
 * convert implicitly to and from it. Each extension calls TryGetValue once and chooses a delegate
 * or a default from its result.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
	public readonly struct None
	{
		/// <summary>
		/// Value and New each build a fresh default instance.
		/// </summary>
		public static None Value => new None();
		public static None New() => new None();
	}

	public readonly struct Success<T>
	{
		public Success(T value)
		{
			Value = value;
		}

		public T Value { get; }

		/// <summary>
		/// Conversions run both ways, so a plain T can be passed where Success&lt;T&gt; is expected
		/// and read back without using Value.
		/// </summary>
		public static implicit operator Success<T>(T value) => new Success<T>(value);
		public static implicit operator T(Success<T> success) => success.Value;
	}

	public readonly struct Error<T>
	{
		public Error(T value)
		{
			Value = value;
		}

		public T Value { get; }

		public static implicit operator Error<T>(T value) => new Error<T>(value);
		public static implicit operator T(Error<T> error) => error.Value;
	}

	public readonly struct True
	{
		/// <summary>
		/// The marker converts to both Boolean and Boolean?, so it can stand in for either.
		/// </summary>
		public static implicit operator Boolean (True a) => true;
		public static implicit operator Boolean?(True a) => true;
		public static True Value => new True();
	}

	public readonly struct False
	{
		public static implicit operator Boolean (False a) => false;
		public static implicit operator Boolean?(False a) => false;
		public static False Value => new False();
	}

	public static class HasExtensions
	{
		/// <summary>
		/// Returns whether a value was present, and action runs only in that case.
		/// </summary>
		public static Boolean TryGet<T>(this IMaybeHas<T> maybe, Action<T> action)
		{
			if (maybe is null) { throw new ArgumentNullException(nameof(maybe)); }
			if (action is null) { throw new ArgumentNullException(nameof(action)); }

			if (maybe.TryGetValue(out var value))
			{
				action(value);
				return true;
			}

			return false;
		}

		/// <summary>
		/// With no value present the result is default(TResult), such as null or 0, so a value
		/// mapped to its default looks the same as absence.
		/// </summary>
		[return: MaybeNull]
		public static TResult Match<T, TResult>(this IMaybeHas<T> maybe, Func<T, TResult> ifHas)
		{
			if (maybe is null) { throw new ArgumentNullException(nameof(maybe)); }
			if (ifHas is null) { throw new ArgumentNullException(nameof(ifHas)); }

			if (maybe.TryGetValue(out var value))
			{
				return ifHas(value);
			}

			return default!;
		}

		/// <summary>
		/// otherwise is invoked only when TryGetValue reports no value.
		/// </summary>
		public static TResult Match<T, TResult>(this IMaybeHas<T> maybe, Func<T, TResult> ifHas, Func<TResult> otherwise)
		{
			if (maybe is null) { throw new ArgumentNullException(nameof(maybe)); }
			if (ifHas is null) { throw new ArgumentNullException(nameof(ifHas)); }
			if (otherwise is null) { throw new ArgumentNullException(nameof(otherwise)); }

			if (maybe.TryGetValue(out var value))
			{
				return ifHas(value);
			}

			return otherwise();
		}
	}
}
