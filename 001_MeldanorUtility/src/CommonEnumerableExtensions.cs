using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility
{
  /// <summary>
  /// Utility methods for generic sequences of values.
  /// </summary>
  public static class CommonEnumerableExtensions
  {
    /// <summary>
    /// Initializes a new <see cref="string"/> using the specified <see cref="char"/> array.
    /// </summary>
    public static string CharsToString(this char[] value) { return new string(value); }

    /// <summary>
    /// Creates the lazily-projected sequence of strings corresponding to the formatted representations of the source
    /// sequence elements using the specified format string and culture-specific formatting information.
    /// </summary>
    /// <typeparam name="T">Type of value to format.</typeparam>
    /// <param name="source">Sequence of values to format.</param>
    /// <param name="formatProvider">Custom culture-specific formatting provider or null.</param>
    /// <param name="format">Value formatspecifier or null to use the default formatter of the specified type.</param>
    /// <exception cref="ArgumentNullException">
    /// <b>source</b> is null.
    /// </exception>
    public static IEnumerable<string> SelectFmt<T>(this IEnumerable<T> source, IFormatProvider formatProvider, string? format)
      where T : IFormattable
    {
      if (source is null)
        throw new ArgumentNullException(nameof(source));

      return source.Select(v => v.ToString(format, formatProvider));
    }

    /// <summary>
    /// Creates the lazily-projected sequence of strings corresponding to the formatted representations of the source
    /// sequence elements using the specified format string.
    /// </summary>
    /// <typeparam name="T">Type of value to format.</typeparam>
    /// <param name="source">Sequence of values to format.</param>
    /// <param name="format">Value formatspecifier or null to use the default formatter of the specified type.</param>
    /// <remarks>Same as <see cref="SelectFmt{T}"/> using <see cref="System.Globalization.CultureInfo.InvariantCulture"/>.</remarks>
    /// <exception cref="ArgumentNullException">
    /// <b>source</b> is null.
    /// </exception>
    public static IEnumerable<string> SelectFmtInv<T>(this IEnumerable<T> source, string? format)
      where T : IFormattable
    {
      if (source is null)
        throw new ArgumentNullException(nameof(source));

      return source.Select(v => v.ToString(format, System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Basically the same as <see cref="Enumerable.Any{T}(IEnumerable{T})"/> but with immediate return containing the
    /// enumerator at which point the stream is already opened.
    /// </summary>
    /// <typeparam name="T">Type of the sequence of value to enumerate.</typeparam>
    /// <param name="source">the sequence of values to enumerate.</param>
    /// <param name="enumerable">
    /// Non-null enumerable when method returned true or null when the return value is False.
    /// </param>
    /// <returns>True if the source sequence contained at least one element; otherwise, false.</returns>
    [Obsolete("Use the " + nameof(INonEmptyEnumerable<int>) + " overload instead.")]
    public static bool TryEnumerate<T>(this IEnumerable<T>? source,
      [NotNullWhen(returnValue: true)] out IEnumerable<T>? enumerable)
    {
      if (TryEnumerate(source, out INonEmptyEnumerable<T>? nonEmpty))
      {
        enumerable = nonEmpty;
        return true;
      }

      enumerable = null;
      return false;
    }

    /// <summary>
    /// Basically the same as <see cref="Enumerable.Any{T}(IEnumerable{T})"/> but with immediate return containing the
    /// enumerator at which point the stream is already opened.
    /// </summary>
    /// <typeparam name="T">Type of the sequence of value to enumerate.</typeparam>
    /// <param name="source">the sequence of values to enumerate.</param>
    /// <param name="nonEmpty">
    /// Non-null enumerable when method returned true or null when the return value is False.
    /// </param>
    /// <returns>True if the source sequence contained at least one element; otherwise, false.</returns>
    public static bool TryEnumerate<T>(this IEnumerable<T>? source, [NotNullWhen(returnValue: true)] out INonEmptyEnumerable<T>? nonEmpty)
    {
      if (source is null)
      {
        nonEmpty = null;
        return false;
      }

      if (EnumerableExtensions.TryGetCount(source, out int sourceCount))
      {
        if (sourceCount > 0)
        {
          nonEmpty = new NonEmptyEnumerable<T>(source);
          return true;
        }

        nonEmpty = null;
        return false;
      }
      else
      {
        var iter = source!.GetEnumerator();
        if (iter is null)
        {
          nonEmpty = null;
          return false;
        }

        try
        {
          bool hasFirstItem = iter.MoveNext();
          if (!hasFirstItem)
            iter.Dispose();

          if (hasFirstItem)
          {
            nonEmpty = new TestedEnumerable<T>(iter);
            return true;
          }

          nonEmpty = null;
          return false;
        }
        catch
        {
          iter.Dispose();
          nonEmpty = null;
          throw;
        }
      }
    }

    private sealed class TestedEnumerable<T> : INonEmptyEnumerable<T>
    {
      private readonly IEnumerator<T> iter;

      public T First { get; }

      public TestedEnumerable(IEnumerator<T> iterOnFirstElement)
      {
        this.iter = iterOnFirstElement ?? throw new ArgumentNullException(nameof(iterOnFirstElement));
        First = iterOnFirstElement.Current;
      }

      public IEnumerator<T> GetEnumerator()
      {
        try
        {
          yield return this.iter.Current;

          while (this.iter.MoveNext())
            yield return this.iter.Current;
        }
        finally
        {
          this.iter.Dispose();
        }
      }

      IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Creates the options for concatenating the members of a sequence of strings.
    /// </summary>
    /// <param name="values">The strings to concatenate.</param>
    /// <returns>The join options wrapping the sequence.</returns>
    /// <exception cref="System.ArgumentNullException"><b>values</b> is null.</exception>
    public static StringJoinOptions StringJoin(this IEnumerable<string?> values)
    {
      if (values is null)
        throw new ArgumentNullException(nameof(values));

      return new StringJoinOptions(values);
    }

    /// <summary>
    /// Concatenates the members of a sequence of strings into the specified <see cref="StringBuilder"/> using the specified separator.
    /// </summary>
    public static void StringJoin(this IEnumerable<string?> values,
      StringBuilder sb,
      string? separator, string? finalSeparator,
      string? listPrefix = null, string? listSuffix = null, string? valuePrefix = null, string? valueSuffix = null,
      string? nullValue = null)
    {
      if (values is null)
        throw new ArgumentNullException(nameof(values));
      if (sb is null)
        throw new ArgumentNullException(nameof(sb));

      using var writer = new StringWriter(sb, System.Globalization.CultureInfo.InvariantCulture);
      StringJoin(values, writer, separator, finalSeparator,
        listPrefix, listSuffix, valuePrefix, valueSuffix, nullValue);
    }

    /// <summary>
    /// Concatenates the members of a sequence of strings using the specified separator.
    /// </summary>
    public static string StringJoin(this IEnumerable<string?> values, char sep,
      string ? finalSeparator = null, string? listPrefix = null, string? listSuffix = null,
      string? valuePrefix = null, string? valueSuffix = null, string? nullValue = null)
    {
      var separator = Chars.ToString2(sep);
      return StringJoin(values, separator, finalSeparator,
        listPrefix, listSuffix, valuePrefix, valueSuffix, nullValue);
    }

    /// <summary>
    /// Concatenates the members of a sequence of strings using the specified separator.
    /// </summary>
    public static string StringJoin(this IEnumerable<string?> values, string? separator, string? finalSeparator = null,
      string? listPrefix = null, string? listSuffix = null, string? valuePrefix = null, string? valueSuffix = null,
      string? nullValue = null)
    {
      if (values is null)
        throw new ArgumentNullException(nameof(values));
      if (separator is null)
        separator = string.Empty;
      if (finalSeparator is null)
        finalSeparator = separator;

      // initial capacity of the StringBuilder will not concern other values than those where the length of the
      // comma-separated string can be easily determined without iterating throiugh the whole sequence.
      int valuesJoinLength = GetValuesConcatLength(values, separator.Length, finalSeparator.Length);

      using var writer = new StringWriter(new StringBuilder(
        capacity: Math.Max(valuesJoinLength, 32)), System.Globalization.CultureInfo.InvariantCulture);

      StringJoin(values, writer, separator, finalSeparator,
        listPrefix, listSuffix, valuePrefix, valueSuffix, nullValue);

      return writer.ToString();
    }

    public static int StringJoin(IEnumerable<string?> values, TextWriter writer,
      string? separator, string? finalSeparator = null,
      string? listPrefix = null, string? listSuffix = null, string? valuePrefix = null, string? valueSuffix = null,
      string? nullValue = null, char escapeThis = '\0', char withThis = '\0')
    {
      // Returns the number of values written.

      if (values is null)
        throw new ArgumentNullException(nameof(values));
      if (writer is null)
        throw new ArgumentNullException(nameof(writer));

      if (separator is null)
        separator = string.Empty;
      if (finalSeparator is null)
        finalSeparator = separator;
      if (listPrefix is null)
        listPrefix = string.Empty;
      if (listSuffix is null)
        listSuffix = string.Empty;
      if (valuePrefix is null)
        valuePrefix = string.Empty;
      if (valueSuffix is null)
        valueSuffix = string.Empty;

      int valueCount = 0;

      using var iter = values.GetEnumerator();
      if (!iter.MoveNext())
        return valueCount;

      writer.Write(listPrefix);

      string? value0 = iter.Current;
      if (!iter.MoveNext())
      {
        WriteValue(writer, valuePrefix, value0, valueSuffix, nullValue, escapeThis, withThis);
        ++valueCount;
      }
      else
      {
        string? value1 = iter.Current;
        if (!iter.MoveNext())
        {
          WriteValue(writer, valuePrefix, value0, valueSuffix, nullValue, escapeThis, withThis);
          ++valueCount;
          writer.Write(finalSeparator);
          WriteValue(writer, valuePrefix, value1, valueSuffix, nullValue, escapeThis, withThis);
          ++valueCount;
        }
        else
          valueCount = StringJoinImpl3Plus(iter, value0, value1, writer, separator, finalSeparator,
            valuePrefix, valueSuffix, nullValue, escapeThis, withThis);
      }

      writer.Write(listSuffix);

      return valueCount;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    static void WriteValue(TextWriter w, string? valuePrefix, string? value, string? valueSuffix,
      string? nullValue, char escapeThis, char withThis)
    {
      if (value is null)
      {
        if (nullValue is null)
        {
          w.Write(valuePrefix);
          w.Write(valueSuffix);
        }
        else
          w.Write(nullValue);
      }
      else if (escapeThis != '\0')
      {
        w.Write(valuePrefix);
        for (int i = 0; i < value.Length; ++i)
        {
          char ch = value[i];
          if (ch == escapeThis)
            w.Write(withThis);
          else if (ch == withThis) // also escape escapeWithThis
            w.Write(withThis);
          w.Write(ch);
        }
        w.Write(valueSuffix);
      }
      else
      {
        w.Write(valuePrefix);
        w.Write(value);
        w.Write(valueSuffix);
      }
    }

    static int StringJoinImpl3Plus(IEnumerator<string?> iter, string? value0, string? value1,
      TextWriter writer,
      string? separator, string? finalSeparator, string? valuePrefix, string? valueSuffix,
      string? nullValue, char escapeThis, char withThis)
    {
      // Here, we have at least three values in the iterator (value0, value1, iter.Current).

      int valueCount = 0;

      var value = iter.Current;

      WriteValue(writer, valuePrefix, value0, valueSuffix, nullValue, escapeThis, withThis);
      ++valueCount;

      writer.Write(separator);
      WriteValue(writer, valuePrefix, value1, valueSuffix, nullValue, escapeThis, withThis);
      ++valueCount;

      while (iter.MoveNext())
      {
        writer.Write(separator);
        WriteValue(writer, valuePrefix, value, valueSuffix, nullValue, escapeThis, withThis);
        ++valueCount;
        value = iter.Current;
      }

      writer.Write(finalSeparator);
      WriteValue(writer, valuePrefix, value, valueSuffix, nullValue, escapeThis, withThis);
      ++valueCount;

      return valueCount;
    }

    static int GetValuesConcatLength(IEnumerable<string?> values, int separatorLength, int finalSeparatorLength)
    {
      if (values is string[] || values is List<string> || values is IList<string> || values is IReadOnlyList<string>)
      {
        int forEach(string? value) => (value?.Length ?? 0) + separatorLength;

        int valueListLength = values.Sum(forEach);
        return valueListLength + finalSeparatorLength;
      }
      else
        return -1;
    }
  }
}
