/*
 * A generic interface node. It has nullable-reference support from its base and three constructor
 * forms: one parameter, two or more, or a sequence. Unlike the other generic node classes it is
 * not sealed.
 */
using System.Collections.Generic;
using System.Linq;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility.TypeNames;

public class InterfaceGenericTypeNode : RefTypeGenericTypeNode
{
    public InterfaceGenericTypeNode(string nomspace, string name,
                                           GenericTypeParameter typeParameter) : this(
        nomspace, name, new[] { typeParameter }) { }

    /// <summary>
    /// The first and second parameters are required and are followed by rest, in order, so this
    /// form always has at least two parameters.
    /// </summary>
    public InterfaceGenericTypeNode(string nomspace, string name, GenericTypeParameter first,
                                           GenericTypeParameter second, params GenericTypeParameter[] rest) : this(
        nomspace, name, first.Yield().Append(second).Concat(rest)) { }

    public InterfaceGenericTypeNode(string nomspace, string name,
                                           IEnumerable<GenericTypeParameter> typeParameters) : base(
        nomspace, name, typeParameters) { }
}
