/*
 * Names a value type that may carry a C# keyword. Nullability is not a flag here: Nullable() wraps
 * the node in a generic value node.
 */
using System;

namespace Meldanor.Utility.TypeNames{
	public sealed class ValueSimpleTypeNode : SimpleTypeNode {
		public ValueSimpleTypeNode(string nomspace, string name)
			:base(nomspace, name)
		{}
		
		public ValueSimpleTypeNode(string nomspace, string name, string csharpKeyword)
			:base(nomspace, name) {
			CSharpKeyword = csharpKeyword ?? throw new ArgumentNullException(nameof(csharpKeyword));
		}

		/// <summary>
		/// Null unless the keyword constructor was used.
		/// </summary>
		public string? CSharpKeyword { get; }

		public ValueGenericTypeNode Nullable()
			=> TypeNodes.Nullable(this);   
	}
}
