/*
 * Adds items to any ICollection<TItem> one at a time through Add. AddThese takes them as params
 * and hands the array to AddRange, which rejects a null collection or a null sequence.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility.Linq.Objects
{
	public static class CollectionExtensions
	{
		public static void AddThese<TCollection, TItem>(this TCollection collection, params TItem[] items) 
			where TCollection :  ICollection<TItem> =>
			collection.AddRange(items);
		
		public static void AddRange<TCollection, TItem>(this TCollection collection, IEnumerable<TItem> items)
			where TCollection :  ICollection<TItem>
		{
			if (collection == null) throw new ArgumentNullException(nameof(collection));
			if (items == null) throw new ArgumentNullException(nameof(items));
			
			foreach(var item in items)
				collection.Add(item);
		}
	}
}
