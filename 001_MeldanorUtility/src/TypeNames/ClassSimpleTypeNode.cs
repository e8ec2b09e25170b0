/*
 * Names a reference type that may carry a C# keyword. When IsNullable is set, both the short and
 * full names get a trailing "?".
 */
using System;

namespace Meldanor.Utility.TypeNames{
	public sealed class ClassSimpleTypeNode : SimpleTypeNode {
		public ClassSimpleTypeNode(string nomspace, string name)
			:base(nomspace, name)
		{}
		
		public ClassSimpleTypeNode(string nomspace, string name, string csharpKeyword)
			:base(nomspace, name) {
			CSharpKeyword = csharpKeyword ?? throw new ArgumentNullException(nameof(csharpKeyword));
		}

		/// <summary>
		/// Null when the two-argument constructor is used; the other constructor rejects null.
		/// </summary>
		public string? CSharpKeyword { get; }

		public bool IsNullable { get; set; }
		
		public override string ShortName
			=> IsNullable 
				? base.ShortName + "?"
				: base.ShortName;
		
		public override string FullName
			=> IsNullable 
				? base.FullName + "?"
				: base.FullName;
	}
}
