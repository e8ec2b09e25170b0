/*
 * Generic static holders bind by name to one method of an owner type and call it, with two to five
 * arguments for the instance forms and two to four for the static ones. Each closed generic type
 * resolves its target once, in its static initializer. Reflect helpers derive the owner type and
 * name from TOwner and TName, the argument and return type arguments give the signature, and a
 * delegate is built from the resulting MethodInfo. Invoke calls through that delegate.
 * InvokeViaInfo calls through MethodInfo.Invoke and checks the result, and its ref overload also
 * copies argument values back.
 */
using System;
using System.Reflection;

namespace Meldanor.Utility.Reflection
{
    /// <summary>
    /// Binds to a void instance method taking two arguments. TName is only read through typeof, so
    /// its values are never used. Each distinct set of type arguments gets its own pair of cached
    /// fields.
    /// </summary>
    public static class ReflectedAction<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1
        > where TName : struct
    {
        /// <summary>
        /// The runtime runs this initializer once per closed type, before first use. If it throws,
        /// every later access to the type fails with TypeInitializationException.
        /// </summary>
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidInstanceMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"),
            new[] { typeof(TArg0), typeof(TArg1) });

        /// <summary>
        /// This field must stay below _methodInfo: static field initializers run in textual order,
        /// so moving it up would hand the builder an unset MethodInfo. The delegate takes the
        /// receiver as its first parameter.
        /// </summary>
        private static readonly Action<TOwner, TArg0, TArg1> _dynMethod =
            ReflectionIL.CreateDynamicInstanceMethod<Action<TOwner, TArg0, TArg1>>(_methodInfo);

        /// <summary>
        /// Boxes both arguments into a fresh array on every call. Exceptions thrown by the target
        /// reach the caller wrapped in TargetInvocationException. If TOwner is a struct, the target
        /// receives a boxed copy, so its changes to the instance are lost.
        /// </summary>
        public static void InvokeViaInfo(TOwner instance, TArg0 arg0, TArg1 arg1)
        {
            var result = _methodInfo.Invoke(instance, new object[] { arg0, arg1 });
            // The return value of Invoke is checked against the void signature by the Reflect
            // helper.
            Reflect.AssertVoid(_methodInfo, result);
        }

        /// <summary>
        /// Overloads that differ only by ref fall outside the Common Language Specification, hence
        /// the attribute.
        /// </summary>
        [CLSCompliant(false)]
        public static void InvokeViaInfo(TOwner instance, ref TArg0 arg0, ref TArg1 arg1)
        {
            // The array must outlive the call so that reflection can write by-ref parameter values
            // back into it.
            var args = new object[] { arg0, arg1 };
            var result = _methodInfo.Invoke(instance, args);
            // If the target declares a by-ref parameter, reflection stores its final value in the
            // matching slot. For example, a target that sets its first parameter to 5 leaves 5 in
            // args[0], and that value is copied here. If the parameter is by value, the slot keeps
            // the value passed in.
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            // The assertion runs after the write-back, so the caller's variables are updated even
            // when the check throws.
            Reflect.AssertVoid(_methodInfo, result);
        }

        /// <summary>
        /// The fast path: there is no array allocation and no boxing of arguments. Behaviour
        /// matches whatever delegate ReflectionIL built from _methodInfo.
        /// </summary>
        public static void Invoke(TOwner instance, TArg0 arg0, TArg1 arg1)
        {
            _dynMethod(instance, arg0, arg1);
        }
    }

    /// <summary>
    /// Same as the two-argument action, but binds to an instance method whose return type must
    /// match TReturn.
    /// </summary>
    public static class ReflectedFunc<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /* TReturn: */ TReturn
        > where TName : struct
    {
        /// <summary>
        /// Unlike the void lookup, this one passes typeof(TReturn) as the expected return type
        /// together with the argument types.
        /// </summary>
        private static readonly MethodInfo _methodInfo = Reflect.RequireInstanceMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TReturn),
            new[] { typeof(TArg0), typeof(TArg1) });

        private static readonly Func<TOwner, TArg0, TArg1, TReturn> _dynMethod =
            ReflectionIL.CreateDynamicInstanceMethod<Func<TOwner, TArg0, TArg1, TReturn>>(_methodInfo);

        /// <summary>
        /// The object returned by reflection goes through AssertResultOrNull before reaching the
        /// caller, which is not true of the ref overload below.
        /// </summary>
        public static TReturn InvokeViaInfo(TOwner instance, TArg0 arg0, TArg1 arg1)
        {
            var result = _methodInfo.Invoke(instance, new object[] { arg0, arg1 });
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static TReturn InvokeViaInfo(TOwner instance, ref TArg0 arg0, ref TArg1 arg1)
        {
            var args = new object[] { arg0, arg1 };
            var result = _methodInfo.Invoke(instance, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            // This is a plain cast with no AssertResultOrNull check. If TReturn is a value type
            // and the result is null, unboxing throws NullReferenceException. Any other type
            // mismatch throws InvalidCastException.
            return (TReturn)result;
        }

        /// <summary>
        /// Returns the delegate's result directly, without boxing or checks.
        /// </summary>
        public static TReturn Invoke(TOwner instance, TArg0 arg0, TArg1 arg1)
        {
            return _dynMethod(instance, arg0, arg1);
        }
    }

    /// <summary>
    /// Static counterpart of the two-argument action. The lookup and the calls take no receiver.
    /// </summary>
    public static class ReflectedStaticAction<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1
        > where TName : struct
    {
        /// <summary>
        /// A static lookup, so the resolved method is called with a null target below.
        /// </summary>
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidStaticMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"),
            new[] { typeof(TArg0), typeof(TArg1) });

        /// <summary>
        /// CreateDynamicStaticMethod produces a delegate whose parameters are just the method's
        /// arguments, with no leading owner parameter.
        /// </summary>
        private static readonly Action<TArg0, TArg1> _dynMethod =
            ReflectionIL.CreateDynamicStaticMethod<Action<TArg0, TArg1>>(_methodInfo);

        public static void InvokeViaInfo(TArg0 arg0, TArg1 arg1)
        {
            // For a static method, MethodInfo.Invoke ignores the target, so null is passed.
            var result = _methodInfo.Invoke(null, new object[] { arg0, arg1 });
            Reflect.AssertVoid(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static void InvokeViaInfo(ref TArg0 arg0, ref TArg1 arg1)
        {
            var args = new object[] { arg0, arg1 };
            // After this call the array holds any values the target wrote to by-ref parameters,
            // which the next two lines copy out.
            var result = _methodInfo.Invoke(null, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            Reflect.AssertVoid(_methodInfo, result);
        }

        /// <summary>
        /// The cached delegate is shared across every caller of this closed type.
        /// </summary>
        public static void Invoke(TArg0 arg0, TArg1 arg1)
        {
            _dynMethod(arg0, arg1);
        }
    }

    /// <summary>
    /// Static method with a return value and two arguments. TReturn takes part in the lookup
    /// signature.
    /// </summary>
    public static class ReflectedStaticFunc<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /* TReturn: */ TReturn
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireStaticMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TReturn),
            new[] { typeof(TArg0), typeof(TArg1) });

        /// <summary>
        /// The delegate's last type argument is TReturn, matching the lookup's expected return
        /// type.
        /// </summary>
        private static readonly Func<TArg0, TArg1, TReturn> _dynMethod =
            ReflectionIL.CreateDynamicStaticMethod<Func<TArg0, TArg1, TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo(TArg0 arg0, TArg1 arg1)
        {
            var result = _methodInfo.Invoke(null, new object[] { arg0, arg1 });
            // AssertResultOrNull checks the boxed result against TReturn before it reaches the
            // caller.
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static TReturn InvokeViaInfo(ref TArg0 arg0, ref TArg1 arg1)
        {
            var args = new object[] { arg0, arg1 };
            var result = _methodInfo.Invoke(null, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            // The cast is unchecked, as in the instance form: a null result with a value-type
            // TReturn throws on unboxing.
            return (TReturn)result;
        }

        public static TReturn Invoke(TArg0 arg0, TArg1 arg1)
        {
            return _dynMethod(arg0, arg1);
        }
    }

    /// <summary>
    /// Three-argument void instance form. The structure matches the two-argument version; only the
    /// arity changes.
    /// </summary>
    public static class ReflectedAction<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2
        > where TName : struct
    {
        /// <summary>
        /// The array of three argument types defines the signature the lookup matches against.
        /// </summary>
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidInstanceMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2) });

        private static readonly Action<TOwner, TArg0, TArg1, TArg2> _dynMethod =
            ReflectionIL.CreateDynamicInstanceMethod<Action<TOwner, TArg0, TArg1, TArg2>>(_methodInfo);

        /// <summary>
        /// Three arguments are boxed into a three-slot array in declaration order.
        /// </summary>
        public static void InvokeViaInfo(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2)
        {
            var result = _methodInfo.Invoke(instance, new object[] { arg0, arg1, arg2 });
            Reflect.AssertVoid(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static void InvokeViaInfo(TOwner instance, ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2)
        {
            // Slot i corresponds to argi, and the indices used for the write-back below depend on
            // that order.
            var args = new object[] { arg0, arg1, arg2 };
            var result = _methodInfo.Invoke(instance, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            Reflect.AssertVoid(_methodInfo, result);
        }

        /// <summary>
        /// The receiver comes first in the delegate call, then the three arguments.
        /// </summary>
        public static void Invoke(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2)
        {
            _dynMethod(instance, arg0, arg1, arg2);
        }
    }

    /// <summary>
    /// Three-argument instance method with a return value.
    /// </summary>
    public static class ReflectedFunc<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2,
        /* TReturn: */ TReturn
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireInstanceMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TReturn),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2) });

        /// <summary>
        /// The delegate type lists the owner, the three arguments and then TReturn, mirroring the
        /// lookup.
        /// </summary>
        private static readonly Func<TOwner, TArg0, TArg1, TArg2, TReturn> _dynMethod =
            ReflectionIL.CreateDynamicInstanceMethod<Func<TOwner, TArg0, TArg1, TArg2, TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2)
        {
            var result = _methodInfo.Invoke(instance, new object[] { arg0, arg1, arg2 });
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static TReturn InvokeViaInfo(TOwner instance, ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2)
        {
            var args = new object[] { arg0, arg1, arg2 };
            var result = _methodInfo.Invoke(instance, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            // The result is cast only after all three variables have been written back.
            return (TReturn)result;
        }

        /// <summary>
        /// Returns the delegate's result unchanged.
        /// </summary>
        public static TReturn Invoke(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2)
        {
            return _dynMethod(instance, arg0, arg1, arg2);
        }
    }

    /// <summary>
    /// Three-argument static void form.
    /// </summary>
    public static class ReflectedStaticAction<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidStaticMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2) });

        private static readonly Action<TArg0, TArg1, TArg2> _dynMethod =
            ReflectionIL.CreateDynamicStaticMethod<Action<TArg0, TArg1, TArg2>>(_methodInfo);

        /// <summary>
        /// No receiver is taken; null is the reflection target.
        /// </summary>
        public static void InvokeViaInfo(TArg0 arg0, TArg1 arg1, TArg2 arg2)
        {
            var result = _methodInfo.Invoke(null, new object[] { arg0, arg1, arg2 });
            Reflect.AssertVoid(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static void InvokeViaInfo(ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2)
        {
            var args = new object[] { arg0, arg1, arg2 };
            var result = _methodInfo.Invoke(null, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            Reflect.AssertVoid(_methodInfo, result);
        }

        /// <summary>
        /// Calls the cached static delegate with the three arguments in order.
        /// </summary>
        public static void Invoke(TArg0 arg0, TArg1 arg1, TArg2 arg2)
        {
            _dynMethod(arg0, arg1, arg2);
        }
    }

    /// <summary>
    /// Three-argument static method with a return value.
    /// </summary>
    public static class ReflectedStaticFunc<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2,
        /* TReturn: */ TReturn
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireStaticMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TReturn),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2) });

        private static readonly Func<TArg0, TArg1, TArg2, TReturn> _dynMethod =
            ReflectionIL.CreateDynamicStaticMethod<Func<TArg0, TArg1, TArg2, TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo(TArg0 arg0, TArg1 arg1, TArg2 arg2)
        {
            var result = _methodInfo.Invoke(null, new object[] { arg0, arg1, arg2 });
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static TReturn InvokeViaInfo(ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2)
        {
            var args = new object[] { arg0, arg1, arg2 };
            var result = _methodInfo.Invoke(null, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            // Unchecked cast, as in the other ref overloads that return a value.
            return (TReturn)result;
        }

        public static TReturn Invoke(TArg0 arg0, TArg1 arg1, TArg2 arg2)
        {
            return _dynMethod(arg0, arg1, arg2);
        }
    }

    /// <summary>
    /// Four-argument void instance form.
    /// </summary>
    public static class ReflectedAction<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2,
        /*   TArg3: */ TArg3
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidInstanceMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2), typeof(TArg3) });

        /// <summary>
        /// The five delegate type arguments are the owner followed by the four method arguments.
        /// </summary>
        private static readonly Action<TOwner, TArg0, TArg1, TArg2, TArg3> _dynMethod =
            ReflectionIL.CreateDynamicInstanceMethod<Action<TOwner, TArg0, TArg1, TArg2, TArg3>>(_methodInfo);

        public static void InvokeViaInfo(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            var result = _methodInfo.Invoke(instance, new object[] { arg0, arg1, arg2, arg3 });
            Reflect.AssertVoid(_methodInfo, result);
        }

        /// <summary>
        /// Each of the four ref parameters is refreshed from its array slot after the call.
        /// </summary>
        [CLSCompliant(false)]
        public static void InvokeViaInfo(TOwner instance, ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2, ref TArg3 arg3)
        {
            var args = new object[] { arg0, arg1, arg2, arg3 };
            var result = _methodInfo.Invoke(instance, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            arg3 = (TArg3)args[3];
            Reflect.AssertVoid(_methodInfo, result);
        }

        /// <summary>
        /// Four arguments pass straight through to the delegate.
        /// </summary>
        public static void Invoke(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            _dynMethod(instance, arg0, arg1, arg2, arg3);
        }
    }

    /// <summary>
    /// Four-argument instance method with a return value.
    /// </summary>
    public static class ReflectedFunc<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2,
        /*   TArg3: */ TArg3,
        /* TReturn: */ TReturn
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireInstanceMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TReturn),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2), typeof(TArg3) });

        private static readonly Func<TOwner, TArg0, TArg1, TArg2, TArg3, TReturn> _dynMethod =
            ReflectionIL.CreateDynamicInstanceMethod<Func<TOwner, TArg0, TArg1, TArg2, TArg3, TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            var result = _methodInfo.Invoke(instance, new object[] { arg0, arg1, arg2, arg3 });
            // As in the other non-ref InvokeViaInfo overloads, the reflected result is checked
            // before it is returned.
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static TReturn InvokeViaInfo(TOwner instance, ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2, ref TArg3 arg3)
        {
            var args = new object[] { arg0, arg1, arg2, arg3 };
            var result = _methodInfo.Invoke(instance, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            arg3 = (TArg3)args[3];
            // The cast can fail on null or a mismatched type, as in the other ref overloads.
            return (TReturn)result;
        }

        public static TReturn Invoke(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            return _dynMethod(instance, arg0, arg1, arg2, arg3);
        }
    }

    /// <summary>
    /// Four-argument static void form.
    /// </summary>
    public static class ReflectedStaticAction<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2,
        /*   TArg3: */ TArg3
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidStaticMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2), typeof(TArg3) });

        private static readonly Action<TArg0, TArg1, TArg2, TArg3> _dynMethod =
            ReflectionIL.CreateDynamicStaticMethod<Action<TArg0, TArg1, TArg2, TArg3>>(_methodInfo);

        public static void InvokeViaInfo(TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            var result = _methodInfo.Invoke(null, new object[] { arg0, arg1, arg2, arg3 });
            Reflect.AssertVoid(_methodInfo, result);
        }

        /// <summary>
        /// The write-back uses slots 0 to 3 in the same order as the array literal above.
        /// </summary>
        [CLSCompliant(false)]
        public static void InvokeViaInfo(ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2, ref TArg3 arg3)
        {
            var args = new object[] { arg0, arg1, arg2, arg3 };
            var result = _methodInfo.Invoke(null, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            arg3 = (TArg3)args[3];
            Reflect.AssertVoid(_methodInfo, result);
        }

        public static void Invoke(TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            _dynMethod(arg0, arg1, arg2, arg3);
        }
    }

    /// <summary>
    /// Four-argument static method with a return value. The static forms stop at four arguments.
    /// </summary>
    public static class ReflectedStaticFunc<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2,
        /*   TArg3: */ TArg3,
        /* TReturn: */ TReturn
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireStaticMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TReturn),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2), typeof(TArg3) });

        private static readonly Func<TArg0, TArg1, TArg2, TArg3, TReturn> _dynMethod =
            ReflectionIL.CreateDynamicStaticMethod<Func<TArg0, TArg1, TArg2, TArg3, TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo(TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            var result = _methodInfo.Invoke(null, new object[] { arg0, arg1, arg2, arg3 });
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static TReturn InvokeViaInfo(ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2, ref TArg3 arg3)
        {
            var args = new object[] { arg0, arg1, arg2, arg3 };
            var result = _methodInfo.Invoke(null, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            arg3 = (TArg3)args[3];
            return (TReturn)result;
        }

        /// <summary>
        /// The delegate call allocates no argument array.
        /// </summary>
        public static TReturn Invoke(TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3)
        {
            return _dynMethod(arg0, arg1, arg2, arg3);
        }
    }

    /// <summary>
    /// Five-argument void instance form, the largest instance arity in this set.
    /// </summary>
    public static class ReflectedAction<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2,
        /*   TArg3: */ TArg3,
        /*   TArg4: */ TArg4
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireVoidInstanceMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4) });

        /// <summary>
        /// The delegate type has six type arguments: the owner and then five method arguments.
        /// </summary>
        private static readonly Action<TOwner, TArg0, TArg1, TArg2, TArg3, TArg4> _dynMethod =
            ReflectionIL.CreateDynamicInstanceMethod<Action<TOwner, TArg0, TArg1, TArg2, TArg3, TArg4>>(_methodInfo);

        public static void InvokeViaInfo(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
        {
            var result = _methodInfo.Invoke(instance, new object[] { arg0, arg1, arg2, arg3, arg4 });
            Reflect.AssertVoid(_methodInfo, result);
        }

        /// <summary>
        /// Five ref parameters are updated from slots 0 to 4 after reflection returns.
        /// </summary>
        [CLSCompliant(false)]
        public static void InvokeViaInfo(TOwner instance, ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2, ref TArg3 arg3, ref TArg4 arg4)
        {
            var args = new object[] { arg0, arg1, arg2, arg3, arg4 };
            var result = _methodInfo.Invoke(instance, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            arg3 = (TArg3)args[3];
            arg4 = (TArg4)args[4];
            Reflect.AssertVoid(_methodInfo, result);
        }

        public static void Invoke(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
        {
            _dynMethod(instance, arg0, arg1, arg2, arg3, arg4);
        }
    }

    /// <summary>
    /// Five-argument instance method with a return value.
    /// </summary>
    public static class ReflectedFunc<
        /*  TOwner: */ TOwner,
        /*   TName: */ TName,
        /*   TArg0: */ TArg0,
        /*   TArg1: */ TArg1,
        /*   TArg2: */ TArg2,
        /*   TArg3: */ TArg3,
        /*   TArg4: */ TArg4,
        /* TReturn: */ TReturn
        > where TName : struct
    {
        private static readonly MethodInfo _methodInfo = Reflect.RequireInstanceMethodInfo(
            Reflect.GetOwnerType(typeof(TOwner)), Reflect.GetName(typeof(TName), "_"), typeof(TReturn),
            new[] { typeof(TArg0), typeof(TArg1), typeof(TArg2), typeof(TArg3), typeof(TArg4) });

        /// <summary>
        /// Func with seven type arguments: the owner, five arguments and TReturn.
        /// </summary>
        private static readonly Func<TOwner, TArg0, TArg1, TArg2, TArg3, TArg4, TReturn> _dynMethod =
            ReflectionIL.CreateDynamicInstanceMethod<Func<TOwner, TArg0, TArg1, TArg2, TArg3, TArg4, TReturn>>(_methodInfo);

        public static TReturn InvokeViaInfo(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
        {
            var result = _methodInfo.Invoke(instance, new object[] { arg0, arg1, arg2, arg3, arg4 });
            return Reflect.AssertResultOrNull<TReturn>(_methodInfo, result);
        }

        [CLSCompliant(false)]
        public static TReturn InvokeViaInfo(TOwner instance, ref TArg0 arg0, ref TArg1 arg1, ref TArg2 arg2, ref TArg3 arg3, ref TArg4 arg4)
        {
            var args = new object[] { arg0, arg1, arg2, arg3, arg4 };
            var result = _methodInfo.Invoke(instance, args);
            arg0 = (TArg0)args[0];
            arg1 = (TArg1)args[1];
            arg2 = (TArg2)args[2];
            arg3 = (TArg3)args[3];
            arg4 = (TArg4)args[4];
            // Unchecked cast after all five variables are refreshed from the array.
            return (TReturn)result;
        }

        /// <summary>
        /// Returns through the cached delegate with all five arguments in order.
        /// </summary>
        public static TReturn Invoke(TOwner instance, TArg0 arg0, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
        {
            return _dynMethod(instance, arg0, arg1, arg2, arg3, arg4);
        }
    }
}
