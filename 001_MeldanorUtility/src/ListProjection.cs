using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Meldanor.Utility
{
  /// <summary>
  /// Wraps a <see cref="IReadOnlyList{T}"/> together with a value selection function, where the value selector is
  /// applied whenever a new enumerator is obtained.
  /// </summary>
  /// <typeparam name="TIn">
  /// Type of item is a <see cref="IReadOnlyList{T}"/> that is selected into <typeparamref name="TOut"/>.
  /// </typeparam>
  /// <typeparam name="TOut">
  /// Type of item produced by the selection function from an item in <see cref="IReadOnlyList{T}"/>.
  /// </typeparam>
  public readonly struct ListProjection<TIn, TOut> : IReadOnlyList<TOut>, IReadOnlyCollection<TOut>, IEnumerable<TOut>,
    IEnumerable, IEquatable<ListProjection<TIn, TOut>>, ICanBeDefault
  {
    private readonly Func<TIn, TOut> selector;

    public ListProjection(IReadOnlyList<TIn> source, Func<TIn, TOut> selector)
    {
      Source = source ?? throw new ArgumentNullException(nameof(source));
      this.selector = selector ?? throw new ArgumentNullException(nameof(selector));
    }

    public TOut this[int index] => selector(Source[index]);

    public IReadOnlyList<TIn> Source { get; }

    public bool IsDefault => Source is null || selector is null;

    public IEnumerator<TOut> GetEnumerator() => Source.Select(selector).GetEnumerator();

    public override bool Equals(object? obj)
    {
      if (obj is ListProjection<TIn, TOut> projection)
        return this.Equals(projection);
      return false;
    }

    public bool Equals(ListProjection<TIn, TOut> other)
    {
      if (IsDefault)
        return other.IsDefault;
      else if (other.IsDefault)
        return false;
      return EqualityMethods.DefaultEquals(Source, other.Source)
        && EqualityMethods.DefaultEquals(selector, other.selector);
    }

    public static bool operator ==(ListProjection<TIn, TOut> left, ListProjection<TIn, TOut> right) => left.Equals(right);
    public static bool operator !=(ListProjection<TIn, TOut> left, ListProjection<TIn, TOut> right) => !left.Equals(right);

    public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode() ^ selector.GetHashCode();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public int Count => Source.Count;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public int Length => Source.Count;
  }

  /// <summary>
  /// Wraps a <see cref="IReadOnlyCollection{T}"/> together with a value selection function, where the value selector
  /// is applied whenever a new enumerator is obtained.
  /// </summary>
  /// <typeparam name="TIn">
  /// Type of item is a <see cref="IReadOnlyCollection{T}"/> that is selected into <typeparamref name="TOut"/>.
  /// </typeparam>
  /// <typeparam name="TOut">
  /// Type of item produced by the selection function from an item in <see cref="IReadOnlyCollection{T}"/>.
  /// </typeparam>
  public readonly struct CollectionProjection<TIn, TOut> : IReadOnlyCollection<TOut>, IEnumerable<TOut>, IEnumerable,
    IEquatable<CollectionProjection<TIn, TOut>>, ICanBeDefault
  {
    private readonly Func<TIn, TOut> selector;

    public CollectionProjection(IReadOnlyCollection<TIn> source, Func<TIn, TOut> selector)
    {
      Source = source ?? throw new ArgumentNullException(nameof(source));
      this.selector = selector ?? throw new ArgumentNullException(nameof(selector));
    }

    public IReadOnlyCollection<TIn> Source { get; }

    public bool IsDefault => Source is null || selector is null;

    public IEnumerator<TOut> GetEnumerator() => Source.Select(selector).GetEnumerator();

    public override bool Equals(object? obj)
    {
      if (obj is CollectionProjection<TIn, TOut> projection)
        return this.Equals(projection);
      return false;
    }

    public bool Equals(CollectionProjection<TIn, TOut> other)
    {
      if (IsDefault)
        return other.IsDefault;
      else if (other.IsDefault)
        return false;
      return EqualityMethods.DefaultEquals(Source, other.Source)
        && EqualityMethods.DefaultEquals(selector, other.selector);
    }

    public static bool operator ==(CollectionProjection<TIn, TOut> left, CollectionProjection<TIn, TOut> right) => left.Equals(right);
    public static bool operator !=(CollectionProjection<TIn, TOut> left, CollectionProjection<TIn, TOut> right) => !left.Equals(right);

    public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode() ^ selector.GetHashCode();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public int Count => Source.Count;

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public int Length => Source.Count;
  }

  /// <summary>
  /// Wraps a <see cref="IReadOnlyCollection{T}"/> together with a value selection function, where the value selector
  /// is applied whenever a new enumerator is obtained.
  /// </summary>
  /// <typeparam name="TSource">Type of the source collection/list safely enumerable multiple times.</typeparam>
  /// <typeparam name="TIn">Type of item is a <see cref="IReadOnlyList{T}"/> that is selected into <typeparamref name="TOut"/>.</typeparam>
  /// <typeparam name="TOut">Type of item produced by the selection function from an item in <see cref="IReadOnlyList{T}"/>.</typeparam>
  public readonly struct CollectionProjection<TSource, TIn, TOut> : IReadOnlyCollection<TOut>, IEnumerable<TOut>,
    IEnumerable, IEquatable<CollectionProjection<TSource, TIn, TOut>>, ICanBeDefault
    where TSource : IReadOnlyCollection<TIn>
  {
    private readonly Func<TIn, TOut> selector;

    public CollectionProjection(TSource source, Func<TIn, TOut> selector)
    {
      Source = source ?? throw new ArgumentNullException(nameof(source));
      this.selector = selector ?? throw new ArgumentNullException(nameof(selector));
    }

    /// <summary>Returns the wrapped collection.</summary>
    public TSource Source { get; }

    /// <summary>
    /// Returns True if this instance has been initialized with a source collection and a selector function; False for
    /// default instances.
    /// </summary>
    public bool IsDefault => EqualityComparer<TSource>.Default.Equals(Source, default(TSource)) || selector is null;

    /// <summary>Returns an enumerator over the projected items.</summary>
    public IEnumerator<TOut> GetEnumerator() => Source.Select(selector).GetEnumerator();

    public override bool Equals(object? obj)
    {
      if (obj is CollectionProjection<TSource, TIn, TOut> projection)
        return this.Equals(projection);
      return false;
    }

    public bool Equals(CollectionProjection<TSource, TIn, TOut> other)
    {
      if (IsDefault)
        return other.IsDefault;
      else if (other.IsDefault)
        return false;
      return EqualityMethods.DefaultEquals<TSource?>(Source, other.Source)
        && EqualityMethods.DefaultEquals(selector, other.selector);
    }

    public static bool operator ==(CollectionProjection<TSource, TIn, TOut> left, CollectionProjection<TSource, TIn, TOut> right) => left.Equals(right);
    public static bool operator !=(CollectionProjection<TSource, TIn, TOut> left, CollectionProjection<TSource, TIn, TOut> right) => !left.Equals(right);

    public override int GetHashCode() => IsDefault ? 0 : Source.GetHashCode() ^ selector.GetHashCode();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

    public int Count => Source.Count;

    /// <summary>Returns the number of wrapped items.</summary>

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public int Length => Source.Count;
  }
}
