/*
 * Describes a generic value type by namespace, name and type parameters; unlike the class and
 * interface nodes it derives from GenericTypeNode directly, and all constructors funnel one
 * parameter sequence into the last one.
 */
using System.Collections.Generic;
using System.Linq;

namespace Meldanor.Utility.TypeNames
{
    public sealed class ValueGenericTypeNode : GenericTypeNode
    {
        public ValueGenericTypeNode
        (
            string nomspace,
            string name,
            GenericTypeParameter singleParam
        )
            : this(nomspace, name, new[] { singleParam })
        {
        }

        /// <summary>
        /// Concat places first ahead of the extra parameters, so order is preserved and at least
        /// one is present; a null paras array throws ArgumentNullException.
        /// </summary>
        public ValueGenericTypeNode
        (
            string nomspace,
            string name,
            GenericTypeParameter first,
            params GenericTypeParameter[] paras
        )
            : this(nomspace, name, new[] { first }.Concat(paras))
        {
        }

        public ValueGenericTypeNode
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
