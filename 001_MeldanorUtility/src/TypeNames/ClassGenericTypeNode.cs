/*
 * A generic class node. All three constructors pass their parameter list to the shared generic
 * base. That base rejects a null or empty list.
 */
using System.Collections.Generic;
using System.Linq;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility.TypeNames;

public sealed class ClassGenericTypeNode : RefTypeGenericTypeNode
{
    public ClassGenericTypeNode(string nomspace, string name, GenericTypeParameter typeParameter) : this(
        nomspace, name, new[] { typeParameter }) { }

    /// <summary>
    /// The first and second parameters are required and are followed by rest, in order, which
    /// forces at least two parameters.
    /// </summary>
    public ClassGenericTypeNode(string nomspace, string name, GenericTypeParameter first,
                                       GenericTypeParameter second, params GenericTypeParameter[] rest) : this(
        nomspace, name, first.Yield().Append(second).Concat(rest)) { }

    public ClassGenericTypeNode(string nomspace, string name,
                                       IEnumerable<GenericTypeParameter> typeParameters) : base(
        nomspace, name, typeParameters) { }
}
