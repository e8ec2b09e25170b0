/*
 * Extension methods that reshape the standard Func and Action delegates without changing what they
 * compute. PartialApply fixes some arguments up front and returns a delegate that takes the rest.
 * AsAsync wraps a synchronous delegate so it can be used where a Task-returning one is expected.
 * Invoke spreads a value tuple, alone or with plain arguments before or after it, over a
 * delegate's parameters in order. The methods hold no shared state and never call one another, so
 * each can be changed on its own; any bound arguments live in the returned closure and are reused
 * on every call.
 */
using System;
using System.Threading.Tasks;

namespace Meldanor.Utility
{
  /// <summary>
  /// A static class, so every method can be an extension on a delegate type. Overloads share names
  /// and are told apart by delegate arity, by parameter shape and, where the shapes match, by
  /// parameter names.
  /// </summary>
  public static class DelegateExtensions
  {
    #region PartialApply

    /// <summary>
    /// Turns a one-argument function into a parameterless one by fixing its only argument. Example:
    /// for Func&lt;int,int&gt; sq = x =&gt; x * x, sq.PartialApply(4)() returns 16, and every later
    /// call runs sq(4) again.
    /// </summary>
    public static Func<TResult> PartialApply<TArg0, TResult>(this Func<TArg0, TResult> func, TArg0 arg0)
    {
      // The null check runs when binding, not when the returned thunk is called, so a missing
      // delegate fails at setup. Calling this with extension syntax on a null variable still
      // reaches this check.
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      // arg0 is captured, not copied deeply: for a reference type the closure keeps the reference,
      // so changes made to that object before a call are seen by func.
      return () => func(arg0);
    }

    /// <summary>
    /// Binds both arguments of a two-argument function. Example: for Func&lt;int,int,int&gt; sub =
    /// (a, b) =&gt; a - b, sub.PartialApply(10, 3)() returns 7.
    /// </summary>
    public static Func<TResult> PartialApply<TArg0, TArg1, TResult>(this Func<TArg0, TArg1, TResult> func2ab, TArg0 arg0, TArg1 arg1)
    {
      if (func2ab == null)
      {
        throw new ArgumentNullException(nameof(func2ab));
      }

      return () => func2ab(arg0, arg1);
    }

    /// <summary>
    /// The three-argument form that fixes every argument; the three values stay in the closure and
    /// are passed in the same order on each call.
    /// </summary>
    public static Func<TResult> PartialApply<TArg0, TArg1, TArg2, TResult>(this Func<TArg0, TArg1, TArg2, TResult> func3abc, TArg0 arg0, TArg1 arg1, TArg2 arg2)
    {
      if (func3abc == null)
      {
        throw new ArgumentNullException(nameof(func3abc));
      }

      return () => func3abc(arg0, arg1, arg2);
    }

    /// <summary>
    /// Binds only the second argument and leaves the first open. This overload and the next have
    /// the same parameter shape, so the argument's type picks one of them. When both parameter
    /// types could accept it, the call is ambiguous unless a named argument (arg1: or arg0:)
    /// selects the intended one. Example: sub.PartialApply(arg1: 3) gives x =&gt; x - 3, so calling
    /// it with 10 returns 7.
    /// </summary>
    public static Func<TArg0, TResult> PartialApply<TArg0, TArg1, TResult>(this Func<TArg0, TArg1, TResult> func2b, TArg1 arg1)
    {
      if (func2b == null)
      {
        throw new ArgumentNullException(nameof(func2b));
      }

      return arg0 => func2b(arg0, arg1);
    }

    /// <summary>
    /// Binds the first argument and leaves the second open. sub.PartialApply(arg0: 10) gives y
    /// =&gt; 10 - y, so calling it with 3 returns 7, the same value the previous overload reaches
    /// from the other side.
    /// </summary>
    public static Func<TArg1, TResult> PartialApply<TArg0, TArg1, TResult>(this Func<TArg0, TArg1, TResult> func2a, TArg0 arg0)
    {
      if (func2a == null)
      {
        throw new ArgumentNullException(nameof(func2a));
      }

      return arg1 => func2a(arg0, arg1);
    }

    /// <summary>
    /// Fixes the first of three arguments and returns a two-argument function. This overload and
    /// the next two all take one value after the delegate, so the type of that value, or a named
    /// argument arg0:, arg1: or arg2:, decides which position gets bound.
    /// </summary>
    public static Func<TArg1, TArg2, TResult> PartialApply<TArg0, TArg1, TArg2, TResult>(this Func<TArg0, TArg1, TArg2, TResult> func3a, TArg0 arg0)
    {
      if (func3a == null)
      {
        throw new ArgumentNullException(nameof(func3a));
      }

      return (arg1, arg2) => func3a(arg0, arg1, arg2);
    }

    /// <summary>
    /// Fixes the middle argument; the open ones keep their original order. For f(a, b, c) = a * 100
    /// + b * 10 + c, f.PartialApply(arg1: 5) called with (1, 3) returns 153.
    /// </summary>
    public static Func<TArg0, TArg2, TResult> PartialApply<TArg0, TArg1, TArg2, TResult>(this Func<TArg0, TArg1, TArg2, TResult> func3b, TArg1 arg1)
    {
      if (func3b == null)
      {
        throw new ArgumentNullException(nameof(func3b));
      }

      return (arg0, arg2) => func3b(arg0, arg1, arg2);
    }

    /// <summary>
    /// Fixes the last argument. With the same f, f.PartialApply(arg2: 5) called with (1, 3) returns
    /// 135.
    /// </summary>
    public static Func<TArg0, TArg1, TResult> PartialApply<TArg0, TArg1, TArg2, TResult>(this Func<TArg0, TArg1, TArg2, TResult> func3c, TArg2 arg2)
    {
      if (func3c == null)
      {
        throw new ArgumentNullException(nameof(func3c));
      }

      return (arg0, arg1) => func3c(arg0, arg1, arg2);
    }

    /// <summary>
    /// Fixes the last two arguments and leaves the first open. This overload and the next two share
    /// the (delegate, value, value) shape, so the value types or named arguments decide which pair
    /// is bound. With the f above, f.PartialApply(arg1: 2, arg2: 7) called with 4 returns 427.
    /// </summary>
    public static Func<TArg0, TResult> PartialApply<TArg0, TArg1, TArg2, TResult>(this Func<TArg0, TArg1, TArg2, TResult> func3bc, TArg1 arg1, TArg2 arg2)
    {
      if (func3bc == null)
      {
        throw new ArgumentNullException(nameof(func3bc));
      }

      return arg0 => func3bc(arg0, arg1, arg2);
    }

    /// <summary>
    /// Fixes the first and last arguments, leaving the middle one open. f.PartialApply(arg0: 4,
    /// arg2: 7) called with 2 returns 427.
    /// </summary>
    public static Func<TArg1, TResult> PartialApply<TArg0, TArg1, TArg2, TResult>(this Func<TArg0, TArg1, TArg2, TResult> func3ac, TArg0 arg0, TArg2 arg2)
    {
      if (func3ac == null)
      {
        throw new ArgumentNullException(nameof(func3ac));
      }

      return arg1 => func3ac(arg0, arg1, arg2);
    }

    /// <summary>
    /// Fixes the first two arguments. f.PartialApply(arg0: 4, arg1: 2) called with 7 returns 427,
    /// so the three overloads reach the same result from different open positions.
    /// </summary>
    public static Func<TArg2, TResult> PartialApply<TArg0, TArg1, TArg2, TResult>(this Func<TArg0, TArg1, TArg2, TResult> func3ab, TArg0 arg0, TArg1 arg1)
    {
      if (func3ab == null)
      {
        throw new ArgumentNullException(nameof(func3ab));
      }

      return arg2 => func3ab(arg0, arg1, arg2);
    }

    /// <summary>
    /// Defers the argument instead of fixing it: getArg0 runs on each call of the returned thunk. A
    /// getter backed by a counter that yields 1, 2, 3 gives func(1), func(2) and func(3) over three
    /// calls, whereas the value-capturing overload would repeat one value.
    /// </summary>
    public static Func<TResult> PartialApply<TArg0, TResult>(this Func<TArg0, TResult> func, Func<TArg0> getArg0)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      // getArg0 is evaluated before func runs, so an exception from the getter escapes before func
      // is entered.
      return () => func(getArg0());
    }

    /// <summary>
    /// The two-argument form of deferred binding; both getters run again on every call, so the
    /// thunk works with their current values each time.
    /// </summary>
    public static Func<TResult> PartialApply<TArg0, TArg1, TResult>(this Func<TArg0, TArg1, TResult> func, Func<TArg0> getArg0, Func<TArg1> getArg1)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      // The getters are not used until the thunk runs, but they are checked here so a missing one
      // fails at setup rather than on first use.
      if (getArg0 == null)
      {
        throw new ArgumentNullException(nameof(getArg0));
      }

      if (getArg1 == null)
      {
        throw new ArgumentNullException(nameof(getArg1));
      }

      // C# evaluates arguments left to right, so getArg0 runs before getArg1; if getArg0 throws,
      // neither getArg1 nor func is called.
      return () => func(getArg0(), getArg1());
    }

    #endregion

    #region AsAsync Methods

    /// <summary>
    /// Adapts a parameterless Action to a Func&lt;Task&gt;. The returned delegate runs the action
    /// synchronously on the caller's thread and hands back a task that is already complete, so
    /// awaiting it continues at once. action is not checked here; a null one is only noticed when
    /// the wrapper runs, where invoking it throws NullReferenceException.
    /// </summary>
    public static Func<Task> AsAsync(this Action action)
    {
      return () =>
      {
        // An exception from action propagates out of the wrapper call itself rather than being
        // stored in a faulted task, so even a caller that keeps the task without awaiting it sees
        // the throw at the call.
        action();

        // Task.CompletedTask is a task the framework provides in the finished state, so no work is
        // scheduled.
        return Task.CompletedTask;
      };
    }

    /// <summary>
    /// The one-argument version: the wrapper passes arg0 straight to action and then returns a
    /// completed task, with the same synchronous timing and exception behaviour as the
    /// parameterless form.
    /// </summary>
    public static Func<TArg0, Task> AsAsync<TArg0>(this Action<TArg0> action)
    {
      return (arg0) =>
      {
        action(arg0);

        return Task.CompletedTask;
      };
    }

    /// <summary>
    /// The two-argument version; the arguments reach action in the order they are given to the
    /// wrapper.
    /// </summary>
    public static Func<TArg0, TArg1, Task> AsAsync<TArg0, TArg1>(this Action<TArg0, TArg1> action)
    {
      return (arg0, arg1) =>
      {
        action(arg0, arg1);

        return Task.CompletedTask;
      };
    }

    /// <summary>
    /// Adapts a Func&lt;TResult&gt; so its result comes back inside a finished Task&lt;TResult&gt;.
    /// func runs when the wrapper is called, not when AsAsync is called.
    /// </summary>
    public static Func<Task<TResult>> AsAsync<TResult>(this Func<TResult> func)
    {
      // Task.FromResult receives the value only after func returns, so an exception from func
      // leaves the wrapper directly instead of becoming a faulted task. Example: for Func<int> f =
      // () => 42, f.AsAsync()() returns a completed task whose Result is 42.
      return () => Task.FromResult(func());
    }

    /// <summary>
    /// The one-argument version; for Func&lt;int,int&gt; sq, sq.AsAsync()(5) gives a completed task
    /// holding 25.
    /// </summary>
    public static Func<TArg0, Task<TResult>> AsAsync<TArg0, TResult>(this Func<TArg0, TResult> func)
    {
      return (arg0) => Task.FromResult(func(arg0));
    }

    /// <summary>
    /// The two-argument version, with the same ordering and timing as the one-argument form.
    /// </summary>
    public static Func<TArg0, TArg1, Task<TResult>> AsAsync<TArg0, TArg1, TResult>(this Func<TArg0, TArg1, TResult> func)
    {
      return (arg0, arg1) => Task.FromResult(func(arg0, arg1));
    }

    #endregion

    #region Invoke Methods for 1 to 7 arguments

    /// <summary>
    /// C# has no literal syntax for a one-element tuple, so the single-argument overloads take
    /// ValueTuple&lt;TArg1&gt; directly, built with ValueTuple.Create(x) or new
    /// ValueTuple&lt;T&gt;(x). If the delegate's own parameter type could accept the tuple itself,
    /// for example object, the delegate's built-in Invoke method is applicable and is chosen over
    /// this extension, and the tuple is passed as one whole value.
    /// </summary>
    public static void Invoke<TArg1>(this Action<TArg1> action, ValueTuple<TArg1> args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      // Because of the check above, a null action reports ArgumentNullException naming action
      // rather than a NullReferenceException from this call.
      action(args.Item1);
    }

    /// <summary>
    /// The Func form of the single-element spread; func's result is returned unchanged. Example:
    /// sq.Invoke(ValueTuple.Create(6)) returns 36.
    /// </summary>
    public static TResult Invoke<TArg1, TResult>(this Func<TArg1, TResult> func, ValueTuple<TArg1> args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1);
    }

    /// <summary>
    /// Spreads a pair over a two-parameter action: action.Invoke((1, 2)) calls action(1, 2). The
    /// delegate's own Invoke needs two arguments, so a single tuple argument always falls through
    /// to this extension.
    /// </summary>
    public static void Invoke<TArg1, TArg2>(this Action<TArg1, TArg2> action, (TArg1, TArg2) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2);
    }

    /// <summary>
    /// The Func form of the pair spread; for sub = (a, b) =&gt; a - b, sub.Invoke((10, 3)) returns
    /// 7.
    /// </summary>
    public static TResult Invoke<TArg1, TArg2, TResult>(this Func<TArg1, TArg2, TResult> func, (TArg1, TArg2) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2);
    }

    /// <summary>
    /// From three parameters up, each arity has several overloads: a whole tuple, or one tuple of
    /// at least two items at the start or the end with the remaining parameters passed plainly. The
    /// tuple's element types fix which positions it fills, so the shape of the call selects the
    /// overload.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3>(this Action<TArg1, TArg2, TArg3> action, (TArg1, TArg2, TArg3) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3);
    }

    /// <summary>
    /// A whole-tuple call of a three-argument function: with f(a, b, c) = a * 100 + b * 10 + c,
    /// f.Invoke((1, 2, 3)) returns 123.
    /// </summary>
    public static TResult Invoke<TArg1, TArg2, TArg3, TResult>(this Func<TArg1, TArg2, TArg3, TResult> func, (TArg1, TArg2, TArg3) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3);
    }

    /// <summary>
    /// One plain leading argument, then a tuple for the last two: args.Item1 goes to the second
    /// parameter and args.Item2 to the third.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3>(this Action<TArg1, TArg2, TArg3> action, TArg1 arg1, (TArg2, TArg3) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, args.Item1, args.Item2);
    }

    /// <summary>
    /// f.Invoke(1, (2, 3)) calls f(1, 2, 3) and returns 123; Item numbering restarts inside the
    /// tuple, so Item1 is not the first parameter here.
    /// </summary>
    public static TResult Invoke<TArg1, TArg2, TArg3, TResult>(this Func<TArg1, TArg2, TArg3, TResult> func, TArg1 arg1, (TArg2, TArg3) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, args.Item1, args.Item2);
    }

    /// <summary>
    /// Tuple first, plain value last: the tuple fills parameters one and two, and arg3 fills the
    /// third.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3>(this Action<TArg1, TArg2, TArg3> action, (TArg1, TArg2) args, TArg3 arg3)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, arg3);
    }

    /// <summary>
    /// f.Invoke((1, 2), 3) also returns 123; only the grouping differs from the overloads above.
    /// </summary>
    public static TResult Invoke<TArg1, TArg2, TArg3, TResult>(this Func<TArg1, TArg2, TArg3, TResult> func, (TArg1, TArg2) args, TArg3 arg3)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, arg3);
    }

    /// <summary>
    /// The four-parameter family: a whole four-tuple, tuples of three and two at the end, then
    /// tuples of three and two at the start.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4>(this Action<TArg1, TArg2, TArg3, TArg4> action, (TArg1, TArg2, TArg3, TArg4) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4);
    }

    /// <summary>
    /// For g(a, b, c, d) = a * 1000 + b * 100 + c * 10 + d, g.Invoke((1, 2, 3, 4)) returns 1234;
    /// the examples below in this family use the same g.
    /// </summary>
    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TResult> func, (TArg1, TArg2, TArg3, TArg4) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4);
    }

    /// <summary>
    /// args.Item1 to Item3 fill parameters two to four, so g.Invoke(1, (2, 3, 4)) returns 1234.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4>(this Action<TArg1, TArg2, TArg3, TArg4> action, TArg1 arg1, (TArg2, TArg3, TArg4) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, args.Item1, args.Item2, args.Item3);
    }

    /// <summary>
    /// The Func twin of the split above; the result of g comes back as is.
    /// </summary>
    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TResult> func, TArg1 arg1, (TArg2, TArg3, TArg4) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, args.Item1, args.Item2, args.Item3);
    }

    /// <summary>
    /// Two plain values, then a pair: g.Invoke(1, 2, (3, 4)) calls g(1, 2, 3, 4).
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4>(this Action<TArg1, TArg2, TArg3, TArg4> action, TArg1 arg1, TArg2 arg2, (TArg3, TArg4) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, args.Item1, args.Item2);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TResult> func, TArg1 arg1, TArg2 arg2, (TArg3, TArg4) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, args.Item1, args.Item2);
    }

    /// <summary>
    /// The tuple covers parameters one to three and arg4 the last; g.Invoke((1, 2, 3), 4) returns
    /// 1234.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4>(this Action<TArg1, TArg2, TArg3, TArg4> action, (TArg1, TArg2, TArg3) args, TArg4 arg4)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, arg4);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TResult> func, (TArg1, TArg2, TArg3) args, TArg4 arg4)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, arg4);
    }

    /// <summary>
    /// Pair first, two plain values after: args.Item2 fills the second parameter and arg3 the
    /// third.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4>(this Action<TArg1, TArg2, TArg3, TArg4> action, (TArg1, TArg2) args, TArg3 arg3, TArg4 arg4)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, arg3, arg4);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TResult> func, (TArg1, TArg2) args, TArg3 arg3, TArg4 arg4)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, arg3, arg4);
    }

    /// <summary>
    /// The five-parameter family follows the same plan: one whole-tuple overload, tuples of four,
    /// three and two at the end, then the same sizes at the start. Each Action overload has a Func
    /// twin with the same split that returns func's result.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5> action, (TArg1, TArg2, TArg3, TArg4, TArg5) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResult> func, (TArg1, TArg2, TArg3, TArg4, TArg5) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5);
    }

    /// <summary>
    /// A plain first argument, then tuple items one to four fill parameters two to five;
    /// h.Invoke(1, (2, 3, 4, 5)) calls h(1, 2, 3, 4, 5).
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5> action, TArg1 arg1, (TArg2, TArg3, TArg4, TArg5) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, args.Item1, args.Item2, args.Item3, args.Item4);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResult> func, TArg1 arg1, (TArg2, TArg3, TArg4, TArg5) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, args.Item1, args.Item2, args.Item3, args.Item4);
    }

    /// <summary>
    /// Two plain leading values; the three-item tuple covers parameters three, four and five.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5> action, TArg1 arg1, TArg2 arg2, (TArg3, TArg4, TArg5) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, args.Item1, args.Item2, args.Item3);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResult> func, TArg1 arg1, TArg2 arg2, (TArg3, TArg4, TArg5) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, args.Item1, args.Item2, args.Item3);
    }

    /// <summary>
    /// Three plain values, then a pair for the last two parameters.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5> action, TArg1 arg1, TArg2 arg2, TArg3 arg3, (TArg4, TArg5) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, arg3, args.Item1, args.Item2);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResult> func, TArg1 arg1, TArg2 arg2, TArg3 arg3, (TArg4, TArg5) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, arg3, args.Item1, args.Item2);
    }

    /// <summary>
    /// A four-item tuple fills parameters one to four, and arg5 fills the fifth.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5> action, (TArg1, TArg2, TArg3, TArg4) args, TArg5 arg5)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4, arg5);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResult> func, (TArg1, TArg2, TArg3, TArg4) args, TArg5 arg5)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4, arg5);
    }

    /// <summary>
    /// Triple first, then arg4 and arg5 in that order after args.Item3.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5> action, (TArg1, TArg2, TArg3) args, TArg4 arg4, TArg5 arg5)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, arg4, arg5);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResult> func, (TArg1, TArg2, TArg3) args, TArg4 arg4, TArg5 arg5)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, arg4, arg5);
    }

    /// <summary>
    /// Pair first; arg3, arg4 and arg5 keep their own positions, so h.Invoke((1, 2), 3, 4, 5) calls
    /// h(1, 2, 3, 4, 5).
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5> action, (TArg1, TArg2) args, TArg3 arg3, TArg4 arg4, TArg5 arg5)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, arg3, arg4, arg5);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TResult> func, (TArg1, TArg2) args, TArg3 arg3, TArg4 arg4, TArg5 arg5)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, arg3, arg4, arg5);
    }

    /// <summary>
    /// The six-parameter family: a whole six-tuple, then tuple sizes five down to two at the end,
    /// then the same sizes at the start, each with a Func twin.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, (TArg1, TArg2, TArg3, TArg4, TArg5, TArg6) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, args.Item6);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult> func, (TArg1, TArg2, TArg3, TArg4, TArg5, TArg6) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, args.Item6);
    }

    /// <summary>
    /// One plain value, then five tuple items for parameters two to six.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, TArg1 arg1, (TArg2, TArg3, TArg4, TArg5, TArg6) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, args.Item1, args.Item2, args.Item3, args.Item4, args.Item5);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult> func, TArg1 arg1, (TArg2, TArg3, TArg4, TArg5, TArg6) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, args.Item1, args.Item2, args.Item3, args.Item4, args.Item5);
    }

    /// <summary>
    /// Two plain values, then four tuple items; args.Item1 goes to the third parameter.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, TArg1 arg1, TArg2 arg2, (TArg3, TArg4, TArg5, TArg6) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, args.Item1, args.Item2, args.Item3, args.Item4);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult> func, TArg1 arg1, TArg2 arg2, (TArg3, TArg4, TArg5, TArg6) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, args.Item1, args.Item2, args.Item3, args.Item4);
    }

    /// <summary>
    /// Three plain values, then a triple for parameters four to six.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, TArg1 arg1, TArg2 arg2, TArg3 arg3, (TArg4, TArg5, TArg6) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, arg3, args.Item1, args.Item2, args.Item3);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult> func, TArg1 arg1, TArg2 arg2, TArg3 arg3, (TArg4, TArg5, TArg6) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, arg3, args.Item1, args.Item2, args.Item3);
    }

    /// <summary>
    /// Four plain values, then a pair for the last two parameters.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, (TArg5, TArg6) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, arg3, arg4, args.Item1, args.Item2);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult> func, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, (TArg5, TArg6) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, arg3, arg4, args.Item1, args.Item2);
    }

    /// <summary>
    /// A five-item tuple for parameters one to five, then arg6 last.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, (TArg1, TArg2, TArg3, TArg4, TArg5) args, TArg6 arg6)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, arg6);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult> func, (TArg1, TArg2, TArg3, TArg4, TArg5) args, TArg6 arg6)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, arg6);
    }

    /// <summary>
    /// A four-item tuple first, then arg5 and arg6.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, (TArg1, TArg2, TArg3, TArg4) args, TArg5 arg5, TArg6 arg6)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4, arg5, arg6);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult> func, (TArg1, TArg2, TArg3, TArg4) args, TArg5 arg5, TArg6 arg6)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4, arg5, arg6);
    }

    /// <summary>
    /// A triple first, then arg4, arg5 and arg6 in order.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, (TArg1, TArg2, TArg3) args, TArg4 arg4, TArg5 arg5, TArg6 arg6)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, arg4, arg5, arg6);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult> func, (TArg1, TArg2, TArg3) args, TArg4 arg4, TArg5 arg5, TArg6 arg6)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, arg4, arg5, arg6);
    }

    /// <summary>
    /// A pair first, then four plain values; for k returning its six digits as one number,
    /// k.Invoke((1, 2), 3, 4, 5, 6) returns 123456.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6> action, (TArg1, TArg2) args, TArg3 arg3, TArg4 arg4, TArg5 arg5, TArg6 arg6)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, arg3, arg4, arg5, arg6);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TResult> func, (TArg1, TArg2) args, TArg3 arg3, TArg4 arg4, TArg5 arg5, TArg6 arg6)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, arg3, arg4, arg5, arg6);
    }

    /// <summary>
    /// Seven parameters is the widest arity here. A seven-item value tuple still exposes Item1 to
    /// Item7 directly, so no nested Rest field is involved.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, (TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, args.Item6, args.Item7);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, (TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, args.Item6, args.Item7);
    }

    /// <summary>
    /// One plain value, then six tuple items fill parameters two to seven.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, TArg1 arg1, (TArg2, TArg3, TArg4, TArg5, TArg6, TArg7) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, args.Item6);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, TArg1 arg1, (TArg2, TArg3, TArg4, TArg5, TArg6, TArg7) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, args.Item6);
    }

    /// <summary>
    /// Two plain values, then a five-item tuple; args.Item5 lands in the seventh parameter.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, TArg1 arg1, TArg2 arg2, (TArg3, TArg4, TArg5, TArg6, TArg7) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, args.Item1, args.Item2, args.Item3, args.Item4, args.Item5);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, TArg1 arg1, TArg2 arg2, (TArg3, TArg4, TArg5, TArg6, TArg7) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, args.Item1, args.Item2, args.Item3, args.Item4, args.Item5);
    }

    /// <summary>
    /// Three plain values, then four tuple items for parameters four to seven.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, TArg1 arg1, TArg2 arg2, TArg3 arg3, (TArg4, TArg5, TArg6, TArg7) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, arg3, args.Item1, args.Item2, args.Item3, args.Item4);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, TArg1 arg1, TArg2 arg2, TArg3 arg3, (TArg4, TArg5, TArg6, TArg7) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, arg3, args.Item1, args.Item2, args.Item3, args.Item4);
    }

    /// <summary>
    /// Four plain values, then a triple for the last three parameters.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, (TArg5, TArg6, TArg7) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, arg3, arg4, args.Item1, args.Item2, args.Item3);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, (TArg5, TArg6, TArg7) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, arg3, arg4, args.Item1, args.Item2, args.Item3);
    }

    /// <summary>
    /// Five plain values, then a pair for parameters six and seven.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, TArg5 arg5, (TArg6, TArg7) args)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(arg1, arg2, arg3, arg4, arg5, args.Item1, args.Item2);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4, TArg5 arg5, (TArg6, TArg7) args)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(arg1, arg2, arg3, arg4, arg5, args.Item1, args.Item2);
    }

    /// <summary>
    /// A six-item tuple for parameters one to six, then arg7.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, (TArg1, TArg2, TArg3, TArg4, TArg5, TArg6) args, TArg7 arg7)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, args.Item6, arg7);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, (TArg1, TArg2, TArg3, TArg4, TArg5, TArg6) args, TArg7 arg7)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, args.Item6, arg7);
    }

    /// <summary>
    /// A five-item tuple first, then arg6 and arg7.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, (TArg1, TArg2, TArg3, TArg4, TArg5) args, TArg6 arg6, TArg7 arg7)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, arg6, arg7);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, (TArg1, TArg2, TArg3, TArg4, TArg5) args, TArg6 arg6, TArg7 arg7)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4, args.Item5, arg6, arg7);
    }

    /// <summary>
    /// A four-item tuple first, then arg5 to arg7 in order.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, (TArg1, TArg2, TArg3, TArg4) args, TArg5 arg5, TArg6 arg6, TArg7 arg7)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, args.Item4, arg5, arg6, arg7);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, (TArg1, TArg2, TArg3, TArg4) args, TArg5 arg5, TArg6 arg6, TArg7 arg7)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, args.Item4, arg5, arg6, arg7);
    }

    /// <summary>
    /// A triple first, then arg4 to arg7.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, (TArg1, TArg2, TArg3) args, TArg4 arg4, TArg5 arg5, TArg6 arg6, TArg7 arg7)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, args.Item3, arg4, arg5, arg6, arg7);
    }

    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, (TArg1, TArg2, TArg3) args, TArg4 arg4, TArg5 arg5, TArg6 arg6, TArg7 arg7)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, args.Item3, arg4, arg5, arg6, arg7);
    }

    /// <summary>
    /// A pair first, then five plain values for parameters three to seven.
    /// </summary>
    public static void Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7>(this Action<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7> action, (TArg1, TArg2) args, TArg3 arg3, TArg4 arg4, TArg5 arg5, TArg6 arg6, TArg7 arg7)
    {
      if (action == null)
      {
        throw new ArgumentNullException(nameof(action));
      }

      action(args.Item1, args.Item2, arg3, arg4, arg5, arg6, arg7);
    }

    /// <summary>
    /// The final overload: the pair covers parameters one and two and arg3 to arg7 fill three to
    /// seven. Whatever func throws passes through unchanged, as in every Invoke overload.
    /// </summary>
    public static TResult Invoke<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult>(this Func<TArg1, TArg2, TArg3, TArg4, TArg5, TArg6, TArg7, TResult> func, (TArg1, TArg2) args, TArg3 arg3, TArg4 arg4, TArg5 arg5, TArg6 arg6, TArg7 arg7)
    {
      if (func == null)
      {
        throw new ArgumentNullException(nameof(func));
      }

      return func(args.Item1, args.Item2, arg3, arg4, arg5, arg6, arg7);
    }

    #endregion
  }
}
