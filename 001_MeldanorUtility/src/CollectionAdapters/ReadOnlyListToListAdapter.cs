/*
 * Lets a read-only list be passed where IList<T> or the non-generic IList is required. Reads,
 * counts, lookups and enumeration forward to the wrapped list, and every member that would change
 * it throws NotSupportedException. The wrapped list is set once in the constructor, so the adapter
 * shows any later changes made to it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility.CollectionAdapters;

public sealed class ReadOnlyListToListAdapter<T>
	: IList<T>, IList, IAm<IReadOnlyList<T>> {
	/// <summary>
	/// Lock object handed out only through ICollection.SyncRoot; the adapter never locks it itself.
	/// </summary>
	private readonly object syncRoot = new();
	
	public ReadOnlyListToListAdapter(IReadOnlyList<T> roList) {
		ROList = roList ?? throw new ArgumentNullException(nameof(roList));
	}
	
	private IReadOnlyList<T> ROList { get; }
	
	public T this[int index] {
		get => ROList[index];
		set => throw new NotSupportedException();
	}
	
	public int Count => ROList.Count;

	public bool IsReadOnly => true;

	bool ICollection.IsSynchronized => false;

	object ICollection.SyncRoot => syncRoot;

	bool IList.IsFixedSize => true;

	object IList.this[int index] {
		get => ROList[index];
		set => throw new NotSupportedException();
	}

	int IList.Add(object value) {
		throw new NotSupportedException();
	}

	void IList.Clear() {
		throw new NotSupportedException();
	}
	
	void IList.Insert(int index, object value) {
		throw new NotSupportedException();
	}

	void IList.Remove(object value) {
		throw new NotSupportedException();
	}

	void IList.RemoveAt(int index) {
		throw new NotSupportedException();
	}

	/// <summary>
	/// A null value fails the pattern match for T, so it gets its own scan for null elements, which
	/// finds none when T is a value type. Example: for a string list, 5 gives false.
	/// </summary>
	bool IList.Contains(object value) {
		if(value is T item)
			return Contains(item);
		else if(value == null)
			return this.Any(v => (object)v is null);
		else
			return false;
	}

	int IList.IndexOf(object value) {
		if(value is T item)
			return IndexOf(item);
		else if(value == null)
			return this.FirstIndexOf(v => (object)v is null);
		else
			return -1;
	}

	public bool Contains(T item) =>
		ROList.Contains(item);

	public void CopyTo(T[] array, int arrayIndex) =>
		ROList.CopyTo(array, arrayIndex, Count);

	public int IndexOf(T item) =>
		ROList.FirstIndexOf(item);

	public IEnumerator<T> GetEnumerator() => ROList.GetEnumerator();
	IEnumerator IEnumerable.GetEnumerator() => ROList.GetEnumerator();

	void IList<T>.Insert(int index, T item) {
		throw new NotSupportedException();
	}

	void IList<T>.RemoveAt(int index) {
		throw new NotSupportedException();
	}

	void ICollection<T>.Add(T item) {
		throw new NotSupportedException();
	}

	void ICollection<T>.Clear() {
		throw new NotSupportedException();
	}

	bool ICollection<T>.Remove(T item) {
		throw new NotSupportedException();
	}

	void ICollection.CopyTo(Array array, int index) {
		if(array is null)
			throw new ArgumentNullException(nameof(array));
		// A nested adapter is not delegated to. A T[] target uses the typed copy, and any other
		// array goes through a List<T> copy, whose non-generic CopyTo accepts targets such as
		// object[].
		if(!(ROList is ReadOnlyListToListAdapter<T>) &&
			ROList is ICollection baseAsICollection)
				baseAsICollection.CopyTo(array, index);
		else if(array is T[] typedArray)
			CopyTo(typedArray, index);
		else
			ROList.ToList().AsInterface<List<T>, ICollection>().CopyTo(array, index);
	}
	
	/// <summary>
	/// Gives back the wrapped list itself through IAm, both typed and as object.
	/// </summary>
	IReadOnlyList<T> IAm<IReadOnlyList<T>>.Identity => ROList;
	object IAm.Identity => ROList;
}
