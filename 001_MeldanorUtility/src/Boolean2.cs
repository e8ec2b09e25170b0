/*
 * Parses loosely written booleans from text against two fixed, case-insensitive word sets, and
 * picks one of three results for a nullable bool. IsTrue, IsFalse and TryParse share these sets
 * and reject null or whitespace before any lookup, so a string found in neither set is neither
 * true nor false.
 */
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility;

public static class Boolean2
{
    /// <summary>
    /// Ordinal ignore-case matching lets "YES" and "t" match, and "-1" counts as true alongside
    /// "1".
    /// </summary>
    private static readonly HashSet<string> _boolTrueValues =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
                            "true",
                            "1",
                            "yes",
                            "on",
                            "T",
                            "Y",
                            "-1"
                        };

    private static readonly HashSet<string> _boolFalseValues =
        new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
                            "false",
                            "0",
                            "no",
                            "off",
                            "F",
                            "N"
                        };

    /// <summary>
    /// Returns the same set instance typed read-only, so it lists exactly what IsTrue accepts.
    /// </summary>
    public static IReadOnlyCollection<string> TrueValues => _boolTrueValues;

    public static IReadOnlyCollection<string> FalseValues => _boolFalseValues;

    public static bool IsTrue([NotNullWhen(true)] string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return false;

        return _boolTrueValues.Contains(value);
    }

    /// <summary>
    /// Unknown text such as "maybe", and null, give false here, so !IsFalse is not the same as
    /// IsTrue.
    /// </summary>
    public static bool IsFalse(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
            return false;

        return _boolFalseValues.Contains(value);
    }

    /// <summary>
    /// "yes" gives value true and returns true; "0" gives value false and returns true; "maybe"
    /// gives value false and returns false, so only the return value tells a parsed false from a
    /// failure.
    /// </summary>
    public static bool TryParse(string? text, out bool value)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            value = false;
            return false;
        }

        if (_boolTrueValues.Contains(text))
        {
            value = true;
            return true;
        }

        if (_boolFalseValues.Contains(text))
        {
            value = false;
            return true;
        }

        value = false;
        return false;
    }

    public static TResult Match<TResult>(
        this bool? nullableBoolean,
        TResult ifNull,
        TResult ifTrue,
        TResult ifFalse)
    {
        return nullableBoolean.HasValue
            ? (nullableBoolean.Value ? ifTrue : ifFalse)
            : ifNull;
    }

    public static TResult Match<TResult>(
        this bool? nullableBoolean,
        Func<TResult> ifNull,
        Func<TResult> ifTrue,
        Func<TResult> ifFalse)
    {
        // All three delegates are checked up front, even those whose branch will not run.
        if (ifNull == null) throw new ArgumentNullException(nameof(ifNull));
        if (ifTrue == null) throw new ArgumentNullException(nameof(ifTrue));
        if (ifFalse == null) throw new ArgumentNullException(nameof(ifFalse));

        return nullableBoolean.HasValue
            ? (nullableBoolean.Value ? ifTrue() : ifFalse())
            : ifNull();
    }

    /// <summary>
    /// ifNull is evaluated at the call site, and only the chosen true or false delegate is invoked.
    /// </summary>
    public static TResult Match<TResult>(
        this bool? nullableBoolean,
        TResult ifNull,
        Func<TResult> ifTrue,
        Func<TResult> ifFalse)
    {
        if (ifTrue is null) throw new ArgumentNullException(nameof(ifTrue));
        if (ifFalse is null) throw new ArgumentNullException(nameof(ifFalse));

        return nullableBoolean.HasValue
            ? (nullableBoolean.Value ? ifTrue() : ifFalse())
            : ifNull;
    }
}
