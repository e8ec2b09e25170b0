/*
 * Static-method counterparts of the instance reflectors. Each closed generic class resolves, once
 * in its static initializer, a static method on Reflect.GetOwnerType(TOwner) named
 * Reflect.GetName(TName), with parameter and return types taken from TArg0 and TReturn. It then
 * obtains a delegate for it from ReflectionIL.CreateDynamicStaticMethod. Invoke calls the
 * delegate; InvokeViaInfo calls MethodInfo.Invoke with a null target and checks the result with
 * Reflect.AssertVoid or Reflect.AssertResultOrNull. The lookups search public and non-public
 * static methods, and a miss appears as a TypeInitializationException on first use.
 */
#nullable enable

using System;
using System.Reflection;

namespace Meldanor.Utility.Reflection
{
    //
    // Static reflectors
    //

    public static class ReflectedStaticAction<TOwner, TName>
        where TName : struct
    {
        /// <summary>
        /// _methodInfo must stay above _dynMethod because static fields initialize in textual
        /// order. For example, ReflectedStaticAction&lt;Foo, _Init&gt; binds a void, parameterless
        /// static method named Init.
        /// </summary>
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidStaticMethodInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName)));
        private static readonly Action _dynMethod = ReflectionIL.CreateDynamicStaticMethod<Action>(_methodInfo);

        public static void InvokeViaInfo()
        {
            object?[] invokeArgs = Array.Empty<object?>();
            object? returnValue = _methodInfo.Invoke(null, invokeArgs);
            Reflect.AssertVoid(_methodInfo, returnValue);
        }

        public static void Invoke()
        {
            _dynMethod();
        }
    }

    public static class ReflectedStaticFunc<TOwner, TName, TReturn>
        where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireStaticMethodInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName)), typeof(TReturn));
        private static readonly Func<TReturn> _dynMethod = ReflectionIL.CreateDynamicStaticMethod<Func<TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo()
        {
            object?[] invokeArgs = Array.Empty<object?>();
            object? returnValue = _methodInfo.Invoke(null, invokeArgs);
            // AssertResultOrNull turns a null result into default(TReturn), for example 0 for an
            // int TReturn, and throws for a value of another type.
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, returnValue);
        }

        public static TReturn Invoke()
        {
            return _dynMethod();
        }
    }

    //
    // Static generics
    //

    public static class ReflectedStaticAction<TOwner, TName, TArg0>
        where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidStaticMethodInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName)), typeof(TArg0));
        private static readonly Action<TArg0> _dynMethod = ReflectionIL.CreateDynamicStaticMethod<Action<TArg0>>(_methodInfo);

        public static void InvokeViaInfo(TArg0 arg0)
        {
            object?[] invokeArgs = { arg0 };
            object? returnValue = _methodInfo.Invoke(null, invokeArgs);
            Reflect.AssertVoid(_methodInfo, returnValue);
        }

        [CLSCompliant(false)]
        public static void InvokeViaInfo(ref TArg0? arg0)
        {
            object?[] invokeArgs = { arg0 };
            object? returnValue = _methodInfo.Invoke(null, invokeArgs);
            // Copies back whatever MethodInfo.Invoke left in the argument array, which is where it
            // writes ref and out results.
            arg0 = (TArg0?)invokeArgs[0];
            Reflect.AssertVoid(_methodInfo, returnValue);
        }

        public static void Invoke(TArg0 arg0)
        {
            _dynMethod(arg0);
        }
    }

    public static class ReflectedStaticFunc<TOwner, TName, TArg0, TReturn>
        where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireStaticMethodInfo(Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName)), typeof(TReturn), typeof(TArg0));
        private static readonly Func<TArg0, TReturn> _dynMethod = ReflectionIL.CreateDynamicStaticMethod<Func<TArg0, TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo(TArg0 arg0)
        {
            object?[] invokeArgs = { arg0 };
            object? returnValue = _methodInfo.Invoke(null, invokeArgs);
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, returnValue);
        }

        [CLSCompliant(false)]
        public static TReturn InvokeViaInfo(ref TArg0? arg0)
        {
            object?[] invokeArgs = { arg0 };
            object? returnValue = _methodInfo.Invoke(null, invokeArgs);
            arg0 = (TArg0?)invokeArgs[0];
            // Cast directly without AssertResultOrNull, so a type mismatch surfaces as
            // InvalidCastException rather than a descriptive InvalidOperationException.
            return (TReturn)returnValue!;
        }

        public static TReturn Invoke(TArg0 arg0)
        {
            return _dynMethod(arg0);
        }
    }
}
