/*
 * Error-level obsolete stub pointing to SetDictionary; its private constructor forbids instances.
 */
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility;

	[Obsolete( $"Use {nameof(SetDictionary<object, object>)}<TKey,TValue> instead.", true )]
	public abstract class DictionaryOfHashSets
	{
		private DictionaryOfHashSets() { }
	}
