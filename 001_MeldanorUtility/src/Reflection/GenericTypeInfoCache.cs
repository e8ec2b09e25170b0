using System;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Meldanor.Utility.Reflection;

public static class GenericTypeInfoCache<T>
{
	public static TypeCode TypeCode { get; } = Type.GetTypeCode(typeof(T));

	private const string ITEMPORAL_FULL_TYPE_NAME = "Meldanor.Utility.ITemporal";

	public static bool IsTemporal { get; } = typeof(T) == typeof(DateTime)
		|| typeof(T) == typeof(DateTimeOffset)
		|| typeof(T) == typeof(TimeSpan)
		|| typeof(T).GetInterface(ITEMPORAL_FULL_TYPE_NAME) != null;

	// Returns a CultureInfo based on T:
	// if T is temporal,   will return CultureInfo2.InvariantCultureWithIso8601;
	// otherwise,          will return CultureInfo.InvariantCulture;
	public static CultureInfo InvariantCultureInfo
	{
		get
		{
			return IsTemporal ? CultureInfo2.InvariantCultureWithIso8601 : CultureInfo.InvariantCulture;
		}
	}

	public static int ArrayClearThreshold { get; } = GetArrayClearThreshold();

	private static int GetArrayClearThreshold()
	{
		// https://github.com/dotnet/coreclr/issues/14354
		// System.Array.Clear delegates to the runtime's InternalSetValue method, which will call
		// RtlZeroMemory for primitives and value types that contain no GC pointers.  However,
		// since there appears to be a considerable amount of overhead in
		// RtlZeroMemory, we would like to find some threshold length under which we will perform
		// the clear using a normal Array.Fill method of looping over elements and setting them to
		// default(T).

		Type t = typeof(T);

		if (t == typeof(int))
			return int.MaxValue;

		if (t == typeof(byte))
			return 64;

		if (t == typeof(char))
			return 64;

		if (t.IsClass)
			return int.MaxValue;

		if (t.IsValueType)
			return int.MaxValue;

		return 32;
	}

	public static int? MarshalSizeOf { get; } = TryGetMarshalSizeOf();

	private static int? TryGetMarshalSizeOf()
	{
		var t = typeof(T);

		if (t.IsGenericType)
			return null;

		if (t.IsValueType)
		{
			if (t.IsEnum)
			{
				t = Enum.GetUnderlyingType(t);
				return Marshal.SizeOf(t);
			}

			try
			{
				return Marshal.SizeOf(t);
			}
			catch (ArgumentException) // not blittable
			{
				return null;
			}
		}

		return null;
	}

	public static int? RuntimeSizeOf { get; } = TryGetRuntimeSizeOf();

	private static int? TryGetRuntimeSizeOf()
	{
		try
		{
			var sizeOfTypeFunc = ReflectionIL.CreateGetSizeOfTypeFunc<T>();
			if (sizeOfTypeFunc != null)
				return sizeOfTypeFunc();
			return null;
		}
		catch
		{
			return null;
		}
	}
}
