using System;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    /// <summary>An array rented from a pool, returned on <see cref="IDisposable.Dispose"/>.</summary>
    public interface IRentedArray<T> : IDisposable, IReadOnlyList<T>
    {
        T[] Array { get; }

        int MinimumLength { get; }

        ArraySegment<T> AsSegment { get; }

        bool IsDisposed { get; }
    }
}
