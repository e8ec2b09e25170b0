using System;
using System.Collections;
using System.Collections.Generic;

namespace Meldanor.Utility
{
  // A value type for grouping an IEnumerable and its length.

  /// <summary>Wraps a sequence together with its known or lazily computed length.</summary>
  public readonly struct EnumerableWithLength<TItem> : IReadOnlyCollection<TItem>, IEquatable<EnumerableWithLength<TItem>>, ICanBeDefault
  {
    /// <summary>
    /// For constant lengths given in the constructor.
    /// </summary>
    private readonly int constCount;

    /// <summary>
    /// For dynamic lengths given as delegate function in the constructor.
    /// </summary>
    private readonly Func<int>? getCount;

    /// <summary>
    /// Creates the value with a <see cref="int"/> constant as length that is known beforehand.
    /// </summary>
    public EnumerableWithLength(IEnumerable<TItem> source, int count)
    {
      Source = source ?? throw new ArgumentNullException(nameof(source));
      if (count < 0)
        throw new ArgumentOutOfRangeException(nameof(count), count, "Value cannot be negative.");

      this.constCount = count;
      this.getCount = null;
    }

    /// <summary>
    /// Creates the value with a delegate function to calculate or access the length when requested.
    /// </summary>
    public EnumerableWithLength(IEnumerable<TItem> source, Func<int> getCount)
    {
      Source = source ?? throw new ArgumentNullException(nameof(source));
      this.constCount = int.MinValue;
      this.getCount = getCount ?? throw new ArgumentNullException(nameof(getCount));
    }

    /// <summary>
    /// Returns a value indicating whether this instance represents a default value.
    /// </summary>
    public bool IsDefault => Source is null;

    /// <summary>
    /// The potentially lazily computed length of the sequence.
    /// </summary>
    public int Count => getCount?.Invoke() ?? constCount;

    #region Value Equality

    public override bool Equals(object? obj)
    {
      if (obj is EnumerableWithLength<TItem> value)
        return this.Equals(value);
      return false;
    }

    public bool Equals(EnumerableWithLength<TItem> other)
    {
      if (IsDefault)
        return other.IsDefault;
      else if (other.IsDefault)
        return false;
      else
        return EqualityMethods.DefaultEquals(Source, other.Source);
    }

    public static bool operator ==(EnumerableWithLength<TItem> left, EnumerableWithLength<TItem> right) => left.Equals(right);
    public static bool operator !=(EnumerableWithLength<TItem> left, EnumerableWithLength<TItem> right) => !left.Equals(right);

    public override int GetHashCode()
    {
      if (IsDefault)
        return 0;
      else
        return Source.GetHashCode();
    }

    #endregion Value Equality

    #region IEnumerable Support

    /// <summary>Returns the encapsulated sequence.</summary>
    public IEnumerable<TItem> Source { get; }

    IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator() => Source.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => Source.GetEnumerator();

    #endregion IEnumerable Support
  }
}
