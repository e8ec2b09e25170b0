/*
 * The base for reference-type generic nodes. It adds a public IsNullable that reads and writes the
 * protected flag GenericTypeNode uses to append a question mark.
 */
using System.Collections.Generic;

namespace Meldanor.Utility.TypeNames;

public abstract class RefTypeGenericTypeNode : GenericTypeNode
{
    protected RefTypeGenericTypeNode(string nomspace, string name,
                                            IEnumerable<GenericTypeParameter> parameters) : base(
        nomspace, name, parameters) { }

    /// <summary>
    /// When true, ShortName and FullName end with a question mark, for example List&lt;...&gt;?.
    /// </summary>
    public bool IsNullable
    {
        get => IsNullableReferenceType;
        set => IsNullableReferenceType = value;
    }
}
