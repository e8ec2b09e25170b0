/*
 * Represents one generic parameter slot of a type name: the parameter's name, plus an optional
 * type argument bound to it. Slots are created in one of two ways. One takes a sequence of type
 * nodes and names the slots by position. The other uses reflection on a generic Type and pairs
 * each parameter of the open definition with the matching argument of the closed type.
 * BuildTypeName then writes each slot into a shared StringBuilder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Meldanor.Utility.TypeNames{

	public sealed class GenericTypeParameter{
		
		public GenericTypeParameter(string name)
			:this(name, null)
		{
		}
		
		public GenericTypeParameter(string name, TypeNode? typeArgument) {
			Name = name;
			TypeArgument = typeArgument;
		}

		public string Name { get; }

		/// <summary>
		/// Settable so a slot can be bound after construction; null means the slot is unbound.
		/// </summary>
		public TypeNode? TypeArgument { get; set; }

		[return: ReturnsParameter("sb")]
		internal StringBuilder BuildTypeName(StringBuilder sb, bool fullName) {
			var nestedNode = TypeArgument as GenericTypeNode;
			if (nestedNode is not null)
				return nestedNode.BuildTypeName(sb, fullName);
			if (TypeArgument is not null) {
				if (fullName)
					return sb.Append(TypeArgument.FullName);
				else
					return sb.Append(TypeArgument.ShortName);
			}
			
			sb.Append(Name);
			return sb;
		}

		public static GenericTypeParameter[] FromTypeArgumentNames(IEnumerable<TypeNode> typeNodes) {
			if (typeNodes is null)
				throw new ArgumentNullException(nameof(typeNodes));
			// Names come from position alone, so three nodes give T0, T1 and T2, and an empty
			// sequence gives an empty array.
			return typeNodes
					.Select((tn, idx) => new GenericTypeParameter($"T{idx}", tn))
					.ToArray();
		}

		public static GenericTypeParameter[] FromGenericArguments(Type genericType) {
			if (genericType is null)
				throw new ArgumentNullException(nameof(genericType));
			if (!genericType.IsGenericType)
				throw new ArgumentException($"Type \"{genericType.FullName}\" is not a generic type.", nameof(genericType));
			// If any argument is still open, each argument's reflected Name becomes an unbound
			// slot and no type nodes are built.
			if (genericType.ContainsGenericParameters)
				return genericType.GetGenericArguments()
						.Select(genericParam => new GenericTypeParameter(genericParam.Name))
						.ToArray();
			
			// A closed type takes its names from its definition and its arguments from itself, so
			// List<int> gives a slot "T" bound to the node for Int32.
			var openGenType = genericType.GetGenericTypeDefinition();
			var closedGenType = genericType;
			return FromGenericArguments2(openGenType, closedGenType);
		}
		
		private static GenericTypeParameter[] FromGenericArguments2(Type openGenType, Type closedGenType) {
			if (openGenType is null)
				throw new ArgumentNullException(nameof(openGenType));
			if (closedGenType is null)
				throw new ArgumentNullException(nameof(closedGenType));
			if (!openGenType.IsGenericType)
				throw new ArgumentException($"Type \"{openGenType.FullName}\" is not a generic type.", nameof(openGenType));
			if (!closedGenType.IsGenericType)
				throw new ArgumentException($"Type \"{closedGenType.FullName}\" is not a generic type.", nameof(closedGenType));
			if (!openGenType.ContainsGenericParameters)
				throw new ArgumentException($"Type \"{openGenType.FullName}\" is not an open generic type.", nameof(openGenType));
			if (closedGenType.ContainsGenericParameters)
				throw new ArgumentException($"Type \"{closedGenType.FullName}\" is not a closed generic type.", nameof(closedGenType));
			var genArgs1 = openGenType.GetGenericArguments();
			var genArgs2 = closedGenType.GetGenericArguments();
			// Parameters and arguments are paired by index, so both lists must have the same
			// length.
			if (genArgs1.Length != genArgs2.Length)
				throw new ArgumentException("Generic parameter/argument lists have different lengths.");

			var result = new GenericTypeParameter[genArgs1.Length];
			for (var i = 0; i < result.Length; i++) {
				var typeArgNode = TypeNodes.FromType(genArgs2[i]);
				result[i] = new GenericTypeParameter(genArgs1[i].Name, typeArgNode);
			}
			return result;
		}
	}
}
