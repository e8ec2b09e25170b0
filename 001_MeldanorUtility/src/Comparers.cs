/*
 * Supplies comparer adapters for sorting and hashing. ComparerEqualityComparer turns any IComparer
 * into an equality comparer by treating a zero comparison as equal. PropertySelectorComparer
 * orders items by a selected comparable key and puts nulls first. The two Structural classes
 * forward to the framework's StructuralComparisons, so arrays and tuples compare element by
 * element. The obsolete HashSets helpers build hash sets around a new StructuralEqualityComparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility
{
    public class ComparerEqualityComparer<T> : IEqualityComparer<T>, IComparer<T>
    {
        /// <summary>
        /// When set, this delegate takes priority over every other hash source in GetHashCode.
        /// </summary>
        private readonly Func<T, int>? getHashCode;
        /// <summary>
        /// Consulted only when no delegate was passed; the second constructor leaves it false.
        /// </summary>
        private readonly bool useObjectHashCode;

        public ComparerEqualityComparer(IComparer<T> comparer, bool useObjectHashCode = false)
        {
            Comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
            this.useObjectHashCode = useObjectHashCode;
        }

        public ComparerEqualityComparer(IComparer<T> comparer, Func<T, int> getHashCode)
        {
            Comparer = comparer ?? throw new ArgumentNullException(nameof(comparer));
            this.getHashCode = getHashCode;
        }

        public IComparer<T> Comparer { get; }

        /// <summary>
        /// Equality follows the comparer, so two items that sort as equal count as equal even if
        /// their own Equals disagrees.
        /// </summary>
        public bool Equals([AllowNull] T x, [AllowNull] T y) => Comparer.Compare(x, y) == 0;

        /// <summary>
        /// Hash sources are tried in this order: the supplied delegate, then the object's own
        /// GetHashCode, then the comparer if it also implements IEqualityComparer, else a constant
        /// 0. Whichever source is chosen must give equal hashes to items that compare as 0. The
        /// constant meets that rule for every comparer, but it puts all items in one hash bucket.
        /// </summary>
        public int GetHashCode([DisallowNull] T obj)
        {
            if (getHashCode != null)
            {
                return getHashCode(obj);
            }

            if (useObjectHashCode)
            {
                // This agrees with Equals above only when the comparer's zero result matches the
                // type's own notion of equality.
                return obj.GetHashCode();
            }

            return Comparer is IEqualityComparer<T> eq ? eq.GetHashCode(obj!) : 0;
        }

        public int Compare([AllowNull] T x, [AllowNull] T y) => Comparer.Compare(x, y);
    }

    public static class PropertySelectorComparer
    {
        /// <summary>
        /// Allows the type inference rules to take the key value as a hint as to the type.
        /// </summary>
        public static PropertySelectorComparer<T, TValue> Create<T, TValue>(out T a, Func<T, TValue> selector)
            where TValue : IComparable<TValue>
        {
            // The out parameter exists only so the compiler can infer T from a variable; it is
            // always set to default.
            a = default!;
            return new PropertySelectorComparer<T, TValue>(selector);
        }
    }

    public sealed class PropertySelectorComparer<T, TValue> : IComparer<T> where TValue : IComparable<TValue>
    {
        private readonly Func<T, TValue> selector;

        public PropertySelectorComparer(Func<T, TValue> selector)
        {
            this.selector = selector ?? throw new ArgumentNullException(nameof(selector));
        }

        /// <summary>
        /// Null items sort before non-null ones, and two nulls are equal; CompareImpl applies the
        /// same rule to the selected keys. Example: items with keys null, 3 and 1 sort as null, 1,
        /// 3.
        /// </summary>
        public int Compare([AllowNull] T x, [AllowNull] T y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }

                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            return CompareImpl(x, y);
        }

        /// <summary>
        /// Called only with non-null items, so the selector never receives a null item.
        /// </summary>
        private int CompareImpl(T x, T y)
        {
            // ReSharper disable PossibleNullReferenceException
            TValue xValue = selector(x);
            TValue yValue = selector(y);

            if (xValue == null)
            {
                if (yValue == null)
                {
                    return 0;
                }

                return -1;
            }

            if (yValue == null)
            {
                return 1;
            }

            return xValue.CompareTo(yValue);
            // ReSharper restore PossibleNullReferenceException
        }
    }

    public class StructuralComparer<T> : IComparer<T>, IComparer where T : IStructuralComparable
    {
        /// <summary>
        /// The class has no fields, so this one shared instance serves every caller.
        /// </summary>
        public static StructuralComparer<T> Instance { get; } = new StructuralComparer<T>();

        public int Compare([AllowNull] T x, [AllowNull] T y)
        {
            return StructuralComparisons.StructuralComparer.Compare(x, y);
        }

        /// <summary>
        /// Non-generic entry point, so the type can be passed where only IComparer is accepted.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            return StructuralComparisons.StructuralComparer.Compare(x, y);
        }
    }

    public class StructuralEqualityComparer<T> : IEqualityComparer<T>, IEqualityComparer where T : IStructuralEquatable
    {
        public static StructuralEqualityComparer<T> Instance { get; } = new StructuralEqualityComparer<T>();

        public bool Equals([AllowNull] T x, [AllowNull] T y)
        {
            return StructuralComparisons.StructuralEqualityComparer.Equals(x, y);
        }

        bool IEqualityComparer.Equals(object x, object y)
        {
            return StructuralComparisons.StructuralEqualityComparer.Equals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return StructuralComparisons.StructuralEqualityComparer.GetHashCode(obj);
        }

        int IEqualityComparer.GetHashCode(object obj)
        {
            return StructuralComparisons.StructuralEqualityComparer.GetHashCode(obj);
        }
    }

    [Obsolete("Use the StructuralEqualityComparer constructor directly instead and pass that into the HashSet ctor or into the Enumerable.ToHashSet extension method.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class HashSets
    {
        /// <summary>
        /// Each call creates its own comparer instance rather than using Instance.
        /// </summary>
        public static HashSet<T> CreateWithStructuralEquality<T>() where T : IStructuralEquatable
            => new HashSet<T>(new StructuralEqualityComparer<T>());

        public static HashSet<T> CreateWithStructuralEquality<T>(IEnumerable<T> collection)
            where T : IStructuralEquatable
        {
            var comparer = new StructuralEqualityComparer<T>();
            return new HashSet<T>(collection, comparer);
        }
    }
}
