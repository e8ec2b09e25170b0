/*
 * Error-level obsolete stub pointing to SetDictionary; it cannot be instantiated.
 */
namespace Meldanor.Utility;

	[Obsolete( $"Use {nameof(SetDictionary<object, object>)}<TKey,TValue> instead.", true )]
	public abstract class HashSetDictionary
	{
		private HashSetDictionary() { }
	}
