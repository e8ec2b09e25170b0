using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    /// <summary>A struct that can tell whether it is <c>default</c>.</summary>
    public interface ICanBeDefault
    {
        bool IsDefault { get; }
    }

    /// <summary>A sequence that holds at least one item.</summary>
    public interface INonEmptyEnumerable<out T> : IEnumerable<T>
    {
        T First { get; }
    }

    public interface INonEmptyCollection<out T> : INonEmptyEnumerable<T>, IReadOnlyCollection<T>
    {
    }

    public interface INonEmptyList<out T> : INonEmptyCollection<T>, IReadOnlyList<T>
    {
        T Last { get; }
    }

    public interface IConvertTo<out T>
    {
        T Convert();
    }

    /// <summary>Implemented by callers: a value that may convert itself to <typeparamref name="TTo"/>.</summary>
    public interface ITryConvertTo<TTo>
    {
        TTo TryConvert(out bool success);
    }

    /// <summary>Implemented by callers: converts <typeparamref name="TFrom"/> values to <typeparamref name="TTo"/> when it can.</summary>
    public interface ITryConverter<TFrom, TTo>
    {
        TTo TryConvert(TFrom from, out bool success);
    }

    /// <summary>A wrapper that exposes the object it wraps as its identity.</summary>
    public interface IAm
    {
        object Identity { get; }
    }

    public interface IAm<out T> : IAm
    {
        new T Identity { get; }
    }
}
