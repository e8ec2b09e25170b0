using System;
using System.Collections.Generic;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility
{
  /// <summary>
  /// Methods for mapping values in an enumerable sequence by a user-supplied wrapper function into a new enumerable
  /// sequence of transformed items.
  /// </summary>
  public static class EnumerableToListFilterMapExtensions
  {
    /// <summary>
    /// Enumerates all values in a sequence into a <see cref="List{T}"/> having the specified initial capacity.
    /// </summary>
    public static List<T> ToList<T>(this IEnumerable<T> source, int initialCapacity)
    {
      if (source is null)
        throw new ArgumentNullException(nameof(source));
      if (initialCapacity < 0)
        throw new ArgumentOutOfRangeException(nameof(initialCapacity), initialCapacity, "Value cannot be less than zero.");

      var result = new List<T>(capacity: initialCapacity);
      result.AddRange(source);
      return result;
    }

    /// <summary>
    /// Maps values in an enumerable sequence into a <see cref="List{T}"/> using the specified filter and map functions.
    /// </summary>
    public static List<TOut> ToList<TSource, TOut>(this IEnumerable<TSource> source, Func<TSource, bool>? filter,
      Func<TSource, TOut> map, int? initialCapacity = null)
    {
      if (source is null)
        throw new ArgumentNullException(nameof(source));
      if (map is null)
        throw new ArgumentNullException(nameof(map));
      if (initialCapacity.HasValue && initialCapacity.Value < 0)
        throw new ArgumentOutOfRangeException(nameof(initialCapacity), initialCapacity, "Value cannot be less than zero.");

      List<TOut> list;
      if (initialCapacity.HasValue)
        list = new List<TOut>(capacity: initialCapacity.Value);
      else if (EnumerableExtensions.TryGetCount(source, out int initialCount))
        list = new List<TOut>(capacity: initialCount);
      else
        list = new List<TOut>();

      foreach (var sourceValue in source)
      {
        if (filter is null || filter(sourceValue))
        {
          var outValue = map(sourceValue);
          list.Add(outValue);
        }
      }

      return list;
    }

    /// <summary>
    /// Maps values in an enumerable sequence into a <see cref="List{T}"/> using the specified map function.
    /// </summary>
    public static List<TOut> ToList<TSource, TOut>(this IEnumerable<TSource> source,
      Func<TSource, TOut> map, int? initialCapacity = null) =>
      ToList(source, (Func<TSource, bool>?)null, map, initialCapacity);

    /// <summary>
    /// Maps values in an enumerable sequence into the specified <see cref="List{T}"/> using the specified map function.
    /// </summary>
    [return: ReturnsParameter("intoList")]
    public static List<TOut> ToList<TSource, TOut>(this IEnumerable<TSource> source,
      Func<TSource, TOut> map, List<TOut> intoList)
    {
      if (source is null)
        throw new ArgumentNullException(nameof(source));
      if (map is null)
        throw new ArgumentNullException(nameof(map));
      if (intoList is null)
        throw new ArgumentNullException(nameof(intoList));

      foreach (var sourceValue in source)
      {
        var outValue = map(sourceValue);
        intoList.Add(outValue);
      }

      return intoList;
    }
  }
}
