using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Reflection;

namespace Meldanor.Utility.Reflection;

internal static class DelegateMethodInfoCache
{
	private static readonly ConcurrentDictionary<Type, MethodInfo> _invokes = new();

	public static MethodInfo GetInvokeMethodInfo(Type delegateType)
	{
		return _invokes.GetOrAdd(delegateType, ValueFactory);
	}

	private static MethodInfo ValueFactory(Type delegateType)
	{
		return delegateType.GetMethod(nameof(Action.Invoke), BindingFlags.Public | BindingFlags.Instance)
			?? throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "The specified delegate type ({0}) does not have an Invoke method.", delegateType), nameof(delegateType));
	}
}

public static class DelegateExtensions
{
	/// <summary>
	/// Gets the <see cref="DelegateType"/> of <paramref name="delegateInstance"/>.
	/// </summary>
	public static DelegateType GetDelegateType(this Delegate delegateInstance)
	{
		if (delegateInstance == null)
			throw new ArgumentNullException(nameof(delegateInstance));

		return new DelegateType(delegateInstance.GetType());
	}

	/// <summary>
	/// Extracts the argument and return types of <paramref name="delegateInstance"/>, and the
	/// type of its closure target (if any).
	/// </summary>
	/// <returns>a tuple ReturnType, TargetType, ArgumentTypes.</returns>
	public static (Type ReturnType, Type? TargetType, Type[] ArgumentTypes) ExtractDelegateTypes(this Delegate delegateInstance)
	{
		if (delegateInstance == null)
			throw new ArgumentNullException(nameof(delegateInstance));

		Type? TargetType = delegateInstance.Target?.GetType();
		return ExtractDelegateTypes(
			GetDelegateType(delegateInstance),
			TargetType
		);
	}

	/// <summary>
	/// Extracts the argument and return types of <paramref name="delegateType"/>.  This method
	/// cannot extract the delegate target type because that would require an instance of the
	/// delegate type.  Therefore, this method is of limited use.  Typically, in this case, you
	/// would use <see cref="ExtractDelegateTypes(DelegateType, Type)"/>.
	/// </summary>
	/// <returns>a tuple (ReturnType, ArgumentTypes).</returns>
	public static (Type ReturnType, Type[] ArgumentTypes) ExtractDelegateTypes(DelegateType delegateType)
	{
		var (ReturnType, TargetType, ArgumentTypes) = ExtractDelegateTypes(
			null,
			delegateType.MethodInfoOfInvoke
		);

		return (ReturnType, ArgumentTypes);
	}

	/// <summary>
	/// Extracts the argument and return types of <paramref name="delegateType"/>, and the type
	/// type of an instance upon which this delegate would operate (i.e. for closure delegates).
	/// </summary>
	/// <returns>a tuple ReturnType, TargetType, ArgumentTypes.</returns>
	public static (Type ReturnType, Type? TargetType, Type[] ArgumentTypes) ExtractDelegateTypes(DelegateType delegateType, Type delegateTargetType)
	{
		return ExtractDelegateTypes(
			delegateTargetType,
			delegateType.MethodInfoOfInvoke
		);
	}

	private static (Type ReturnType, Type? TargetType, Type[] ArgumentTypes) ExtractDelegateTypes(Type? delegateTargetType, MethodInfo delegateInvokeMethod)
	{
		if (delegateInvokeMethod == null)
			throw new ArgumentNullException(nameof(delegateInvokeMethod));
		if (delegateInvokeMethod.Name != nameof(Action.Invoke))
			throw new ArgumentException("Method is not the 'Invoke' method.", nameof(delegateInvokeMethod));

		ParameterInfo[] parameterInfos = delegateInvokeMethod.GetParameters();

		Type returnType = delegateInvokeMethod.ReturnType;
		Type? targetType = delegateInvokeMethod.IsStatic ? null : delegateTargetType;
		Type[] argumentTypes = Array.ConvertAll(parameterInfos, pi => pi.ParameterType);

		return (returnType, targetType, argumentTypes);
	}
}
