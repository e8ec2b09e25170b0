using System;
using System.Threading;
using System.Threading.Tasks;

namespace Meldanor.Utility;

/// <summary>
/// Provides extensions methods for the <see cref="Task"/> class.
/// </summary>
public static class TaskExtensions
{
    /// <summary>
    /// Gets the result value of the given task if the task has completed successfully.
    /// </summary>
    /// <typeparam name="TResult">Type of the task result.</typeparam>
    /// <param name="task">Task</param>
    /// <returns>Value of the result.</returns>
    /// <exception cref="InvalidOperationException">
    /// Task's <see cref="Task.Status"/> is not <see cref="TaskStatus.RanToCompletion"/>.
    /// </exception>
    public static TResult RequireResult<TResult>(this Task<TResult> task)
    {
        if (task is null)
            throw new ArgumentNullException(nameof(task));

        var status = task.Status;

        if (status == TaskStatus.RanToCompletion)
            return task.Result;

        throw new InvalidOperationException(StringFormatExtensions.Fmt("Cannot get the .Result of a Task that has not completed successfully (status is {0}).", status));
    }

    /// <summary>
    /// Returns a true/false value which indicates whether the task is completed successfully.
    /// </summary>
    /// <param name="task">Task</param>
    /// <returns>A boolean value.</returns>
    public static bool IsCompletedSuccessfully2(this Task task)
    {
        if (task is null)
            throw new ArgumentNullException(nameof(task));

        return task.Status == TaskStatus.RanToCompletion;
    }

    /// <summary>
    /// Returns a task that yields the result of <paramref name="task"/>, or is canceled when
    /// <paramref name="cancellationToken"/> is canceled before <paramref name="task"/> completes.
    /// </summary>
    /// <typeparam name="TResult">The type of result produced by the task.</typeparam>
    /// <param name="task">A task to wrap.</param>
    /// <param name="cancellationToken">
    /// Cancellation token for the current waiting operation.
    /// </param>
    public static Task<TResult> WithWaitCancellation<TResult>(this Task<TResult> task, CancellationToken cancellationToken)
    {
        if (task is null)
            throw new ArgumentNullException(nameof(task));

        if (!cancellationToken.CanBeCanceled || task.IsCompleted)
            return task;

        return task.ContinueWith(
            static completedTask => completedTask.GetAwaiter().GetResult(),
            cancellationToken,
            TaskContinuationOptions.ExecuteSynchronously,
            TaskScheduler.Default);
    }
}
