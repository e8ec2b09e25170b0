/*
 * Wraps a sequence of tasks as an asynchronous sequence by handing a fresh source enumerator to a
 * separate enumerator type.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Meldanor.Utility
{
    internal class EnumerableTaskSerializer<T> : IAsyncEnumerable<T>
    {
        private readonly IEnumerable<Task<T>> source;

        public EnumerableTaskSerializer(IEnumerable<Task<T>> source)
        {
            this.source = source;
        }

        public IAsyncEnumerator<T> GetAsyncEnumerator(CancellationToken cancellationToken = default)
        {
            // Each call enumerates the source again, so a lazily built source may produce new
            // tasks every time.
            return new EnumerableTaskSerializerEnumerator<T>(source.GetEnumerator());
        }
    }
}
