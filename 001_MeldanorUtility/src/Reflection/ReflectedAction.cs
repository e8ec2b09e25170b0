/*
 * Binds an instance method to a pair of marker types and calls it either through a cached delegate
 * or through MethodInfo.Invoke. Each closed generic class resolves its MethodInfo once, in a
 * static initializer. The owner comes from Reflect.GetOwnerType(TOwner), the name from
 * Reflect.GetName(TName), and the signature from TArg0 and TReturn; a delegate for that MethodInfo
 * is then obtained from ReflectionIL. Invoke calls the delegate directly, while InvokeViaInfo
 * boxes the arguments into an array, calls MethodInfo.Invoke and checks the result with
 * Reflect.AssertVoid or Reflect.AssertResultOrNull. A failed lookup surfaces on first use of the
 * class as a TypeInitializationException wrapping Reflect's InvalidOperationException.
 */
#nullable enable

using System;
using System.Reflection;

namespace Meldanor.Utility.Reflection
{
    //
    // Instance reflectors
    //

    public static class ReflectedAction<TOwner, TName>
        where TName : struct
    {
        /// <summary>
        /// Field order matters: static initializers run in textual order, so _methodInfo is set
        /// before _dynMethod reads it. For example, ReflectedAction&lt;Foo, _Reset&gt; binds a
        /// void, parameterless instance method named Reset on Foo, or on Foo's alias target.
        /// </summary>
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidInstanceMethodInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName)));
        private static readonly Action<TOwner> _dynMethod = ReflectionIL.CreateDynamicInstanceMethod<Action<TOwner>>(_methodInfo);

        public static void InvokeViaInfo(TOwner instance)
        {
            object?[] invokeArgs = Array.Empty<object?>();
            object? returnValue = _methodInfo.Invoke(instance, invokeArgs);
            Reflect.AssertVoid(_methodInfo, returnValue);
        }

        public static void Invoke(TOwner instance)
        {
            _dynMethod(instance);
        }
    }

    public static class ReflectedFunc<TOwner, TName, TReturn>
        where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireInstanceMethodInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName)), typeof(TReturn));
        private static readonly Func<TOwner, TReturn> _dynMethod = ReflectionIL.CreateDynamicInstanceMethod<Func<TOwner, TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo(TOwner instance)
        {
            object?[] invokeArgs = Array.Empty<object?>();
            object? returnValue = _methodInfo.Invoke(instance, invokeArgs);
            // AssertResultOrNull turns a null result into default(TReturn) and throws for a
            // non-null value of another type.
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, returnValue);
        }

        public static TReturn Invoke(TOwner instance)
        {
            return _dynMethod(instance);
        }
    }

    //
    // Instance generics
    //

    public static class ReflectedAction<TOwner, TName, TArg0>
        where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidInstanceMethodInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName)), typeof(TArg0));
        private static readonly Action<TOwner, TArg0> _dynMethod = ReflectionIL.CreateDynamicInstanceMethod<Action<TOwner, TArg0>>(_methodInfo);

        public static void InvokeViaInfo(TOwner instance, TArg0 arg0)
        {
            object?[] invokeArgs = { arg0 };
            object? returnValue = _methodInfo.Invoke(instance, invokeArgs);
            Reflect.AssertVoid(_methodInfo, returnValue);
        }

        [CLSCompliant(false)]
        public static void InvokeViaInfo(TOwner instance, ref TArg0? arg0)
        {
            object?[] invokeArgs = { arg0 };
            object? returnValue = _methodInfo.Invoke(instance, invokeArgs);
            // MethodInfo.Invoke writes ref and out results back into the argument array, so
            // invokeArgs[0] is copied into arg0 after the call.
            arg0 = (TArg0?)invokeArgs[0];
            Reflect.AssertVoid(_methodInfo, returnValue);
        }

        public static void Invoke(TOwner instance, TArg0 arg0)
        {
            _dynMethod(instance, arg0);
        }
    }

    public static class ReflectedFunc<TOwner, TName, TArg0, TReturn>
        where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireInstanceMethodInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName)), typeof(TReturn), typeof(TArg0));
        private static readonly Func<TOwner, TArg0, TReturn> _dynMethod = ReflectionIL.CreateDynamicInstanceMethod<Func<TOwner, TArg0, TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo(TOwner instance, TArg0 arg0)
        {
            object?[] invokeArgs = { arg0 };
            object? returnValue = _methodInfo.Invoke(instance, invokeArgs);
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, returnValue);
        }

        [CLSCompliant(false)]
        public static TReturn InvokeViaInfo(TOwner instance, ref TArg0? arg0)
        {
            object?[] invokeArgs = { arg0 };
            object? returnValue = _methodInfo.Invoke(instance, invokeArgs);
            arg0 = (TArg0?)invokeArgs[0];
            // Unlike the by-value overload, the result is cast directly, so a mismatched value
            // raises InvalidCastException instead of the descriptive message from
            // AssertResultOrNull.
            return (TReturn)returnValue!;
        }

        public static TReturn Invoke(TOwner instance, TArg0 arg0)
        {
            return _dynMethod(instance, arg0);
        }
    }
}
