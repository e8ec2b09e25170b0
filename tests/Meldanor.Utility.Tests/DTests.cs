/*
 * Tests the collection and LINQ helpers: list joining, non-empty sequences and arrays,
 * struct-based generic collections, projections, outer joins, grouped derivation, array pooling,
 * dictionary helpers, multi-value and keyed collections, read-only adapters, NameValueCollection
 * wrappers, list search and shuffle, enum sets, and graph traversal. The private Abc enum and Node
 * class supply the test data. Many argument checks pass the expected parameter name to
 * Assert.Throws, and several also pin the start of the exception message, so renaming a parameter
 * or rewording a message breaks these tests.
 */
using System.Buffers;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Text;
using Meldanor.Utility.CollectionAdapters;
using Meldanor.Utility.Collections;
using Meldanor.Utility.Linq;
using Meldanor.Utility.Linq.Objects;

namespace Meldanor.Utility.Tests
{
    public class DTests
    {
        /// <summary>
        /// Three values, of which the set tests use a subset, so that presence and absence can both
        /// be checked.
        /// </summary>
        private enum Abc { A, B, C }

        /// <summary>
        /// Tree node whose constructor attaches it to its parent, so a tree can be built by
        /// constructor calls alone.
        /// </summary>
        private sealed class Node
        {
            public Node(string name, Node? parent = null)
            {
                Name = name;
                Parent = parent;
                // Children are kept in the order they were constructed, and the traversal orders
                // asserted in D20 depend on that order.
                parent?.Children.Add(this);
            }

            public string Name { get; }
            public Node? Parent { get; }
            public List<Node> Children { get; } = new List<Node>();
        }

        [Fact]
        public void D1_StringJoin()
        {
            // The last separator is used only between the final two items: "a, b and c".
            Assert.Equal("a, b and c", new[] { "a", "b", "c" }.StringJoin(", ", " and "));
            // Nulls become nullValue without the value prefix and suffix, and " or " stands before
            // the last item: "NULL" is unquoted while 'c' and 'd' are quoted.
            Assert.Equal("['a', NULL, 'c' or 'd']", new[] { "a", null, "c", "d" }.StringJoin(", ", " or ",
                listPrefix: "[", listSuffix: "]", valuePrefix: "'", valueSuffix: "'", nullValue: "NULL"));
            // Calling StringJoin without arguments returns join options, which QuotedCommaSpace
            // then turns into the quoted, comma-separated string.
            Assert.Equal("\"x\", \"y\"", new[] { "x", "y" }.StringJoin().QuotedCommaSpace());
            Assert.Equal("x;y", new[] { "x", "y" }.StringJoin(';'));
            Assert.Throws<ArgumentNullException>("values", () => ((string[])null!).StringJoin(", "));
        }

        [Fact]
        public void D2_TryEnumerate()
        {
            // Where wraps the range in a lazily evaluated sequence; TryEnumerate must succeed and
            // expose First while still enumerating all three elements, the first one included.
            Assert.True(Enumerable.Range(5, 3).Where(_ => true).TryEnumerate(out INonEmptyEnumerable<int>? ne));
            Assert.Equal(5, ne!.First);
            Assert.Equal(new[] { 5, 6, 7 }, ne);
            // Both an empty and a null source give false.
            Assert.False(Enumerable.Empty<int>().Where(_ => true).TryEnumerate(out INonEmptyEnumerable<int>? _));
            Assert.False(((IEnumerable<int>?)null).TryEnumerate(out INonEmptyEnumerable<int>? _));
        }

        [Fact]
        public void D3_NonEmptyArray()
        {
            var ne = NonEmptyArray.From(new[] { 4, 5, 6 });
            // First, Last and Count of {4, 5, 6} are 4, 6 and 3.
            Assert.Equal((4, 6, 3), (ne.First, ne.Last, ne.Count));

            // The message names the kind of source: array, list or collection.
            Assert.StartsWith("Array cannot be empty.", Assert.Throws<ArgumentException>(() => NonEmptyArray.From(new int[0])).Message);
            Assert.StartsWith("List cannot be empty.", Assert.Throws<ArgumentException>(() => new List<int>().AssertIsNonEmpty()).Message);
            Assert.StartsWith("Collection cannot be empty.", Assert.Throws<ArgumentException>(() => new NonEmptyEnumerable<int>(new int[0])).Message);
            Assert.Throws<ArgumentNullException>("source", () => NonEmptyArray.From<int>(null!));
        }

        [Fact]
        public void D4_GenericCollection()
        {
            // The collection pairs a source with an enumerator factory; ToNonEmpty gives a
            // nullable result that has a value when the source has items and is null when it is
            // empty.
            Assert.Equal(7, new GenericCollection<List<int>, int, List<int>.Enumerator>(new List<int> { 7 }, l => l.GetEnumerator()).ToNonEmpty()!.Value.First);
            Assert.Null(new GenericCollection<List<int>, int, List<int>.Enumerator>(new List<int>(), l => l.GetEnumerator()).ToNonEmpty());
            var sum = 0;
            foreach (var i in GenericEnumerable.FromArray(new[] { 1, 2 }))
                sum += i;
            Assert.Equal(3, sum);

            // Reading Source on a default struct throws, and the message names the generic type.
            var ex = Assert.Throws<InvalidOperationException>(() => default(GenericCollection<List<int>, int, List<int>.Enumerator>).Source);
            Assert.StartsWith("This Meldanor.Utility.GenericCollection`3[", ex.Message);
            Assert.EndsWith(" struct is default.", ex.Message);
            Assert.Throws<ArgumentNullException>("source", () => new GenericCollection<List<int>, int, List<int>.Enumerator>(null!, l => l.GetEnumerator()));
        }

        [Fact]
        public void D5_Select2()
        {
            // Select2 on an array gives an indexable projection, so projection[1] applies the
            // selector to element 1: 2 * 10 = 20.
            var projection = new[] { 1, 2, 3 }.Select2(x => x * 10);
            Assert.Equal(new[] { 10, 20, 30 }, projection);
            Assert.Equal(20, projection[1]);
            // The HashSet overload needs explicit type arguments; each element is projected, 1 and
            // 2 becoming 2 and 3.
            Assert.Equal(new[] { 2, 3 }, new HashSet<int> { 1, 2 }.Select2<HashSet<int>, int, int>(x => x + 1));
            Assert.Throws<ArgumentNullException>("selector", () => new[] { 1 }.Select2((Func<int, int>)null!));
        }

        [Fact]
        public void D6_OuterJoins()
        {
            // Joins on the first char: 'a' exists only on the left and 'd' only on the right, so
            // the missing side is null.
            var full = new[] { "a1", "b1", "c1" }.FullOuterJoinZeroOrOne(new[] { "b2", "c2", "d2" }, s => s[0], s => s[0]);
            Assert.Equal(new (char, string?, string?)[] { ('a', "a1", null), ('b', "b1", "b2"), ('c', "c1", "c2"), ('d', null, "d2") }, full);

            // The ordered variant sorts by key, so the input order c, a still gives a, b, c.
            var ordered = new[] { "c1", "a1" }.FullOuterJoinZeroOrOneOrdered(new[] { "b2", "a2" }, s => s[0], s => s[0]);
            Assert.Equal(new (char, string?, string?)[] { ('a', "a1", "a2"), ('b', null, "b2"), ('c', "c1", null) }, ordered);

            // Every left item is kept; "a1" has no partner and gets null.
            var leftJoin = new[] { "a1", "b1" }.LeftOuterJoinZeroOrOne(new[] { "b2" }, s => s[0], s => s[0]);
            Assert.Equal(new (string, string?)[] { ("a1", null), ("b1", "b2") }, leftJoin);

            Assert.Throws<ArgumentNullException>("left", () => ((string[])null!).FullOuterJoinZeroOrOne(new[] { "x" }, s => s, s => s).ToList());
            // A repeated key 'a' on the left is an ArgumentException; ToList forces the deferred
            // join to run so the exception is raised inside the assertion.
            Assert.Throws<ArgumentException>(() => new[] { "a1", "a2" }.FullOuterJoinZeroOrOne(new[] { "x" }, s => s[0], s => s[0]).ToList());
        }

        [Fact]
        public void D7_Derive()
        {
            // Filters to 2..6, groups by parity, keeps every group and sums it: evens 2+4+6 = 12
            // under key 0 and odds 3+5 = 8 under key 1; key 0 comes first because 2 is the first
            // element.
            Assert.Equal(new[] { "0:12", "1:8" }, Enumerable.Range(1, 6).Derive(x => x > 1, x => x % 2, g => true, g => g.Key + ":" + g.Sum(), s => s));
            Assert.Throws<ArgumentNullException>("where", () => Enumerable.Range(1, 6).Derive(null!, x => x % 2, g => true, g => g.Key + ":" + g.Sum(), s => s));
        }

        [Fact]
        public void D8_AllHaveSame()
        {
            // When every item gives the same value, that value (length 2) is returned through the
            // out argument.
            Assert.True(NonEmptyROList.From(new[] { "ab", "cd" }).AllHaveSame(s => s.Length, out int len));
            Assert.Equal(2, len);
            Assert.False(NonEmptyROList.From(new[] { "ab", "c" }).AllHaveSame(s => s.Length, out int _));
            Assert.Throws<ArgumentNullException>("getValue", () => NonEmptyROList.From(new[] { "ab" }).AllHaveSame((Func<string, int>)null!));
        }

        [Fact]
        public void D9_QueryBuilding()
        {
            var source = new[] { 3, 1, 2 };
            // With false the order is descending, as the expected 3, 2, 1 shows.
            Assert.Equal(new[] { 3, 2, 1 }, source.OrderBy(false, x => x));
            // With true the filter is applied; the Queryable overload below behaves the same way.
            Assert.Equal(new[] { 3, 2 }, source.IfWhere(true, x => x > 1));
            Assert.Equal(new[] { 1, 2 }, source.AsQueryable().IfWhere(true, x => x < 3));
            var fruit = new[] { "red apple", "green apple", "red pear" };
            // The term string is split into "red" and "apple", and an item is kept only if it
            // matches every term, which leaves "red apple".
            Assert.Equal(new[] { "red apple" }, fruit.WhereTerms("red apple", (s, t) => s.Contains(t)));
            // A blank term string applies no filter and returns the same instance.
            Assert.Same(fruit, fruit.WhereTerms(" ", (s, t) => s.Contains(t)));
            Assert.Throws<ArgumentNullException>("predicate", () => source.IfWhere(true, null!));
        }

        [Fact]
        public void D10_ArrayHelpers()
        {
            Assert.Equal(new[] { 1, 2, 3 }, new[] { 1, 2 }.Concat2(new[] { 3 }));
            // Takes 2 elements starting at index 1.
            Assert.Equal(new[] { 2, 3 }, new[] { 1, 2, 3, 4 }.Substring(1, 2));
            Assert.True("Hello".ToCharArray().StartsWith("he", true));
            var a = new int[5];
            // Set writes 1 and 2 at indexes 0 and 1, Next writes 3 at index 2, and Index reports
            // the next free slot, 3.
            Assert.Equal(3, a.Set(1, 2).Next(3).Index);
            Assert.Equal(new[] { 1, 2, 3, 0, 0 }, a);

            Assert.Throws<ArgumentNullException>("left", () => ((int[])null!).Concat2(new[] { 3 }));
            // Start 2 plus length 5 exceeds the 3 elements, so the "length" argument is blamed.
            Assert.Throws<ArgumentOutOfRangeException>("length", () => new[] { 1, 2, 3 }.Substring(2, 5));
            // A StringComparison value outside the defined members raises the generic
            // EnumArgumentException.
            Assert.Throws<EnumArgumentException<StringComparison>>(() => "Hello".ToCharArray().StartsWith("he", (StringComparison)99));
        }

        [Fact]
        public void D11_RentedArray()
        {
            // The rented array may be longer than requested, but MinimumLength, Count and the
            // indexer are all limited to the 10 requested items.
            using (var r = RentedArray.Rent<byte>(10, out byte[] buf))
            {
                Assert.True(buf.Length >= 10);
                Assert.Equal(10, r.MinimumLength);
                Assert.Equal(10, ((IReadOnlyList<byte>)r).Count);
                Assert.Throws<ArgumentOutOfRangeException>(() => r[10]);
            }

            // Each of the 3 slots is filled with the default value "z".
            using (var z = ArrayPool<string>.Shared.RentReferenceArray(3, "z"))
                Assert.Equal(new[] { "z", "z", "z" }, (IEnumerable<string>)z);

            Assert.Throws<ArgumentNullException>("pool", () => ((ArrayPool<int>)null!).RentArray(3));
            Assert.Throws<ArgumentNullException>("defaultValue", () => ArrayPool<string>.Shared.RentReferenceArray(3, null!));
        }

        [Fact]
        public void D12_DictionaryHelpers()
        {
            IDictionary<string, int> d = new Dictionary<string, int>();
            // AddOrUpdate returns the stored value: a missing key stores 1, and an existing key
            // applies the updater, 1 + 10 = 11.
            Assert.Equal(1, d.AddOrUpdate("k", 1, (k, v) => v + 10));
            Assert.Equal(11, d.AddOrUpdate("k", 1, (k, v) => v + 10));

            IReadOnlyDictionary<string, int> ab = new Dictionary<string, int> { ["a"] = 1, ["b"] = 2 };
            // The call fails because "x" is missing, but the value found for "a" is still set.
            Assert.False(ab.TryGetAll("a", out var v0, "x", out var _));
            Assert.Equal(1, v0);

            IDictionary<string, int> u = new Dictionary<string, int>();
            // Update inserts the initial 1 when the key is missing and returns the dictionary, so
            // the chained call applies v + 1 and leaves 2.
            u.Update("k", 1, v => v + 1).Update("k", 1, v => v + 1);
            Assert.Equal(2, u["k"]);

            Assert.Throws<ArgumentNullException>("dictionary", () => ((IDictionary<string, int>)null!).AddOrUpdate("k", 1, (k, v) => v));
        }

        [Fact]
        public void D13_MultiValueDictionary()
        {
            var m = new MultiValueDictionary<string, int>();
            m.Add("a", 1);
            m.Add("a", 2);
            m.Add("b", 3);
            // Count is the number of keys (2), and CountValues the number of stored values (3).
            Assert.Equal((2, 3), (m.Count, m.CountValues));
            // Enumerating as pairs flattens each key's values in insertion order.
            Assert.Equal(new[] { new KeyValuePair<string, int>("a", 1), new("a", 2), new("b", 3) }, ((IEnumerable<KeyValuePair<string, int>>)m).ToList());
            // Seen as a read-only collection of pairs, the count is the number of values, 3, not
            // the number of keys.
            Assert.Equal(3, ((IReadOnlyCollection<KeyValuePair<string, int>>)m).Count);
            Assert.Empty(m.GetValuesOrEmpty("z"));

            var s = new SetDictionary<string, int>();
            Assert.True(s.Add("a", 1));
            // A duplicate value under the same key is refused and returns false, so the pair count
            // stays 2.
            Assert.False(s.Add("a", 1));
            s.Add("a", 2);
            Assert.Equal(2, ((IReadOnlyCollection<KeyValuePair<string, int>>)s).Count);

            var lists = new Dictionary<string, List<int>>();
            // This Add extension on a dictionary of lists creates the list for a new key and
            // appends to it afterwards.
            lists.Add("a", 1);
            lists.Add("a", 2);
            Assert.Equal(new[] { 1, 2 }, lists["a"]);

            Assert.Throws<ArgumentNullException>("values", () => m.AddRange(null!, v => "x"));
            // Copying 3 pairs starting at index 3 of a 3-slot array leaves no room.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ICollection<KeyValuePair<string, int>>)m).CopyTo(new KeyValuePair<string, int>[3], 3));
        }

        [Fact]
        public void D14_KeyedCollection2()
        {
            // The key of each item is its first letter.
            var kc = new KeyedCollection2<string, string>(s => s[..1]) { "apple", "berry" };
            Assert.Equal("apple", kc["a"]);
            Assert.True(kc.ContainsKey("b"));
            // SetWithKey replaces the item under an existing key in place: "avocado" takes the
            // position of "apple", and Count stays 2.
            kc.SetWithKey("a", "avocado");
            Assert.Equal(2, kc.Count);
            Assert.Equal(new[] { "avocado", "berry" }, kc);

            // The given key "x" must equal the key derived from the value, which is "a".
            var ex = Assert.Throws<ArgumentException>("key", () => kc.AddWithKey("x", "apple"));
            Assert.StartsWith("The specified key does not equal the key derived from the value.", ex.Message);
            Assert.Throws<ArgumentNullException>("keySelector", () => new KeyedCollection2<string, string>(null!));
        }

        [Fact]
        public void D14_SetWithKeyAddsNewKeyToItems()
        {
            var kc = new KeyedCollection2<string, string>(s => s[..1]) { "apple" };
            kc.SetWithKey("a", "avocado");
            // A key that is not present yet is appended at the end.
            kc.SetWithKey("b", "banana");
            Assert.Equal(new[] { "avocado", "banana" }, kc);
        }

        [Fact]
        public void D14_ListModePairsCopyToAndContains()
        {
            // The threshold of 10 is above the two items added here.
            var kc = new KeyedCollection2<string, string>(s => s[..1], StringComparer.Ordinal, 10) { "apple", "berry" };
            ICollection<KeyValuePair<string, string>> pairs = kc;
            var array = new KeyValuePair<string, string>[10];
            // The pairs are written from index 5 onward, in insertion order.
            pairs.CopyTo(array, 5);
            Assert.Equal(new KeyValuePair<string, string>[] { new("a", "apple"), new("b", "berry") }, array[5..7]);

            // Contains must match both key and value: key "a" with another value is not found.
            Assert.True(pairs.Contains(new("a", "apple")));
            Assert.False(pairs.Contains(new("a", "azure")));
        }

        /// <summary>
        /// Runs the same removal checks once with each threshold, so the pair rules must hold for
        /// both settings.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(10)]
        public void D14_PairRemove(int dictionaryCreationThreshold)
        {
            var kc = new KeyedCollection2<string, string>(s => s[..1], StringComparer.Ordinal, dictionaryCreationThreshold) { "ant", "bee", "cat" };
            ICollection<KeyValuePair<string, string>> pairs = kc;
            // Key "c" exists but holds "cat", so the pair is not removed.
            Assert.False(pairs.Remove(new("c", "cow")));
            Assert.True(pairs.Remove(new("b", "bee")));
            Assert.Equal(new[] { "ant", "cat" }, kc);
            Assert.False(kc.ContainsKey("b"));
        }

        [Fact]
        public void D15_ReadOnlyViews()
        {
            var adapter = new ReadOnlyListToListAdapter<int>(new[] { 1, 2, 3 });
            Assert.Equal(1, adapter.IndexOf(2));
            var copy = new object[3];
            ((ICollection)adapter).CopyTo(copy, 0);
            Assert.Equal(new object[] { 1, 2, 3 }, copy);
            var ex = Assert.Throws<KeyNotFoundException>(() => ImmutableDictionary2.Empty<string, int>()["q"]);
            // The message names the key type and the missing key.
            Assert.Equal("The String key \"q\" was not found in the dictionary.", ex.Message);

            // The adapter is read-only, so any change through ICollection is not supported.
            Assert.Throws<NotSupportedException>(() => ((ICollection<int>)adapter).Add(4));
            Assert.Throws<ArgumentNullException>("roList", () => new ReadOnlyListToListAdapter<int>(null!));
        }

        [Fact]
        public void D16_NameValueCollectionWrappers()
        {
            var nvc = new NameValueCollection { { "a", "1" }, { "b", "2" } };
            // Lookups go through the delegate, here the collection's own indexer.
            var ro = new DelegatedReadOnlyNameObjectValueCollectionWrapper<NameValueCollection, string?>(nvc, (c, k) => c[k]);
            Assert.Equal(2, ro.Count);
            Assert.Equal("1", ro["a"]);
            // Non-generic enumeration yields boxed KeyValuePairs, starting with the first name.
            Assert.Equal(new KeyValuePair<string, string?>("a", "1"), ((IEnumerable)ro).Cast<object>().First());
            Assert.False(ro.ContainsKey("z"));
            var ex = Assert.Throws<KeyNotFoundException>(() => ro["z"]);
            Assert.Equal("The key \"z\" does not exist in this collection.", ex.Message);
            Assert.Throws<ArgumentNullException>("collection", () => new DelegatedReadOnlyNameObjectValueCollectionWrapper<NameValueCollection, string?>(null!, (c, k) => c[k]));

            var target = new NameValueCollection();
            // Reading, adding, setting, removing and clearing each go through a delegate; the
            // remove delegate reports whether the key had a value before it was removed.
            var rw = new DelegatedNameObjectValueCollectionWrapper<NameValueCollection, string?>(target, (c, k) => c[k],
                (c, k, v) => c.Add(k, v), (c, k, v) => c[k] = v, (c, k) => { var had = c[k] != null; c.Remove(k); return had; }, c => c.Clear());
            rw.Add("a", "1");
            // Setting through the indexer replaces the value through the set delegate, so the
            // target ends with "2".
            rw["a"] = "2";
            Assert.Equal("2", target["a"]);

            Assert.Equal(49, CollectionValues.NullStringKey.Length);
        }

        [Fact]
        public void D17_ListSearchAndShuffle()
        {
            IList<int> l = new List<int> { 1, 3, 5, 7 };
            Assert.Equal(2, l.BinarySearch(5));
            // A value that is not found gives the bitwise complement of its insertion point: 4
            // belongs at index 2, and ~2 is -3.
            Assert.Equal(-3, l.BinarySearch(4));
            IList<int> twice = new List<int> { 1, 2, 1, 2 };
            // The last 1 in {1, 2, 1, 2} is at index 2.
            Assert.Equal(2, twice.LastIndexOf(1));
            IList<int> five = new List<int> { 1, 2, 3, 4, 5 };
            // Seed 1 gives a fixed order, which the assertion pins.
            Assert.Equal(new[] { 2, 1, 4, 5, 3 }, five.Shuffle(1));
            IReadOnlyList<int> ro = new[] { 1, 3, 5, 7 };
            Assert.Equal(2, ro.BinarySearch(5));

            Assert.Throws<ArgumentNullException>("list", () => ((IList<int>)null!).BinarySearch(1));
            // A start index equal to Count (4) is out of range.
            Assert.Throws<ArgumentOutOfRangeException>("startIndex", () => twice.LastIndexOf(1, 4));
        }

        [Fact]
        public void D18_EnumValueSets()
        {
            var set = new MutableEnumValueSet<Abc> { Abc.A, Abc.C };
            Assert.Equal(2, set.Count);
            Assert.Equal((true, false), (set.Contains(Abc.A), set.Contains(Abc.B)));
            // The immutable copy enumerates in enum order, A then C.
            Assert.Equal(new[] { Abc.A, Abc.C }, new ImmutableEnumValueSet<Abc>(set));
            Assert.Throws<ArgumentNullException>("mutable", () => new ImmutableEnumValueSet<Abc>(null!));
        }

        [Fact]
        public void D19_AddAndToArray2()
        {
            var list = new List<int>();
            list.AddThese(1, 2, 3);
            Assert.Equal(new[] { 1, 2, 3 }, list);
            var arr = new[] { 1, 2 };
            // With false an array source comes back as the same instance; with true a new array
            // with equal items is made.
            Assert.Same(arr, arr.ToArray2(false));
            var copy = arr.ToArray2(true);
            Assert.NotSame(arr, copy);
            Assert.Equal(arr, copy);

            Assert.Throws<ArgumentNullException>("items", () => ((ICollection<int>)list).AddRange(null!));
        }

        [Fact]
        public void D20_ObjectGraph()
        {
            var a = new Node("A");
            var b = new Node("B", a);
            var d = new Node("D", b);
            new Node("C", a);
            // Breadth-first visits A, then its children B and C, then B's child D.
            Assert.Equal("ABCD", string.Concat(a.FlattenBfs(n => n.Children).Select(n => n.Name)));
            // Depth-first goes down B to D before visiting C.
            Assert.Equal("ABDC", string.Concat(a.FlattenDfs(n => n.Children).Select(n => n.Name)));
            // Following Parent from D gives D, B and A; the walk ends after A, whose Parent is
            // null.
            Assert.Equal("DBA", string.Concat(d.ToEnumerable(n => n.Parent!).Select(n => n.Name)));
        }

        [Fact]
        public void D21_SentinelIndexedItemAndComparisonComparer()
        {
            // CommaSpace is empty for the last item and ", " for any other, so the separator
            // follows each item except the last.
            Assert.Equal("", new SentinelIndexedItem<string>("x", 2, isLast: true).CommaSpace);
            Assert.Equal(", ", new SentinelIndexedItem<string>("x", 0, isLast: false).CommaSpace);
            // The comparer must rank null before "a".
            Assert.Equal(-1, new ComparisonComparer<string>(string.CompareOrdinal).Compare(null, "a"));

            // Converting a default SentinelIndexedItem to IndexedItem throws, because it holds no
            // item.
            var ex = Assert.Throws<InvalidOperationException>(() => (IndexedItem<string>)default(SentinelIndexedItem<string>));
            Assert.Equal("This SentinelIndexedItem`1 value does not contain an item.", ex.Message);
            // A null item at index 0 is still a present item and differs from default, so presence
            // is tracked apart from the item value.
            Assert.NotEqual(default, new SentinelIndexedItem<string?>(null, 0, isLast: false));
            Assert.Throws<ArgumentNullException>(() => new ComparisonComparer<string>(null!));
        }
    }
}
