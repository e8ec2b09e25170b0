/*
 * Kinds of template node: container, text, placeholder and the set/unset conditionals.
 */
namespace Meldanor.Utility
{
	public enum PlaceholderNodeType
	{
		Container,
		Text,
		Placeholder,
		IfSet,
		IfNotSet
	}
}
