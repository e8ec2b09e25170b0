/*
 * One named parameter slot of a generic node. It optionally holds a bound argument node, and it
 * appends either that argument's name or its own parameter name when a type name is printed.
 */
using System;
using System.Linq;
using System.Text;

namespace Meldanor.Utility.TypeNames;

public sealed class GenericTypeParameter
{
    public GenericTypeParameter(string typeParameterName, TypeNode typeArgument)
    {
        TypeParameterName = typeParameterName;
        TypeArgument = typeArgument;
    }

    public GenericTypeParameter(string typeParameterName)
    {
        TypeParameterName = typeParameterName;
    }

    public TypeNode? TypeArgument { get; set; }

    public string TypeParameterName { get; }

    /// <summary>
    /// A bound argument prints as its Name, or as its FullName when fullName is set. An unbound
    /// slot prints its parameter name, for example T.
    /// </summary>
    internal StringBuilder BuildTypeName(StringBuilder sb, bool fullName)
    {
        var aTypeNode = TypeArgument;
        if (aTypeNode != null)
        {
            if (fullName)
                sb.Append(aTypeNode.FullName);
            else
                sb.Append(aTypeNode.Name);
        }
        else
        {
            sb.Append(TypeParameterName);
        }

        return sb;
    }

    public static GenericTypeParameter[] FromGenericArguments(Type type)
    {
        if (type == null)
            throw new ArgumentNullException(nameof(type));

        if (!type.IsGenericType)
            throw new ArgumentException("\"{0}\" is not a generic type.".FmtInv(type), nameof(type));

        var typeParameters = type.GetGenericArguments();

        // Each slot takes its name from the generic argument at the same index and converts that
        // argument with TypeNodes.FromType, or stays unbound when the argument is a type parameter.
        // For Dictionary<string,int> this gives two slots bound to String and Int32.
        return typeParameters.Select((pt, idx) =>
            pt.IsGenericParameter
                ? new GenericTypeParameter(pt.Name)
                : new GenericTypeParameter(pt.Name, TypeNodes.FromType(typeParameters[idx]))).ToArray();
    }
}
