/*
 * Exposes a NameObjectCollectionBase-derived collection as a writable name-keyed dictionary by
 * forwarding every read and write to callbacks given at construction. Each callback receives the
 * wrapped collection first, then the key and value where relevant, so one wrapper class serves any
 * collection type whose item access the caller knows.
 */
namespace Meldanor.Utility.CollectionAdapters {
	using System.Collections.Specialized;

	public class DelegatedNameObjectValueCollectionWrapper<TCollection, TValue>
		: BaseNameObjectValueCollectionWrapper<TCollection, TValue>
		where TCollection : NameObjectCollectionBase {

		private readonly System.Func<TCollection, string, TValue> getItem;
		private readonly System.Action<TCollection, string, TValue> addItem;
		private readonly System.Action<TCollection, string, TValue> setItem;
		private readonly System.Func<TCollection, string, bool> delItem;
		private readonly System.Action<TCollection> clear;

		public DelegatedNameObjectValueCollectionWrapper(TCollection collection, System.Func<TCollection, string, TValue> getItem, System.Action<TCollection, string, TValue> addItem, System.Action<TCollection, string, TValue> setItem, System.Func<TCollection, string, bool> delItem, System.Action<TCollection> clear)
			: base(collection) {

			// All five callbacks are required, so a missing one fails here at construction rather
			// than on first use.
			this.getItem = getItem ?? throw new System.ArgumentNullException(nameof(getItem));
			this.addItem = addItem ?? throw new System.ArgumentNullException(nameof(addItem));
			this.setItem = setItem ?? throw new System.ArgumentNullException(nameof(setItem));
			this.delItem = delItem ?? throw new System.ArgumentNullException(nameof(delItem));
			this.clear = clear ?? throw new System.ArgumentNullException(nameof(clear));
		}



		/// <summary>
		/// Whether a duplicate key throws, replaces the value or adds a second entry depends
		/// entirely on the addItem callback.
		/// </summary>
		public override void Add(string key, TValue value) {
			this.addItem(this.Collection, key, value);
		}

		public override void Clear() {
			this.clear(this.Collection);
		}

		/// <summary>
		/// The delItem result is returned unchanged, so reporting whether anything was removed is
		/// the callback's job.
		/// </summary>
		public override bool Remove(string key) {
			return (this.delItem(this.Collection, key));
		}



		protected override TValue GetValue(string key) {
			return this.getItem(this.Collection, key);
		}

		protected override void SetItem(string key, TValue value) {
			this.setItem(this.Collection, key, value);
		}
	}
}
