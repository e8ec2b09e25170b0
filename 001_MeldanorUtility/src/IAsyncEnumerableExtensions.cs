using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Meldanor.Utility;

[SuppressMessage("ReSharper", "PartialTypeWithSinglePart", Justification = "Future use")]
public static partial class IAsyncEnumerableExtensions
{
    /// <summary>
    /// Performs an action for each element in the source sequence.
    /// </summary>
    /// <typeparam name="T">The type of the elements in source sequence.</typeparam>
    /// <param name="source">The source sequence.</param>
    /// <param name="handler">An action to be performed for each element in the source sequence.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null" />.-or-<paramref name="handler"/> is <see langword="null" />.</exception>
    public static async Task ForEach<T>(
        this IAsyncEnumerable2<T> source,
        Action<T> handler,
        CancellationToken cancellationToken = default)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));
        if (handler == null)
            throw new ArgumentNullException(nameof(handler));

        using var enumerator = source.GetAsyncEnumerator();
        while (await enumerator.MoveNextAsync(cancellationToken).ConfigureAwait(false))
        {
            handler(enumerator.Current);
        }
    }

    /// <summary>
    /// Performs an action for each element in the source sequence, the element's index is passed to the handler.
    /// </summary>
    /// <typeparam name="T">The type of the elements in source sequence.</typeparam>
    /// <param name="source">The source sequence.</param>
    /// <param name="handler">An action to be performed for each element in the source sequence, accepts the element and its zero-based index.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null" />.-or-<paramref name="handler"/> is <see langword="null" />.</exception>
    public static async Task ForEach<T>(
        this IAsyncEnumerable2<T> source,
        Action<T, int> handler,
        CancellationToken cancellationToken = default)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));
        if (handler == null)
            throw new ArgumentNullException(nameof(handler));

        using var enumerator = source.GetAsyncEnumerator();
        var index = 0;
        while (await enumerator.MoveNextAsync(cancellationToken).ConfigureAwait(false))
        {
            handler(enumerator.Current, index++);
        }
    }

    /// <summary>
    /// Performs an asynchronous action for each element in the source sequence.
    /// </summary>
    /// <typeparam name="T">The type of the elements in source sequence.</typeparam>
    /// <param name="source">The source sequence.</param>
    /// <param name="asyncHandler">An asynchronous action to be performed for each element in the source sequence.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null" />.-or-<paramref name="asyncHandler"/> is <see langword="null" />.</exception>
    public static async Task ForEach<T>(
        this IAsyncEnumerable2<T> source,
        Func<T, Task> asyncHandler,
        CancellationToken cancellationToken = default)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));
        if (asyncHandler == null)
            throw new ArgumentNullException(nameof(asyncHandler));

        using var enumerator = source.GetAsyncEnumerator();
        while (await enumerator.MoveNextAsync(cancellationToken).ConfigureAwait(false))
        {
            await asyncHandler(enumerator.Current).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Performs an asynchronous action for each element in the source sequence, the element's index is passed to the handler.
    /// </summary>
    /// <typeparam name="T">The type of the elements in source sequence.</typeparam>
    /// <param name="source">The source sequence.</param>
    /// <param name="asyncHandler">An asynchronous action to be performed for each element in the source sequence, accepts the element and its zero-based index.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="ArgumentNullException"><paramref name="source"/> is <see langword="null" />.-or-<paramref name="asyncHandler"/> is <see langword="null" />.</exception>
    public static async Task ForEach<T>(
        this IAsyncEnumerable2<T> source,
        Func<T, int, Task> asyncHandler,
        CancellationToken cancellationToken = default)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));
        if (asyncHandler == null)
            throw new ArgumentNullException(nameof(asyncHandler));

        using var enumerator = source.GetAsyncEnumerator();
        var index = 0;
        while (await enumerator.MoveNextAsync(cancellationToken).ConfigureAwait(false))
        {
            await asyncHandler(enumerator.Current, index++).ConfigureAwait(false);
        }
    }

    /// <summary>
    /// Returns an <see cref="IAsyncEnumerable2{T}"/> that enumerates a sequence of <see cref="Task{T}"/>
    /// where <see cref="Task{T}.Result"/> will be the element.
    /// </summary>
    /// <param name="source">The sequence of tasks.</param>
    public static IAsyncEnumerable2<T> ToAsyncEnumerable<T>(this IEnumerable<Task<T>> source)
    {
        return new EnumerableTaskSerializer<T>(source);
    }

    /// <summary>
    /// Creates a <see cref="List{T}"/> from an <see cref="IAsyncEnumerable2{T}"/>.
    /// </summary>
    /// <typeparam name="T">The type of the elements of <paramref name="source" />.</typeparam>
    /// <param name="source">The sequence to create a list from.</param>
    /// <param name="capacity">An inital capacity of the list to create. Default is 4.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns>A <see cref="List{T}"/> that contains elements from the input sequence.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="source" /> is null.</exception>
    public static async Task<List<T>> ToListAsync<T>(
        this IAsyncEnumerable2<T> source,
        int? capacity = null,
        CancellationToken cancellationToken = default)
    {
        if (source == null)
            throw new ArgumentNullException(nameof(source));

        capacity ??= 4;
        var list = new List<T>(capacity.Value);
        using (var enumerator = source.GetAsyncEnumerator())
        {
            while (await enumerator.MoveNextAsync(cancellationToken).ConfigureAwait(false))
            {
                list.Add(enumerator.Current);
            }
        }

        return list;
    }
}

internal sealed class EnumerableTaskSerializer<T> : IAsyncEnumerable2<T>
{
    private readonly IEnumerable<Task<T>> source;

    public EnumerableTaskSerializer(IEnumerable<Task<T>> source)
    {
        this.source = source;
    }

    public IAsyncEnumerator2<T> GetAsyncEnumerator() => new EnumerableTaskSerializerEnumerator<T>(source.GetEnumerator());
}

internal sealed class EnumerableTaskSerializerEnumerator<T> : IAsyncEnumerator2<T>, IDisposable
{
    private readonly IEnumerator<Task<T>> enumerator;

#pragma warning disable CS8601 // Possible null reference assignment.
    [MaybeNull]
    private T current;
#pragma warning restore CS8601 // Possible null reference assignment.

    public EnumerableTaskSerializerEnumerator(IEnumerator<Task<T>> enumerator) =>
        this.enumerator = enumerator ?? throw new ArgumentNullException(nameof(enumerator));

    public T Current
    {
        [return: MaybeNull]
        get => current;
    }

    public void Dispose() => enumerator.Dispose();

    public async ValueTask<bool> MoveNextAsync(CancellationToken cancellationToken = default)
    {
        var hasNext = enumerator.MoveNext();
        if (hasNext)
        {
            var task = enumerator.Current;
            cancellationToken.ThrowIfCancellationRequested();
            current = await task.ConfigureAwait(false);
        }

        return hasNext;
    }

    public void Reset() => enumerator.Reset();
}
