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
}
