/*
 * Presents a NameObjectCollectionBase as a read-only name-keyed dictionary, with subclasses
 * supplying only GetValue. The indexer, ContainsKey, TryGetValue, Values and enumeration all go
 * through GetValue, and a null result counts as a missing key. Keys and Count read the wrapped
 * collection on every call, so the view follows later changes to it instead of holding a snapshot.
 */
namespace Meldanor.Utility.CollectionAdapters {
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Linq;

	public abstract class BaseReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue>
		: IReadOnlyDictionary<string, TValue>, IAm<TCollection>
		where TCollection : NameObjectCollectionBase {

		protected abstract TValue GetValue(string key);

		protected TCollection Collection { get; }

		protected BaseReadOnlyNameObjectValueCollectionWrapper(TCollection collection) {
			this.Collection = collection ?? throw new System.ArgumentNullException(nameof(collection));
		}



		public virtual TValue this[string key] {
			get {
				// Since TryGetValue treats null as absent, a key stored with a null value also
				// throws here.
				if (this.TryGetValue(key, out var value)) { return value; }

				throw new KeyNotFoundException($"The key \"{key}\" does not exist in this collection.");
			}
		}

		public virtual IEnumerable<string> Keys {
			get { return this.Collection.Keys.Cast<string>(); }
		}

		public virtual IEnumerable<TValue> Values {
			get { return this.Keys.Select(key => this.GetValue(key)); }
		}

		public virtual int Count {
			get { return this.Collection.Count; }
		}

		public virtual bool ContainsKey(string key) {
			return (this.TryGetValue(key, out _));
		}

		public virtual IEnumerator<KeyValuePair<string, TValue>> GetEnumerator() {
			// Null names, which NameObjectCollectionBase accepts, are yielded here too, matching
			// Keys and Count.
			foreach (string? key in this.Collection.Keys) {
				TValue value = this.GetValue(key!);
				yield return new KeyValuePair<string, TValue>(key!, value);
			}
		}

		public virtual bool TryGetValue(string key, out TValue value) {
			value = this.GetValue(key);
			// A present key whose value is null is reported as not found.
			return (value is not null);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			// The non-generic enumerator yields the same key-value pairs as the generic one.
			return this.GetEnumerator();
		}



		/// <summary>
		/// Both identity views return the wrapped collection itself, not this wrapper.
		/// </summary>
		TCollection IAm<TCollection>.Identity {
			get { return this.Collection; }
		}

		object IAm.Identity {
			get { return this.Collection; }
		}



		public class ReadOnlyKeyCollection
			: IReadOnlyCollection<string>, System.Collections.IEnumerable, IReadOnlyList<string> {

			protected BaseReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue> Parent { get; }

			public ReadOnlyKeyCollection(BaseReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue> parent) {
				this.Parent = parent ?? throw new System.ArgumentNullException(nameof(parent));
			}
			/// <summary>
			/// Returns the key at that position; an out-of-range index throws from the underlying
			/// keys collection.
			/// </summary>
			public string this[int index] {
				get { return this.Parent.Collection.Keys[index]; }
			}



			public string Get(int index) {
				return this.Parent.Collection.Keys.Get(index);
			}

			public int Count {
				get { return this.Parent.Collection.Keys.Count; }
			}

			public IEnumerator<string> GetEnumerator() {
				return this.Parent.Collection.Keys.Cast<string>().GetEnumerator();
			}

			System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
				return this.Parent.Collection.Keys.GetEnumerator();
			}
		}
	}
}
