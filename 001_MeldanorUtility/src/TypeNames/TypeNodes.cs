/*
 * Describes .NET types as node objects and looks them up. Each primitive and the two date types is
 * one node built once and shared by every caller. The string, object and generic factories build a
 * new node on every call. FromCSharpKeyword, FromType and TryGetCommonType all map their input
 * onto these same factories. TryGetCommonType looks names up in a dictionary that is filled from
 * reflection once, when the class is initialized. Any exception thrown while that dictionary is
 * built surfaces on first use of the class as a TypeInitializationException.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility.TypeNames;

public static class TypeNodes
{
    /// <summary>
    /// Keys are type short names compared case-insensitively, so "datetime" and "DateTime" find the
    /// same entry. It must be filled before TryGetCommonType can be called.
    /// </summary>
    private static readonly Dictionary<string, Type> _wellKnownTypes = BuildWellKnownTypes();

    // Primitives
    public static ValueSimpleTypeNode SByte { get; } = new("System", "SByte", "sbyte");
    /// <summary>
    /// Each of these get-only properties holds one instance made at type initialization, so every
    /// lookup of a keyword or type returns that same object.
    /// </summary>
    public static ValueSimpleTypeNode Byte { get; } = new("System", "Byte", "byte");
    public static ValueSimpleTypeNode Int16 { get; } = new("System", "Int16", "short");
    public static ValueSimpleTypeNode UInt16 { get; } = new("System", "UInt16", "ushort");
    public static ValueSimpleTypeNode Int32 { get; } = new("System", "Int32", "int");
    public static ValueSimpleTypeNode UInt32 { get; } = new("System", "UInt32", "uint");
    public static ValueSimpleTypeNode Int64 { get; } = new("System", "Int64", "long");
    public static ValueSimpleTypeNode UInt64 { get; } = new("System", "UInt64", "ulong");
    public static ValueSimpleTypeNode Boolean { get; } = new("System", "Boolean", "bool");
    public static ValueSimpleTypeNode Char { get; } = new("System", "Char", "char");
    public static ValueSimpleTypeNode Single { get; } = new("System", "Single", "float");
    public static ValueSimpleTypeNode Double { get; } = new("System", "Double", "double");
    public static ValueSimpleTypeNode Decimal { get; } = new("System", "Decimal", "decimal");
    public static ValueSimpleTypeNode IntPtr { get; } = new("System", "IntPtr", "nint");
    public static ValueSimpleTypeNode UIntPtr { get; } = new("System", "UIntPtr", "nuint");

    // Common BCL value types
    public static ValueSimpleTypeNode DateTime { get; } = new("System", "DateTime");
    public static ValueSimpleTypeNode DateTimeOffset { get; } = new("System", "DateTimeOffset");

    // Common BCL reference types
    public static ClassSimpleTypeNode Object() => Object(false);

    public static ClassSimpleTypeNode NullableObject() => Object(true);

    /// <summary>
    /// A new node is built on each call, unlike the shared primitive nodes. This means setting
    /// IsNullable on one result never shows on another.
    /// </summary>
    public static ClassSimpleTypeNode Object(bool isNullable) => new("System", "Object", "object") {
        IsNullable = isNullable
    };

    public static ClassSimpleTypeNode String() => String(false);

    public static ClassSimpleTypeNode NullableString() => String(true);

    public static ClassSimpleTypeNode String(bool isNullable) => new("System", "String", "string") {
        IsNullable = isNullable
    };

    /// <summary>
    /// This builds a generic node named Array with a parameter T, not an ArrayTypeNode. Its name
    /// therefore prints as Array&lt;...&gt; rather than with brackets.
    /// </summary>
    public static ClassGenericTypeNode Array() => new("System", "Array", new GenericTypeParameter("T"));

    public static ClassGenericTypeNode Array(TypeNode elementType) => new("System", "Array", new GenericTypeParameter("T") {
        TypeArgument = elementType
    });

    // Common BCL value types
    public static ValueGenericTypeNode Nullable() => Nullable(inner: null);

    /// <summary>
    /// The public overloads accept only value-type nodes, which keeps the Nullable argument a value
    /// type at compile time. The parameterless one leaves the argument unset, so the name prints
    /// with the parameter name T.
    /// </summary>
    public static ValueGenericTypeNode Nullable(ValueSimpleTypeNode innerType) => Nullable(inner: innerType);

    public static ValueGenericTypeNode Nullable(ValueGenericTypeNode innerType) => Nullable(inner: innerType);

    private static ValueGenericTypeNode Nullable(TypeNode? inner) => new("System", "Nullable", new GenericTypeParameter("T") {
        TypeArgument = inner
    });

    // Common BCL collections
    public static InterfaceGenericTypeNode IEnumerable() => new("System.Collections.Generic", "IEnumerable", new GenericTypeParameter("T"));

    public static InterfaceGenericTypeNode IReadOnlyList() => new("System.Collections.Generic", "IReadOnlyList", new GenericTypeParameter("T"));

    public static ClassGenericTypeNode List() => List(elementType: null);

    public static ClassGenericTypeNode List(TypeNode? elementType) => new("System.Collections.Generic", "List", new GenericTypeParameter("T") {
        TypeArgument = elementType
    });

    /// <summary>
    /// Two element types are required by the signature. Any further ones come from tOther, in
    /// order.
    /// </summary>
    public static ValueGenericTypeNode ValueTuple(TypeNode t0, TypeNode t1, params TypeNode[] tOther)
    {
        var typeNames = new[] { t0, t1 }.Concat(tOther);

        // Parameter names are numbered from zero in invariant format, so ValueTuple(Int32,
        // Boolean, Char) gets parameters T0, T1 and T2, each bound to its argument.
        var paramList = typeNames.Select((tn, idx) =>
            new GenericTypeParameter("T{0:d}".FmtInv(idx)) { TypeArgument = tn });

        return new("System", "ValueTuple", paramList);
    }

    /// <summary>
    /// The match is case-sensitive and covers only these keywords, so "Int" or "var" return null.
    /// "string" and "object" give fresh non-nullable nodes.
    /// </summary>
    public static TypeNode? FromCSharpKeyword(string keyword) => keyword switch {
        "sbyte" => SByte,
        "byte" => Byte,
        "short" => Int16,
        "ushort" => UInt16,
        "int" => Int32,
        "uint" => UInt32,
        "long" => Int64,
        "ulong" => UInt64,
        "bool" => Boolean,
        "char" => Char,
        "float" => Single,
        "double" => Double,
        "decimal" => Decimal,
        "nint" => IntPtr,
        "nuint" => UIntPtr,
        "string" => String(),
        "object" => Object(),
        _ => null
    };

    /// <summary>
    /// Exact matches against the primitives and common types are tried first, so these return the
    /// shared nodes. Arrays, then generics, then plain types follow. A type matching none of these
    /// becomes a simple node split only by IsValueType, so enums and structs become value nodes.
    /// </summary>
    public static TypeNode FromType(Type type)
    {
        if (type == null)
            throw new ArgumentNullException(nameof(type));

        if (type == typeof(sbyte))
            return SByte;
        if (type == typeof(byte))
            return Byte;
        if (type == typeof(short))
            return Int16;
        if (type == typeof(ushort))
            return UInt16;
        if (type == typeof(int))
            return Int32;
        if (type == typeof(uint))
            return UInt32;
        if (type == typeof(long))
            return Int64;
        if (type == typeof(ulong))
            return UInt64;
        if (type == typeof(bool))
            return Boolean;
        if (type == typeof(char))
            return Char;
        if (type == typeof(float))
            return Single;
        if (type == typeof(double))
            return Double;
        if (type == typeof(decimal))
            return Decimal;
        if (type == typeof(nint))
            return IntPtr;
        if (type == typeof(nuint))
            return UIntPtr;
        if (type == typeof(DateTime))
            return DateTime;
        if (type == typeof(DateTimeOffset))
            return DateTimeOffset;
        if (type == typeof(string))
            return String();
        if (type == typeof(object))
            return Object();

        // The element type is converted recursively, so int[][] becomes Array(Array(Int32)).
        if (type.IsArray)
            return Array(FromType(type.GetElementType()!));

        if (type.IsGenericType)
        {
            // type.Name for a generic type keeps the CLR arity suffix; for example, List<int>
            // yields the name "List`1".
            var typParams = GenericTypeParameter.FromGenericArguments(type);

            if (type.IsValueType)
                return new ValueGenericTypeNode(type.Namespace, type.Name, typParams);
            return new ClassGenericTypeNode(type.Namespace, type.Name, typParams);
        }

        if (type.IsValueType)
            return new ValueSimpleTypeNode(type.Namespace, type.Name);
        return new ClassSimpleTypeNode(type.Namespace, type.Name);
    }

    /// <summary>
    /// Collects the public, top-level, non-static types of a few framework assemblies, restricted
    /// to a fixed namespace list, and keys them by short name.
    /// </summary>
    private static Dictionary<string, Type> BuildWellKnownTypes()
    {
        var assemblies = new[] {
            typeof(string).Assembly,
            typeof(List<>).Assembly,
            typeof(ConcurrentDictionary<,>).Assembly,
            typeof(DataSet).Assembly,
        };

        var nameSpaces = new[] {
            "System",
            "System.Collections.Generic",
            "System.Collections.Immutable",
            "System.Data",
            "System.Data.Common",
            "System.Buffers",
            "System.Memory",
            "System.Text",
            "System.Text.RegularExpressions",
        };

        var onlyTheseNamespaces = nameSpaces.ToHashSet2(StringComparer.Ordinal);

        // Distinct drops an assembly listed more than once. A type with a null namespace is
        // compared as the empty string, so it never passes the filter.
        var typesToAdd = assemblies.Distinct()
            .SelectMany(ass => ass.GetTypes())
            .Where(type => type.IsPublic && !type.IsNested && !type.IsStaticClass())
            .Where(type => onlyTheseNamespaces.Contains(type.Namespace ?? string.Empty))
            .Distinct();

        var retVal = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        foreach (var type in typesToAdd)
        {
            // Two types whose short names differ only in case count as duplicates because of the
            // OrdinalIgnoreCase comparer. Either kind of duplicate throws here, during type
            // initialization.
            if (retVal.TryGetValue(type.Name, out var otherType))
                throw new InvalidOperationException("Type \"{0}\" has the same short name as \"{1}\"."
                    .FmtInv(type.FullName, otherType.FullName));
            retVal.Add(type.Name, type);
        }

        return retVal;
    }

    public static bool TryGetCommonType(string typeName, [NotNullWhen(true)] out TypeNode? typeNode)
    {
        // Only undotted names are looked up, so "String" succeeds and "System.String" returns
        // false. A hit goes through FromType, so "int32" returns the shared Int32 node.
        if (typeName.IsSet() && typeName.IndexOfOrd('.') < 0 &&
            _wellKnownTypes.TryGetValue(typeName, out var type))
        {
            typeNode = FromType(type);
            return true;
        }

        typeNode = null;
        return false;
    }
}
