using System;
using System.Collections;
using System.Collections.Generic;

namespace Meldanor.Utility.CollectionAdapters;

/// <summary>
/// Presents a sequence whose length is already known as an <see cref="IReadOnlyCollection{T}"/>. Count returns the
/// count given to the constructor; enumeration goes to the wrapped sequence.
/// </summary>
public sealed class EnumerableCollectionAdapter<T> : IReadOnlyCollection<T> {
	private readonly IEnumerable<T> source;

	public EnumerableCollectionAdapter(IEnumerable<T> source, int count) {
		this.source = source ?? throw new ArgumentNullException(nameof(source));
		Count = count;
	}

	public int Count { get; }

	public IEnumerator<T> GetEnumerator() => source.GetEnumerator();

	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
