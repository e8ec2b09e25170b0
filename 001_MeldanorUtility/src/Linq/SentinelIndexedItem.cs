using System;
using System.Collections.Generic;

namespace Meldanor.Utility.Linq;

/// <summary>
/// Wrapper for an item that can be one of three states: paired with an index, paired with a flag indicating if the item is the last one, or uninitialized/null.<br/>
/// This type contains utility methods for things like building comma separated lists that do not end with a trailing comma.
/// </summary>
/// <typeparam name="T">The type of the item.</typeparam>
public readonly struct SentinelIndexedItem<T> : IConvertTo<T>,
    IConvertTo<IndexedItem<T>>,
    IEquatable<SentinelIndexedItem<T>>
{
    /// <summary>
    /// Creates and pairs an item with its index and a flag indicating if it is the last item.
    /// </summary>
    public SentinelIndexedItem(T item, int index, bool isLast)
    {
        HasItem = true;
        this.Item = item;
        this.Index = index;
        IsLast = isLast;
    }

    /// <summary>
    /// Indicates whether this <see cref="SentinelIndexedItem{T}"/> instance is
    /// paired with an item.
    /// <br/>
    /// Note: when this value is false, it indicates that this instance has no
    /// item (e.g. this is the <see langword="default"/> value).
    /// </summary>
    public bool HasItem { get; }
    public T Item { get; }
    public int Index { get; }
    public bool IsLast { get; }

    /// <summary>
    /// True if the index is 0.
    /// </summary>
    public bool IsFirst => Index == 0;

    public bool IsOnly => IsFirst && IsLast;

    public string Comma
    {
        get
        {
            if (IsLast)
                return string.Empty;
            else
                return ",";
        }
    }

    public string Break
    {
        get
        {
            if (IsLast)
                return string.Empty;
            else
                return Environment.NewLine;
        }
    }

    public string CommaSpace
    {
        get
        {
            if (IsLast)
                return string.Empty;
            else
                return ", ";
        }
    }

    public string CommaBreak
    {
        get
        {
            if (IsLast)
                return string.Empty;
            else
                return _commaBreak;
        }
    }

    public static implicit operator T(SentinelIndexedItem<T> ii)
        => ii.HasItem ? ii.Item : throw new InvalidOperationException($"This {ii.GetType().Name} value does not contain an item.");

    public static implicit operator IndexedItem<T>(SentinelIndexedItem<T> ii)
        => ii.HasItem ? new IndexedItem<T>(ii.Item, ii.Index) : throw new InvalidOperationException($"This {ii.GetType().Name} value does not contain an item.");

    public void Deconstruct(out T item, out int index, out bool isLast)
    {
        if (!HasItem)
            throw new InvalidOperationException($"This {GetType().Name} value does not contain an item.");

        item = Item;
        index = Index;
        isLast = IsLast;
    }

    public void Deconstruct(out T item, out int index)
    {
        if (!HasItem)
            throw new InvalidOperationException($"This {GetType().Name} value does not contain an item.");

        item = Item;
        index = Index;
    }

    public void Deconstruct(out T item)
    {
        if (!HasItem)
            throw new InvalidOperationException($"This {GetType().Name} value does not contain an item.");

        item = Item;
    }
    T IConvertTo<T>.Convert()
        => HasItem ? Item : throw new InvalidOperationException($"This {this.GetType().Name} value does not contain an item.");

    IndexedItem<T> IConvertTo<IndexedItem<T>>.Convert()
        => HasItem ? new IndexedItem<T>(Item, Index) : throw new InvalidOperationException($"This {this.GetType().Name} value does not contain an item.");

    public bool Equals(SentinelIndexedItem<T> other)
    {
        return HasItem == other.HasItem && Index == other.Index && IsLast == other.IsLast && EqualityComparer<T>.Default.Equals(Item, other.Item);
    }

    public override bool Equals(object? obj)
        => obj is SentinelIndexedItem<T> si && this.Equals(si);

    public override int GetHashCode()
        => HashCode.Combine(HasItem, Item, Index, IsLast);

    public override string? ToString() => Item?.ToString();

    public static bool operator ==(SentinelIndexedItem<T> left, SentinelIndexedItem<T> right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(SentinelIndexedItem<T> left, SentinelIndexedItem<T> right)
    {
        return !left.Equals(right);
    }

    static readonly string _commaBreak = "," + Environment.NewLine;
}
