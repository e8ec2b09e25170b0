/*
 * Abstract base that gives each type name a namespace and a name. Equality and hashing depend only
 * on the ordinal full name and the runtime class.
 */
using System;

namespace Meldanor.Utility.TypeNames{
	public abstract class TypeNode : IEquatable<TypeNode>{
		protected TypeNode(string? nomspace, string name) {
			NameSpace = nomspace;
			Name = name;
		}

		public string? NameSpace { get; }
		
		public string Name { get; }

		public abstract string ShortName { get; }

		public abstract string FullName { get; }
		
		/// <summary>
		/// Sealed so that the hash always follows FullName, which keeps it consistent with Equals.
		/// </summary>
		public sealed override int GetHashCode()
			=> StringComparer.Ordinal.GetHashCode(FullName);

		public sealed override bool Equals(object? obj)
			=> obj is TypeNode tn && Equals(tn);
		
		public virtual bool Equals(TypeNode? other) {
			if (other is null)
				return false;
			// Nodes of different runtime classes are unequal even when their full names match.
			return other.GetType() == GetType()
			       && StringComparer.Ordinal.Equals(FullName, other.FullName);
		}
	}
}
