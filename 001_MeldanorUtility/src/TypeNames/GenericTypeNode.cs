/*
 * The base of the generic type nodes. It holds a non-empty ordered parameter list and prints names
 * as Name<A,B>, with an optional namespace prefix and trailing question mark. ShortName and
 * FullName each rebuild the string on every read.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility.TypeNames;

public abstract class GenericTypeNode : TypeNode
{
    protected GenericTypeNode(string nomspace, string name,
                                     IEnumerable<GenericTypeParameter> parameters) : base(nomspace, name)
    {
        if (parameters == null)
            throw new ArgumentNullException(nameof(parameters));

        Parameters = parameters.ToNonEmptyList();

        // An empty sequence is rejected here, after conversion, so no generic node ever has zero
        // parameters.
        if (Parameters.Count <= 0)
            throw new ArgumentException("Generic type parameters collection cannot be empty.", nameof(parameters));
    }

    protected bool IsNullableReferenceType { get; set; }

    public INonEmptyList<GenericTypeParameter> Parameters { get; }

    public override string ShortName => BuildTypeName(new StringBuilder(), fullName: false).ToString();

    public override string FullName => BuildTypeName(new StringBuilder(), fullName: true).ToString();

    /// <summary>
    /// Builds the name as Name + '&lt;' + each parameter joined by commas + '&gt;'. For example,
    /// List(Int32) marked nullable prints "List&lt;" + Int32.Name + "&gt;?". When fullName is set,
    /// the namespace and a dot come first, and each argument prints its own FullName.
    /// </summary>
    [return: ReturnsParameter("sb")]
    internal virtual StringBuilder BuildTypeName(StringBuilder sb, bool fullName)
    {
        if (sb == null)
            throw new ArgumentNullException(nameof(sb));

        if (fullName)
        {
            sb.Append(NameSpace);
            sb.Append('.');
        }

        sb.Append(Name);

        sb.Append('<');

        foreach (var (param, index) in Parameters.WithIndex())
        {
            if (index > 0)
                sb.Append(',');

            var typeNode = param;
            typeNode.BuildTypeName(sb, fullName);
        }

        sb.Append('>');

        // The flag is set only through RefTypeGenericTypeNode.IsNullable, so value-type generics
        // never get the question mark.
        if (IsNullableReferenceType)
            sb.Append('?');

        return sb;
    }
}
