/*
 * Describes a generic interface type by its namespace, name and type parameters; the one-parameter
 * and first-plus-rest constructors each build a parameter sequence and route it through the last
 * constructor to RefTypeGenericTypeNode.
 */
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility.TypeNames
{
    public sealed class InterfaceGenericTypeNode : RefTypeGenericTypeNode
    {
        public InterfaceGenericTypeNode
        (
            string nomspace,
            string name,
            GenericTypeParameter singleParam
        )
            : this(nomspace, name, new[] { singleParam })
        {
        }

        /// <summary>
        /// The leading first argument ensures a non-empty list even when no extra parameters are
        /// given; a null array passed as paras throws ArgumentNullException from Concat.
        /// </summary>
        public InterfaceGenericTypeNode
        (
            string nomspace,
            string name,
            GenericTypeParameter first,
            params GenericTypeParameter[] paras
        )
            : this(nomspace, name, new[] { first }.Concat(paras))
        {
        }

        public InterfaceGenericTypeNode
        (
            string nomspace,
            string name,
            IEnumerable<GenericTypeParameter> parameters
        )
            : base(nomspace, name, parameters)
        {
        }
    }
}
