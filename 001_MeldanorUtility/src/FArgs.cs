using System;

namespace Meldanor.Utility;

/// <summary>
/// 泛型参数记录器（用于记录参数）
/// </summary>
/// <typeparam name="TArg1">参数1类型</typeparam>
/// <typeparam name="TResult">返回值类型</typeparam>
public readonly struct FArgs<TArg1, TResult>
{
    private readonly TArg1 arg1;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="arg1">参数</param>
    public FArgs(TArg1 arg1)
    {
        this.arg1 = arg1;
    }

    /// <summary>
    /// 恢复参数，并执行
    /// </summary>
    /// <param name="args">已记录的参数</param>
    /// <param name="func">方法</param>
    /// <returns>结果</returns>
    /// <exception cref="ArgumentNullException">空参数异常</exception>
    public static TResult operator +(FArgs<TArg1, TResult> args, Func<TArg1, TResult> func)
    {
        if (func == null) throw new ArgumentNullException(nameof(func));
        return func(args.arg1);
    }

    /// <summary>
    /// 恢复参数，并执行
    /// </summary>
    /// <param name="func">方法</param>
    /// <param name="args">已记录的参数</param>
    /// <returns>结果</returns>
    /// <exception cref="ArgumentNullException">空参数异常</exception>
    public static TResult operator +(Func<TArg1, TResult> func, FArgs<TArg1, TResult> args)
    {
        if (func == null) throw new ArgumentNullException(nameof(func));
        return func(args.arg1);
    }
}

/// <summary>
/// 参数记录器（用于记录参数）
/// </summary>
/// <typeparam name="TArg1">参数1类型</typeparam>
/// <typeparam name="TArg2">参数2类型</typeparam>
/// <typeparam name="TResult">返回值类型</typeparam>
public readonly struct FArgs<TArg1, TArg2, TResult>
{
    private readonly TArg1 arg1;
    private readonly TArg2 arg2;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="arg1">参数1</param>
    /// <param name="arg2">参数2</param>
    public FArgs(TArg1 arg1, TArg2 arg2)
    {
        this.arg1 = arg1;
        this.arg2 = arg2;
    }

    /// <summary>
    /// 恢复参数，并执行
    /// </summary>
    /// <param name="args">已记录的参数</param>
    /// <param name="func">方法</param>
    /// <returns>结果</returns>
    /// <exception cref="ArgumentNullException">空参数异常</exception>
    public static TResult operator +(FArgs<TArg1, TArg2, TResult> args, Func<TArg1, TArg2, TResult> func)
    {
        if (func == null) throw new ArgumentNullException(nameof(func));
        return func(args.arg1, args.arg2);
    }

    /// <summary>
    /// 恢复参数，并执行
    /// </summary>
    /// <param name="func">方法</param>
    /// <param name="args">已记录的参数</param>
    /// <returns>结果</returns>
    /// <exception cref="ArgumentNullException">空参数异常</exception>
    public static TResult operator +(Func<TArg1, TArg2, TResult> func, FArgs<TArg1, TArg2, TResult> args)
    {
        if (func == null) throw new ArgumentNullException(nameof(func));
        return func(args.arg1, args.arg2);
    }
}

/// <summary>
/// 伪参数记录器（用于记录参数）
/// </summary>
/// <typeparam name="TArg1">参数1类型</typeparam>
/// <typeparam name="TArg2">参数2类型</typeparam>
/// <typeparam name="TArg3">参数3类型</typeparam>
/// <typeparam name="TResult">返回值类型</typeparam>
public readonly struct FArgs<TArg1, TArg2, TArg3, TResult>
{
    private readonly TArg1 arg1;
    private readonly TArg2 arg2;
    private readonly TArg3 arg3;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="arg1">参数1</param>
    /// <param name="arg2">参数2</param>
    /// <param name="arg3">参数3</param>
    public FArgs(TArg1 arg1, TArg2 arg2, TArg3 arg3)
    {
        this.arg1 = arg1;
        this.arg2 = arg2;
        this.arg3 = arg3;
    }

    /// <summary>
    /// 恢复参数，并执行
    /// </summary>
    /// <param name="args">已记录的参数</param>
    /// <param name="func">方法</param>
    /// <returns>结果</returns>
    /// <exception cref="ArgumentNullException">空参数异常</exception>
    public static TResult operator +(FArgs<TArg1, TArg2, TArg3, TResult> args, Func<TArg1, TArg2, TArg3, TResult> func)
    {
        if (func == null) throw new ArgumentNullException(nameof(func));
        return func(args.arg1, args.arg2, args.arg3);
    }

    /// <summary>
    /// 恢复参数，并执行
    /// </summary>
    /// <param name="func">方法</param>
    /// <param name="args">已记录的参数</param>
    /// <returns>结果</returns>
    /// <exception cref="ArgumentNullException">空参数异常</exception>
    public static TResult operator +(Func<TArg1, TArg2, TArg3, TResult> func, FArgs<TArg1, TArg2, TArg3, TResult> args)
    {
        if (func == null) throw new ArgumentNullException(nameof(func));
        return func(args.arg1, args.arg2, args.arg3);
    }
}

/// <summary>
/// 伪参数记录器（用于记录参数）
/// </summary>
/// <typeparam name="TArg1">参数1类型</typeparam>
/// <typeparam name="TArg2">参数2类型</typeparam>
/// <typeparam name="TArg3">参数3类型</typeparam>
/// <typeparam name="TArg4">参数4类型</typeparam>
/// <typeparam name="TResult">返回值类型</typeparam>
public readonly struct FArgs<TArg1, TArg2, TArg3, TArg4, TResult>
{
    private readonly TArg1 arg1;
    private readonly TArg2 arg2;
    private readonly TArg3 arg3;
    private readonly TArg4 arg4;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="arg1">参数1</param>
    /// <param name="arg2">参数2</param>
    /// <param name="arg3">参数3</param>
    /// <param name="arg4">参数4</param>
    public FArgs(TArg1 arg1, TArg2 arg2, TArg3 arg3, TArg4 arg4)
    {
        this.arg1 = arg1;
        this.arg2 = arg2;
        this.arg3 = arg3;
        this.arg4 = arg4;
    }

    /// <summary>
    /// 恢复参数，并执行
    /// </summary>
    /// <param name="args">已记录的参数</param>
    /// <param name="func">方法</param>
    /// <returns>结果</returns>
    /// <exception cref="ArgumentNullException">空参数异常</exception>
    public static TResult operator +(FArgs<TArg1, TArg2, TArg3, TArg4, TResult> args, Func<TArg1, TArg2, TArg3, TArg4, TResult> func)
    {
        if (func == null) throw new ArgumentNullException(nameof(func));
        return func(args.arg1, args.arg2, args.arg3, args.arg4);
    }

    /// <summary>
    /// 恢复参数，并执行
    /// </summary>
    /// <param name="func">方法</param>
    /// <param name="args">已记录的参数</param>
    /// <returns>结果</returns>
    /// <exception cref="ArgumentNullException">空参数异常</exception>
    public static TResult operator +(Func<TArg1, TArg2, TArg3, TArg4, TResult> func, FArgs<TArg1, TArg2, TArg3, TArg4, TResult> args)
    {
        if (func == null) throw new ArgumentNullException(nameof(func));
        return func(args.arg1, args.arg2, args.arg3, args.arg4);
    }
}
