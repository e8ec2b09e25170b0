/*
 * A generic value-type node, used for Nullable, ValueTuple and struct generics. It has no
 * IsNullable setter, so its printed names never end with a question mark. Its constructors mirror
 * the class and interface nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility.TypeNames;

public sealed class ValueGenericTypeNode : GenericTypeNode
{
    public ValueGenericTypeNode(string nomspace, string name, GenericTypeParameter typeParameter) : this(
        nomspace, name, new[] { typeParameter }) { }

    /// <summary>
    /// The first and second parameters are required and are followed by rest, in order.
    /// </summary>
    public ValueGenericTypeNode(string nomspace, string name, GenericTypeParameter first,
                                       GenericTypeParameter second, params GenericTypeParameter[] rest) : this(
        nomspace, name, first.Yield().Append(second).Concat(rest)) { }

    public ValueGenericTypeNode(string nomspace, string name,
                                       IEnumerable<GenericTypeParameter> typeParameters) : base(
        nomspace, name, typeParameters) { }
}
