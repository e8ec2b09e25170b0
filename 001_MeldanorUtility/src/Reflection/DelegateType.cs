/*
 * Checks that a Type derives from System.Delegate and stores it along with the Invoke method that
 * DelegateMethodInfoCache.GetInvokeMethodInfo returns for it. The return type and parameter
 * queries are answered from that Invoke method. Equality and hashing use only the wrapped type, so
 * the struct can serve as a dictionary key.
 */
using System.Reflection;
namespace Meldanor.Utility.Reflection {
	/// <summary>
	/// <see cref="DelegateMethodInfoCache"/> Info
	/// </summary>
	/// <remarks>
	/// Full comparison is possible when comparing different delegate types.
	/// </remarks>
	public readonly struct DelegateType :System.IEquatable<DelegateType> {
		/// <summary>
		/// Returns <see cref="TypeOf"/>, a <see cref="System.Type"/> that inherits from <see cref="System.Delegate"/>.
		/// </summary>
		public static implicit operator System.Type(DelegateType self)
			=> self.TypeOf;
		/// <summary>
		/// Constructor
		/// </summary>
		/// <exception cref="System.ArgumentNullException"></exception>
		/// <exception cref="System.ArgumentException"></exception>
		public DelegateType(System.Type delegateType) {
			if(delegateType is null) {
				throw new System.ArgumentNullException(nameof(delegateType));
			}
			// System.Delegate itself and every type derived from it pass this check. The null
			// check has to run first because the error message reads FullName.
			if(!typeof(System.Delegate).IsAssignableFrom(delegateType)) {
				throw new System.ArgumentException("The specified type (\"" + delegateType.FullName + "\") is not a delegate type.", nameof(delegateType));
			}
			TypeOf = delegateType;
			// The Invoke method is looked up once here, so the properties below only read
			// MethodInfoOfInvoke.
			MethodInfoOfInvoke = DelegateMethodInfoCache.GetInvokeMethodInfo(delegateType);
		}
		/// <summary>
		/// Returns the wrapped <see cref="System.Type"/> that inherits from <see cref="System.Delegate"/>.
		/// </summary>
		public System.Type TypeOf {
			get;
		}
		/// <summary>
		/// Returns **<see cref="DelegateMethodInfoCache"/> *Invoke MethodInfo**.
		/// </summary>
		public MethodInfo MethodInfoOfInvoke {
			get;
		}
		public System.Type ReturnType {
			get => MethodInfoOfInvoke.ReturnType;
		}
		public System.Reflection.ParameterInfo[] Parameters {
			get => MethodInfoOfInvoke.GetParameters();
		}
		public System.Type[] ParameterTypes {
			// Maps each Invoke parameter to its type. For Func<int, string> this gives [int],
			// while ReturnType gives string.
			get => System.Array.ConvertAll(
				this.MethodInfoOfInvoke.GetParameters(),
				(System.Reflection.ParameterInfo p) => p.ParameterType
			);
		}
		public override bool Equals(object obj) {
			if(obj is DelegateType) {
				DelegateType a = (DelegateType)obj;
				return this.Equals(a);
			}
			return false;
		}
		/// <summary>
		/// Only TypeOf is compared, because MethodInfoOfInvoke is derived from it in the
		/// constructor.
		/// </summary>
		public bool Equals(DelegateType other) => TypeOf.Equals(other.TypeOf);
		/// <summary>
		/// Hashes the same field that Equals compares, so equal wrappers give equal hash codes.
		/// </summary>
		public override int GetHashCode() => TypeOf.GetHashCode();
		static public bool operator ==(DelegateType left,DelegateType right) => left.Equals(right);
		static public bool operator !=(DelegateType left,DelegateType right) => !left.Equals(right);
	}
}
