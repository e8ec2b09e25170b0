/*
 * Picks a MultiValueDictionary<TKey, TItem> constructor from an optional capacity and key
 * comparer. A capacity is passed on only when it has a value above zero, so null, 0 or a negative
 * number means default capacity. A null comparer selects the overload without one.
 */
namespace Meldanor.Utility;

    /// <summary>
    /// Creates instances of <see cref="MultiValueDictionary{TKey, TItem}" />.
    /// </summary>
    public static class MultiValueDictionary
    {
        /// <summary>
        /// Creates a <see cref="MultiValueDictionary{TKey, TItem}" /> with the provided parameters.
        /// </summary>
        public static MultiValueDictionary<TKey, TItem> Create<TKey, TItem>(IEqualityComparer<TKey> keyComparer, Int32? capacity)
        {
            // For example, capacity 16 with a null comparer calls the capacity-only constructor.
            if(capacity is { } value && value > 0)
            {
                if(keyComparer == null)
                {
                    return new MultiValueDictionary<TKey, TItem>(value);
                }
                
                return new MultiValueDictionary<TKey, TItem>(value, keyComparer);
            }

            if (keyComparer == null)
            {
                return new MultiValueDictionary<TKey, TItem>();
            }
            
            return new MultiValueDictionary<TKey, TItem>(keyComparer);
        }
    }
