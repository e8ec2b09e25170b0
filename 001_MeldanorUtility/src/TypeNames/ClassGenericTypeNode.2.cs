/*
 * Describes a generic class type by its namespace, name and type parameters; both convenience
 * constructors turn their arguments into one parameter sequence and pass it to the last
 * constructor, which hands it unchanged to RefTypeGenericTypeNode.
 */
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility.TypeNames
{
    public sealed class ClassGenericTypeNode : RefTypeGenericTypeNode
    {
        public ClassGenericTypeNode
        (
            string nomspace,
            string name,
            GenericTypeParameter singleParam
        )
            : this(nomspace, name, new[] { singleParam })
        {
        }

        /// <summary>
        /// Putting first in front of paras guarantees at least one parameter; Concat is deferred,
        /// but an explicit null for paras makes it throw ArgumentNullException at once.
        /// </summary>
        public ClassGenericTypeNode
        (
            string nomspace,
            string name,
            GenericTypeParameter first,
            params GenericTypeParameter[] paras
        )
            : this(nomspace, name, new[] { first }.Concat(paras))
        {
        }

        public ClassGenericTypeNode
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
