using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    /// <summary>A read-only set that also exposes its comparer and the stored value equal to a given one.</summary>
    public interface IReadOnlySet2<T> : IReadOnlySet<T>
    {
        IEqualityComparer<T> Comparer { get; }

        bool TryGetValue(T equalValue, [MaybeNullWhen(false)] out T actualValue);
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
