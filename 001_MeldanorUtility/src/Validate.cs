/*
 * Argument checks for methods that act on a range of a collection. Each public entry point rejects
 * a null collection with ArgumentNullException named by the caller's listName. It then passes the
 * collection's Count to one private check, which requires index to lie inside the collection and
 * count to fit between index and the collection's end.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Meldanor.Utility
{
    public static class Validate
    {
        public static void CollectionArguments(ICollection list, string listName,
                                               int index, string indexName,
                                               int count, string countName,
                                               bool allowEmpty = false)
        {
            if (list == null)
                throw new ArgumentNullException(listName);
            CollectionArguments(listName, list.Count, index, indexName, count, countName, allowEmpty);
        }

        public static void CollectionTArguments<T>(ICollection<T> list, string listName,
                                                   int index, string indexName,
                                                   int count, string countName,
                                                   bool allowEmpty = false)
        {
            if (list == null)
                throw new ArgumentNullException(listName);
            CollectionArguments(listName, list.Count, index, indexName, count, countName, allowEmpty);
        }

        public static void ROCollectionTArguments<T>(IReadOnlyCollection<T> list, string listName,
                                                     int index, string indexName,
                                                     int count, string countName,
                                                     bool allowEmpty = false)
        {
            if (list == null)
                throw new ArgumentNullException(listName);
            CollectionArguments(listName, list.Count, index, indexName, count, countName, allowEmpty);
        }

        /// <summary>
        /// Accepted range is 0 &lt;= index &lt; listCount and 0 &lt;= count &lt;= listCount -
        /// index; for a list of 5, index 3 with count 2 passes, while count 3 fails because 3 + 3 =
        /// 6 exceeds 5.
        /// </summary>
        private static void CollectionArguments(string listName, int listCount,
                                                int index, string indexName,
                                                int count, string countName,
                                                bool allowEmpty)
        {
            // An empty collection passes only with allowEmpty set, count 0, and index 0 or -1; in
            // every other case an empty list fails the index test below, even when only count is
            // nonzero.
            if ((listCount == 0) && (count == 0) && allowEmpty && (index == -1 || index == 0))
            { return; }
            // An index equal to listCount is rejected even when count is 0, so a list of 3 refuses
            // index 3.
            if ((0 > index) || (index >= listCount))
            {
                if (listCount == 0)
                    throw new ArgumentOutOfRangeException(indexName, index, 
                        StringFormatExtensions.Fmt("Parameter \"{0}\" value must be an index in the \"{1}\" list, but the list is empty.", (object)indexName, (object)listName));
                throw new ArgumentOutOfRangeException(indexName, index, 
                    StringFormatExtensions.Fmt("Parameter \"{0}\" value ({1}) must be an index in the \"{2}\" list (0 to {3} inclusive).", new object[] { indexName, index, listName, listCount - 1 }));
            }
            // Index is already known to be in range here, so listCount - index is between 1 and
            // listCount and cannot go negative.
            if ((0 > count) || (count > (listCount - index)))
                throw new ArgumentOutOfRangeException(countName, count, 
                    StringFormatExtensions.Fmt("Parameter \"{0}\" value ({1}), when combined with parameter \"{2}\" value ({3}, combined: {4}), must not exceed the number of elements in the \"{5}\" list ({6}).", new object[] { countName, count, indexName, index, index + count, listName, listCount }));
        }
    }
}
