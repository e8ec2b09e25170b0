using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
  public static class EnumerableAggregateExtensions
  {
    /// <summary>
    /// Calculates the sum, arithmetic mean, least and largest values of the provided sequence of <see cref="int"/> values.
    /// </summary>
    public static (int itemCount, long sum, int? minimum, int? maximum, double? average)
      AggregateStock(this IEnumerable<int> i32Values)
    {
      if (i32Values is null)
        throw new ArgumentNullException(nameof(i32Values));

      long sum = 0;
      int itemCount = 0;
      int minimum = int.MaxValue, maximum = int.MinValue;

      foreach (var num in i32Values)
      {
        ++itemCount;
        sum += num;
        if (num < minimum)
          minimum = num;
        if (num > maximum)
          maximum = num;
      }

      if (itemCount == 0)
        return (0, 0, null, null, null);

      var average = (double)sum / itemCount;
      return (itemCount, sum, minimum, maximum, average);
    }

    /// <summary>
    /// Calculates the sum, arithmetic mean, least and largest values of the provided sequence of <see cref="long"/> values.
    /// </summary>
    public static (int itemCount, long sum, long? minimum, long? maximum, double? average)
      AggregateStock(this IEnumerable<long> i64Values)
    {
      if (i64Values is null)
        throw new ArgumentNullException(nameof(i64Values));

      long sum = 0;
      int itemCount = 0;
      long minimum = long.MaxValue, maximum = long.MinValue;

      foreach (var num in i64Values)
      {
        ++itemCount;
        sum += num;
        if (num < minimum)
          minimum = num;
        if (num > maximum)
          maximum = num;
      }

      if (itemCount == 0)
        return (0, 0, null, null, null);

      var average = (double)sum / itemCount;
      return (itemCount, sum, minimum, maximum, average);
    }

    /// <summary>
    /// Calculates the sum, arithmetic mean, least and largest values of the provided sequence of <see cref="double"/> values.
    /// </summary>
    public static (int itemCount, double sum, double? minimum, double? maximum, double? average)
      AggregateStock(this IEnumerable<double> dblValues)
    {
      if (dblValues is null)
        throw new ArgumentNullException(nameof(dblValues));

      double sum = 0;
      int itemCount = 0;
      double minimum = double.MaxValue, maximum = double.MinValue;

      foreach (var num in dblValues)
      {
        ++itemCount;
        sum += num;
        if (num < minimum)
          minimum = num;
        if (num > maximum)
          maximum = num;
      }

      if (itemCount == 0)
        return (0, 0, null, null, null);

      var average = sum / itemCount;
      return (itemCount, sum, minimum, maximum, average);
    }

    /// <summary>
    /// Calculates the sum, arithmetic mean, least and largest values of the provided sequence of <see cref="decimal"/> values.
    /// </summary>
    public static (int itemCount, decimal sum, decimal? minimum, decimal? maximum, decimal? average)
      AggregateStock(this IEnumerable<decimal> decValues)
    {
      if (decValues is null)
        throw new ArgumentNullException(nameof(decValues));

      decimal sum = 0;
      int itemCount = 0;
      decimal minimum = decimal.MaxValue, maximum = decimal.MinValue;

      foreach (var num in decValues)
      {
        ++itemCount;
        sum += num;
        if (num < minimum)
          minimum = num;
        if (num > maximum)
          maximum = num;
      }

      if (itemCount == 0)
        return (0, 0, null, null, null);

      var average = sum / itemCount;
      return (itemCount, sum, minimum, maximum, average);
    }

    /// <summary>
    /// Calculates the arithmetic mean of the specified sequence of <see cref="int"/> values, or returns null if the
    /// sequence is empty.
    /// </summary>
    public static double? TryAvg(this IEnumerable<int> i32Values)
    {
      if (i32Values is null)
        throw new ArgumentNullException(nameof(i32Values));

      long sum = 0, itemCount = 0;
      foreach (var num in i32Values)
      {
        sum += num;
        ++itemCount;
      }

      if (itemCount > 0L)
        return (double)sum / itemCount;

      return null;
    }

    /// <summary>
    /// Calculates the arithmetic mean of the specified sequence of <see cref="long"/> values, or returns null if the
    /// sequence is empty.
    /// </summary>
    public static double? TryAvg(this IEnumerable<long> i64Values)
    {
      if (i64Values is null)
        throw new ArgumentNullException(nameof(i64Values));

      long sum = 0, itemCount = 0;
      foreach (var num in i64Values)
      {
        sum += num;
        ++itemCount;
      }

      if (itemCount > 0L)
        return (double)sum / itemCount;

      return null;
    }

    /// <summary>
    /// Calculates the arithmetic mean of the specified sequence of <see cref="double"/> values, or returns null if the
    /// sequence is empty.
    /// </summary>
    public static double? TryAvg(this IEnumerable<double> dblValues)
    {
      if (dblValues is null)
        throw new ArgumentNullException(nameof(dblValues));

      double sum = 0;
      long itemCount = 0;
      foreach (var num in dblValues)
      {
        sum += num;
        ++itemCount;
      }

      if (itemCount > 0L)
        return (double)sum / itemCount;

      return null;
    }

    /// <summary>
    /// Calculates the arithmetic mean of the specified sequence of <see cref="decimal"/> values, or returns null if the
    /// sequence is empty.
    /// </summary>
    public static decimal? TryAvg(this IEnumerable<decimal> decValues)
    {
      if (decValues is null)
        throw new ArgumentNullException(nameof(decValues));

      decimal sum = 0;
      long itemCount = 0;
      foreach (var num in decValues)
      {
        sum += num;
        ++itemCount;
      }

      if (itemCount > 0L)
        return sum / itemCount;

      return null;
    }
  }
}
