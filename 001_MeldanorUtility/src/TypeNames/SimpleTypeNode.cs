/*
 * Base for non-generic type names: the short name is the bare name and the full name joins
 * namespace and name with a dot.
 */
namespace Meldanor.Utility.TypeNames
{
    public abstract class SimpleTypeNode : TypeNode
    {
        protected SimpleTypeNode
        (
            string nomspace,
            string name
        )
            : base(nomspace, name)
        {
            ShortName = name;
            // A null or empty namespace still yields a leading dot, e.g. ".Widget".
            FullName = nomspace + "." + name;
        }

        public override string ShortName { get; }
        public override string FullName { get; }
    }
}
