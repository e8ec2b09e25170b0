using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility.CollectionAdapters;

/// <summary>
/// A base implementation of a mutable <see cref="IDictionary{TKey, TValue}"/> wrapper over a collection derived
/// from <see cref="NameObjectCollectionBase"/>.
/// </summary>
/// <typeparam name="TCollection">A type that derives from <see cref="NameObjectCollectionBase"/>.</typeparam>
/// <typeparam name="TValue">The type of value held in <typeparamref name="TCollection"/>.</typeparam>
public abstract class BaseNameObjectValueCollectionWrapper<TCollection, TValue>
    : BaseReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue>, IDictionary<string, TValue>
        where TCollection : NameObjectCollectionBase
{
#pragma warning disable CS8618
    protected BaseNameObjectValueCollectionWrapper(TCollection collection)
        : base(collection)
    {
        Keys = new KeyCollection(this);
        Values = new ValueCollection(this);
    }
#pragma warning restore CS8618

    #region IDictionary<string, TValue> implementation

    /// <summary>
    /// Gets or sets the value associated with the specified key.
    /// </summary>
    /// <param name="key">The key to associate or retrieve a value for.</param>
    /// <returns>The value currently assigned to the key if this is a getter; otherwise, sets a value to a key.</returns>
    public new TValue this[string key]
    {
        get => base[key];
        set => SetItem(key, value);
    }

    /// <summary>
    /// Assigns a value to a key.
    /// </summary>
    /// <param name="key">The key to associate or retrieve a value for.</param>
    /// <param name="value">The value to assign to the key.</param>
    protected abstract void SetItem(string key, TValue value);

    /// <summary>
    /// Gets a value indicating whether this instance is a read-only collection.
    /// </summary>
    /// <value><see langword="true"/> if this instance is read only, otherwise, <see langword="false"/>.</value>
    public virtual bool IsReadOnly => false;

    /// <summary>
    /// Gets a collection view of all of the keys in this instance.
    /// </summary>
    public ICollection<string> Keys { get; }

    /// <summary>
    /// Gets a collection view of all of the values in this instance.
    /// </summary>
    public ICollection<TValue> Values { get; }

    /// <summary>
    /// Adds a new value to a given key.
    /// </summary>
    /// <param name="key">The key to associate or retrieve a value for.</param>
    /// <param name="value">The value to assign to the key.</param>
    public abstract void Add(string key, TValue value);

    /// <summary>
    /// Adds a new value to a given key.
    /// </summary>
    /// <param name="item">The key+value to assign or update the value of.</param>
    public virtual void Add(KeyValuePair<string, TValue> item)
    {
        Add(item.Key, item.Value);
    }

    /// <summary>
    /// Removes all keys and values from this instance.
    /// </summary>
    public abstract void Clear();

    /// <summary>
    /// Determines if the given key+value is present in this instance.
    /// </summary>
    /// <param name="item">The key+value to check for existence in this instance.</param>
    /// <returns><see langword="true"/> if a matching value for <paramref name="item"/> was found; otherwise,
    /// <see langword="false"/>.</returns>
    public virtual bool Contains(KeyValuePair<string, TValue> item)
    {
        if (TryGetValue(item.Key, out var myValue))
        {
            // Compare the full key+value pair...
            return EqualityComparer<TValue>.Default.Equals(item.Value, myValue);
        }

        // no matching key
        return false;
    }

    /// <summary>
    /// Copies the contents of this instance to the specified array beginning at the specified index.
    /// </summary>
    /// <param name="array">The one-dimensional array that is the destination of the key-value pairs copied from
    /// <see langword="this"/> instance.</param>
    /// <param name="arrayIndex">The zero-based index in <paramref name="array"/> at which copying should begin.
    /// </param>
    public virtual void CopyTo(KeyValuePair<string, TValue>[] array, int arrayIndex)
    {
        EnumerableExtensions.CopyTo<KeyValuePair<string, TValue>>(this, array, arrayIndex);
    }

    /// <summary>
    /// Removes a key and its associated value from the collection.
    /// </summary>
    /// <param name="key">The key to associate or retrieve a value for.</param>
    /// <returns><see langword="true"/> if the key was found and the key/value removed; otherwise,
    /// <see langword="false"/> if the backing collection doesn't contain the key.</returns>
    public abstract bool Remove(string key);

    /// <summary>
    /// Removes a given key+value from the collection.
    /// </summary>
    /// <param name="item">The key+value to remove.</param>
    /// <returns><see langword="true"/> if the key and its value was found and removed; otherwise,
    /// <see langword="false"/> if the backing collection doesn't contain the key and value pair.</returns>
    public virtual bool Remove(KeyValuePair<string, TValue> item)
    {
        return Contains(item) && Remove(item.Key);
    }
    #endregion

    #region Derived subcollections
    public sealed class KeyCollection : BaseReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue>.ReadOnlyKeyCollection, ICollection<string>
    {
        public KeyCollection(BaseReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue> parent)
            : base(parent)
        {
        }

        public bool Contains(string item)
        {
            return Parent.ContainsKey(item);
        }

        public void CopyTo(string[] array, int arrayIndex)
        {
            EnumerableExtensions.CopyTo<string>(this, array, arrayIndex);
        }

        #region ICollection<String> Members
        bool ICollection<string>.IsReadOnly => true;

        void ICollection<string>.Add(string item)
        {
            throw new NotSupportedException();
        }

        void ICollection<string>.Clear()
        {
            throw new NotSupportedException();
        }

        bool ICollection<string>.Remove(string item)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
    
    public sealed class ValueCollection : ICollection<TValue>, IReadOnlyCollection<TValue>
    {
        private readonly BaseReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue> parent;

        public ValueCollection(BaseReadOnlyNameObjectValueCollectionWrapper<TCollection, TValue> parent)
        {
            this.parent = parent ?? throw new ArgumentNullException(nameof(parent));
        }

        public int Count => parent.Count;

        public bool Contains(TValue item)
        {
            return this.Any(v => EqualityComparer<TValue>.Default.Equals(item, v));
        }

        public void CopyTo(TValue[] array, int arrayIndex)
        {
            EnumerableExtensions.CopyTo<TValue>(this, array, arrayIndex);
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            foreach (var p in parent)
            {
                yield return p.Value;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #region ICollection<TValue> Members

        bool ICollection<TValue>.IsReadOnly => true;

        void ICollection<TValue>.Add(TValue item)
        {
            throw new NotSupportedException();
        }

        void ICollection<TValue>.Clear()
        {
            throw new NotSupportedException();
        }

        bool ICollection<TValue>.Remove(TValue item)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
    #endregion
}
