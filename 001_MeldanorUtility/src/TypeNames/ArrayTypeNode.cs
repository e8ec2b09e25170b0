/*
 * An array node built on the generic base with one parameter, T, bound to the element type. It
 * overrides name building to print element[] with commas for the extra dimensions.
 */
using System;
using System.Text;

namespace Meldanor.Utility.TypeNames;

public sealed class ArrayTypeNode : RefTypeGenericTypeNode
{
    /// <summary>
    /// Always 1 or more, because the setter rejects smaller values.
    /// </summary>
    private int dimensionsValue = 1; // Default is a "normal" 1-dimensional array type.

    public ArrayTypeNode(string nomspace, string name, TypeNode elementType,
                                int dimensions = 1) : base(
        nomspace, name, new[] { new GenericTypeParameter("T") { TypeArgument = elementType } })
    {
        // Assigning through the setter means a dimensions value below 1 makes the constructor
        // throw ArgumentOutOfRangeException.
        Dimensions = dimensions;
    }

    public int Dimensions
    {
        get => dimensionsValue;
        set
        {
            if (value < 1)
                throw new ArgumentOutOfRangeException(nameof(value), value, "Value cannot be less than 1.");

            dimensionsValue = value;
        }
    }

    public TypeNode? ElementType
    {
        // This reads and writes the single parameter's argument, so changing ElementType changes
        // the printed name.
        get => Parameters.First.TypeArgument;
        set => Parameters.First.TypeArgument = value;
    }

    /// <summary>
    /// The name and namespace passed to the constructor are never printed, and no question mark is
    /// appended even when IsNullable is set. The printed name is the element's Name (or its
    /// FullName) followed by brackets holding Dimensions - 1 commas. For example, an Int32 element
    /// with three dimensions gives Int32.Name + "[,,]", and an unset element gives "T[]".
    /// </summary>
    [return: ReturnsParameter("sb")]
    internal override StringBuilder BuildTypeName(StringBuilder sb, bool fullName)
    {
        if (sb == null) throw new ArgumentNullException(nameof(sb));

        var aTypeNode = ElementType;
        if (aTypeNode != null)
        {
            if (fullName)
                sb.Append(aTypeNode.FullName);
            else
                sb.Append(aTypeNode.Name);
        }
        else
        {
            sb.Append('T');
        }

        sb.Append('[');
        for (var d = 1; d < Dimensions; d++)
        {
            sb.Append(',');
        }

        sb.Append(']');

        return sb;
    }
}
