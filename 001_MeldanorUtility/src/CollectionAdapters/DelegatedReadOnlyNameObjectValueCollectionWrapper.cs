/*
 * Builds a read-only name-keyed dictionary view whose values come from a single callback given the
 * wrapped collection and a key. A null from that callback makes the key count as missing.
 */
namespace Meldanor.Utility.CollectionAdapters {
	using System.Collections.Specialized;

	public class DelegatedReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue>
		: BaseReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue>
		where TCollection : NameObjectCollectionBase {

		private readonly System.Func<TCollection, string, TValue> getItem;

		public DelegatedReadOnlyNameObjectValueCollectionWrapper(TCollection collection, System.Func<TCollection, string, TValue> getItem)
			: base(collection) {

			this.getItem = getItem ?? throw new System.ArgumentNullException(nameof(getItem));
		}



		protected override TValue GetValue(string key) {
			return (this.getItem(this.Collection, key));
		}
	}
}
