using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    /// <summary>
    /// Defines a wrapper around <see cref="HashSet{T}"/> to create a read-only view.
    /// </summary>
    /// <typeparam name="T">Type of items.</typeparam>
    /// <remarks>
    /// Why the heck does .NET not provide this?
    /// </remarks>
    public class ReadOnlyHashSetWrapper<T> /* Not sealed so that you can use the polymorphic comparer. */ : IReadOnlySet2<T>
    {
        /// <summary>
        /// Underlying hash-set.
        /// </summary>
        private readonly HashSet<T> hashSet;

        /// <summary>
        /// Instantiate this wrapper.
        /// </summary>
        /// <param name="hashSet">Underlying hash-set (non-null).</param>
        public ReadOnlyHashSetWrapper(HashSet<T> hashSet)
        {
            this.hashSet = hashSet ?? throw new ArgumentNullException(nameof(hashSet));
        }

        public IEqualityComparer<T> Comparer => this.hashSet.Comparer;

        public int Count => this.hashSet.Count;


        public bool Contains(T item)
            => this.hashSet.Contains(item);

        public IEnumerator<T> GetEnumerator()
            => (IEnumerator<T>)this.hashSet.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
            => this.GetEnumerator();

        public bool IsProperSubsetOf(IEnumerable<T> other)
            => this.hashSet.IsProperSubsetOf(other);

        public bool IsProperSupersetOf(IEnumerable<T> other)
            => this.hashSet.IsProperSupersetOf(other);

        public bool IsSubsetOf(IEnumerable<T> other)
            => this.hashSet.IsSubsetOf(other);

        public bool IsSupersetOf(IEnumerable<T> other)
            => this.hashSet.IsSupersetOf(other);

        public bool Overlaps(IEnumerable<T> other)
            => this.hashSet.Overlaps(other);

        public bool TryGetValue(T equalValue, [MaybeNullWhen(false)] out T actualValue)
            => this.hashSet.TryGetValue(equalValue, out actualValue);

        public bool SetEquals(IEnumerable<T> other)
            => this.hashSet.SetEquals(other);
    }

    /// <summary>Shared empty read-only sets.</summary>
    public static class ImmutableHashSet2
    {
        public static IReadOnlySet2<T> Empty<T>()
            => EmptySet<T>.Instance;

        private static class EmptySet<T>
        {
            public static readonly IReadOnlySet2<T> Instance = new ReadOnlyHashSetWrapper<T>(new HashSet<T>());
        }
    }
}
