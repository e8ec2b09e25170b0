/*
 * Classifies T once per closed type in the static constructor. Nullable<X> is both system-nullable
 * and a value type, other value types are not nullable, and reference types are nullable. For int,
 * int? and string, IsNullable is false, true and true.
 */
using System;

namespace Meldanor.Utility.Data;

internal static class TypeTraits<T>
{
    static TypeTraits()
    {
        var type = typeof(T);

        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
        {
            IsSystemNullable = true;
            IsValueType = true;
        }
        else if (type.IsValueType || type.IsPrimitive)
        {
            IsSystemNullable = false;
            IsValueType = true;
        }
        else
        {
            IsSystemNullable = false;
            IsValueType = false;
        }
    }

    public static bool IsSystemNullable { get; }

    public static bool IsNullable => IsSystemNullable || !IsValueType;

    public static bool IsValueType { get; }
}
