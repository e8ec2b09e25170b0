/*
 * Exercises a utility library's enum helpers, argument checks, option and union types, delegate
 * and reflection helpers, type-name rendering, comparers, hashing, tuples, sequence helpers and
 * IL-built casts as independent xUnit facts. The types declared first are fixtures. The enums
 * carry Description, EnumMember and Display attributes for the parsing and text tests. RC and RS
 * hold private methods that the reflected-member tests reach through marker structs named after
 * each method with a leading underscore. The sequential-layout boxes feed the value-cast test.
 * Facts ending in "_Mistakes" or similar check the exceptions raised for null, out-of-range or
 * unsupported input.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using Meldanor.Utility;
using Meldanor.Utility.Internal;
using Meldanor.Utility.Linq;
using Meldanor.Utility.Reflection;
using Meldanor.Utility.TypeNames;
using MHashCode = Meldanor.Utility.HashCode;
using FA = System.IO.FileAccess;

namespace Meldanor.Utility.Tests
{
    /// <summary>
    /// The values are powers of two but the enum has no Flags attribute. Green has a Description
    /// and Blue an EnumMember value, so each text source the parser consults is matched by one
    /// member.
    /// </summary>
    public enum Color { Red = 1, [Description("Dark green")] Green = 2, [EnumMember(Value = "blu")] Blue = 4 }
    /// <summary>
    /// The two names differ only in case, so a case-insensitive parse of "xy" matches both members
    /// and counts as ambiguous.
    /// </summary>
    public enum CaseE { Xy = 1, XY = 2 }
    /// <summary>
    /// EA and EB define the same underlying values, 1 and 2, under different names; the cast tests
    /// rely on this.
    /// </summary>
    public enum EA { X = 1, Y = 2 }
    public enum EB { P = 1, Q = 2 }
    /// <summary>
    /// A single member means every combination made with the other flags is drawn from an empty
    /// set.
    /// </summary>
    [Flags] public enum OneFlag { A = 1 }
    /// <summary>
    /// E1 expects GetAllFlagCombinationsWithValue to reject this enum with ArgumentException, while
    /// the two-flag FileAccess is accepted.
    /// </summary>
    [Flags] public enum NineFlags { A = 1, B = 2, C = 4, D = 8, E = 16, F = 32, G = 64, H = 128, I = 256, J = 512 }
    /// <summary>
    /// The getter always throws, so any Display attribute that resolves its name through this
    /// resource type fails.
    /// </summary>
    public static class BadResource { public static string Name => throw new InvalidOperationException("boom"); }
    /// <summary>
    /// The text tests expect GetDisplayName to yield null instead of passing the resource failure
    /// on, and GetDescription to still read "d".
    /// </summary>
    public enum WithBadDisplay { [Description("d")] [Display(Name = "Name", ResourceType = typeof(BadResource))] A = 1 }

    /// <summary>
    /// Reached only through reflection; for example, Twice(21) returns 42.
    /// </summary>
    public class RC { private int Get() => 42; private static int Twice(int x) => 2 * x; private static string Text() => "t"; }
    /// <summary>
    /// A value-type owner, so the reflected instance call is also tested on a struct: Get on RS(21)
    /// returns 42.
    /// </summary>
    public struct RS { public int X; public RS(int x) { X = x; } private int Get() => 2 * X; }
    /// <summary>
    /// A marker naming the method to look up: the owner's method named like the marker without its
    /// underscore. _Nope names a method RC lacks.
    /// </summary>
    public struct _Get { }
    public struct _Twice { }
    public struct _Text { }
    public struct _Nope { }

    /// <summary>
    /// IntBox1 and IntBox2 both hold one 4-byte int, so one can be reinterpreted as the other;
    /// LongBox is 8 bytes, and E20 expects the cast to it to be refused.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)] public struct IntBox1 { public int A; }
    [StructLayout(LayoutKind.Sequential)] public struct IntBox2 { public int B; }
    [StructLayout(LayoutKind.Sequential)] public struct LongBox { public long C; }

    public class ETests
    {
        [Fact]
        public void E1_EnumBitOperations()
        {
            // ReadWrite is Read|Write, so removing Write leaves Read; AsEnumerableFlags splits
            // ReadWrite into its single-bit flags in ascending order.
            Assert.Equal(FA.Read, FA.ReadWrite.Without(FA.Write));
            Assert.Equal(new[] { FA.Read, FA.Write }, FA.ReadWrite.AsEnumerableFlags());
            // The combinations that contain the Write bit are Write alone and Write|Read, which is
            // ReadWrite, listed in ascending value.
            Assert.Equal(new[] { FA.Write, FA.ReadWrite }, FA.Write.GetAllFlagCombinationsWithValue());
            Assert.True(EnumTraits<FA>.Has(FA.ReadWrite, FA.Write));
            Assert.Equal(FA.ReadWrite, EnumTraits<FA>.Or(FA.Read, FA.Write));
            // 3 is 1|2, a valid combination of A and B, so the conversion succeeds.
            Assert.True(EnumTraits<NineFlags>.TryConvertToEnum(3, out var ab) && ab == (NineFlags.A | NineFlags.B));
        }

        [Fact]
        public void E1_EnumBitOperations_Mistakes()
        {
            Assert.Throws<ArgumentNullException>(() => EnumExtensions.ToFlags<FA>(null!));
            // Zero has no set bit to build combinations around, and it is reported as out of
            // range.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((FA)0).GetAllFlagCombinationsWithValue());
            Assert.Throws<ArgumentException>(() => NineFlags.A.GetAllFlagCombinationsWithValue());
            // Empty list of other flags
            Assert.Equal(new[] { OneFlag.A }, OneFlag.A.GetAllFlagCombinationsWithValue());
        }

        [Fact]
        public void E2_EnumCast()
        {
            // Both enums define 1 and 2, so EA's values have equivalents in EB; a cast keeps the
            // number, and Y (2) becomes Q.
            Assert.True(EnumTraits<EA>.HasValuesEquivalentTo<EB>());
            Assert.Equal(EB.Q, EnumTraits<EA>.CastTo<EB>(EA.Y));
            // With FileAccess as the source, both checks are expected to throw
            // NotImplementedException, even against itself.
            Assert.Throws<NotImplementedException>(() => EnumTraits<FA>.CanCastTo<EB>());
            Assert.Throws<NotImplementedException>(() => EnumTraits<FA>.HasValuesEquivalentTo<FA>());
        }

        [Fact]
        public void E3_EnumParse()
        {
            // "blu" matches Blue's EnumMember value and "dark green" matches Green's Description
            // regardless of case. "4" and "0x4" parse as numbers, while 8 is no defined value, so
            // the result is null.
            Assert.Equal(Color.Blue, EnumParser.TryParse<Color>("blu"));
            Assert.Equal(Color.Green, EnumParser.TryParse<Color>("dark green"));
            Assert.Equal(Color.Blue, EnumParser.TryParse<Color>("4"));
            Assert.Equal(Color.Blue, EnumParser.TryParse<Color>("0x4"));
            Assert.Null(EnumParser.TryParse<Color>("8"));
            // No text source matches "nope", so the given fallback is returned.
            Assert.Equal(Color.Red, EnumParser.ParseOrDefault("nope", Color.Red));
        }

        [Fact]
        public void E3_EnumParse_NullAndAmbiguous()
        {
            // Null input yields null or false instead of an exception.
            Assert.Null(EnumParser.TryParse<Color>(null));
            Assert.False(EnumParser.TryParse<Color>(null, out _));
            // With ignore-case on, "xy" matches both Xy and XY. The fourth argument false makes
            // that ambiguity fail, while true accepts the first declared match, Xy.
            Assert.False(EnumParser.TryParse<CaseE>("xy", true, false, out _));
            Assert.True(EnumParser.TryParse<CaseE>("xy", true, true, out var v));
            Assert.Equal(CaseE.Xy, v);
            // Limiting the sources to Name excludes the EnumMember value, so "blu" no longer
            // parses.
            Assert.False(EnumParser.TryParse<Color>("blu", true, true, out _, EnumTextSources.Name));
        }

        [Fact]
        public void E4_EnumTexts()
        {
            // GetDescription falls back to the member name when there is no Description.
            // GetSerializedString reads the EnumMember value, and Red has no Display attribute, so
            // GetDisplayName gives null.
            Assert.Equal("Dark green", Color.Green.GetDescription());
            Assert.Equal("Red", Color.Red.GetDescription());
            Assert.Equal("blu", Color.Blue.GetSerializedString());
            Assert.Null(Color.Red.GetDisplayName(false));
        }

        [Fact]
        public void E4_EnumTexts_UndefinedAndBadResource()
        {
            // 99 is no declared member, so no attributes are found and the description falls back
            // to the numeric text.
            Assert.False(((Color)99).TryGetEnumAttributes<Color, DescriptionAttribute>(out _));
            Assert.Equal("99", ((Color)99).GetDescription());
            Assert.Null(WithBadDisplay.A.GetDisplayName(false));
            Assert.Equal("d", WithBadDisplay.A.GetDescription());
        }

        [Fact]
        public void E5_EnumWhen()
        {
            // In a When chain the first matching value wins, later matches are ignored, and Else
            // supplies the result only when nothing matched.
            Assert.Equal("g", Color.Green.When(Color.Red, "r").When(Color.Green, "g").Else("?"));
            Assert.Equal("first", Color.Red.When(Color.Red, "first").When(Color.Red, "second").Else("?"));
            Assert.Equal("?", Color.Blue.When(Color.Red, "r").Else("?"));
        }

        [Fact]
        public void E5_EnumWhen_DelegatesAndNull()
        {
            var calls = 0;
            // Once the predicate overload has matched, the later lazy When evaluates neither its
            // selector nor its value factory, so calls stays 0.
            Assert.Equal("Green", Color.Green.When(c => c == Color.Green, c => c.ToString()).When(() => Color.Green, () => { calls++; return "x"; }).Else("?"));
            Assert.Equal(0, calls);
            // A null predicate is rejected when When is called.
            Assert.Throws<ArgumentNullException>(() => Color.Red.When((Func<Color, bool>)null!, "r"));
        }

        [Fact]
        public void E6_ArgumentChecks()
        {
            // Start 3 plus length 5 gives an exclusive end of 8, which is past the 5-character
            // string, so the error names "length".
            Assert.True(ArgEx.IsInvalidSubstring("hello", 3, 5, out var ex));
            var aoore = Assert.IsType<ArgumentOutOfRangeException>(ex);
            Assert.Equal("length", aoore.ParamName);
            Assert.StartsWith("The substring's exclusive upper-bound (end index + 1) (8) exceeds the length of the string (5).", aoore.Message);
            Assert.StartsWith("String argument value cannot be null, empty or whitespace. A non-empty whitespace string was provided.", Assert.IsType<ArgumentException>(ArgEx.New("  ", "p")).Message);
            // FileAccess defines only 1, 2 and 3, so 4 is invalid and produces the generic
            // EnumArgumentException.
            Assert.True(ArgEx.IsInvalid((FA)4, "a", out var enumEx));
            Assert.IsType<EnumArgumentException<FA>>(enumEx);
            // A negative length is invalid even when the start index is in range.
            Assert.True(ArgEx.IsInvalidSubstring("hello", 1, -1, out _));
        }

        [Fact]
        public void E6_ArgumentChecks_Mistakes()
        {
            // Index 1 plus count 5 exceeds the 3 items, and count is blamed. With int.MaxValue the
            // sum would overflow int, yet the call is still expected to report out of range.
            var e = Assert.Throws<ArgumentOutOfRangeException>(() => Validate.CollectionTArguments(new List<int> { 1, 2, 3 }, "list", 1, "index", 5, "count"));
            Assert.Equal("count", e.ParamName);
            Assert.Throws<ArgumentOutOfRangeException>(() => Validate.CollectionTArguments(new List<int> { 1, 2, 3 }, "list", 1, "index", int.MaxValue, "count"));
            Assert.Throws<ArgumentNullException>(() => Validate.CollectionTArguments<int>(null!, "list", 0, "index", 0, "count"));
            // A null string gives ArgumentNullException, whereas whitespace gives
            // ArgumentException.
            Assert.IsType<ArgumentNullException>(ArgEx.New(null, "p"));
        }

        [Fact]
        public void E7_SomeAndUnions()
        {
            // Converting a value yields a one-element Some, while default has Count 0; Match
            // passes 5 to the first function, giving 6.
            Some<int> s = 5;
            Assert.Equal(1, s.Count);
            Assert.Equal(5, s[0]);
            Assert.Equal(0, default(Some<int>).Count);
            Assert.Equal(6, s.Match(x => x + 1, () => 0));
            // The IOException held in the union is exposed through AsCommon as its shared base
            // type, Exception.
            Assert.Equal("x", new CommonOneOf<Exception, IOException, ArgumentException>(new IOException("x")).AsCommon.Message);
            bool b = True.Value;
            Assert.True(b);
        }

        [Fact]
        public void E7_SomeAndUnions_Mistakes()
        {
            // Indexing an empty Some throws ArgumentException naming "index".
            Assert.Equal("index", Assert.Throws<ArgumentException>(() => default(Some<int>)[0]).ParamName);
            Assert.Throws<ArgumentNullException>(() => ((Some<int>)5).Match<int, int>(null!));
            var arg = new CommonOneOf<Exception, IOException, ArgumentException>(new ArgumentException("a"));
            // The union holds an ArgumentException, and the specific handler f1 is chosen over the
            // common one.
            Assert.Equal("arg", arg.Match(e => "common", f1: e => "arg"));
            Assert.Throws<ArgumentNullException>(() => arg.Match<int>(null!));
            Assert.Throws<ArgumentNullException>(() => ((Some<int>)5).TryGet(null!));
        }

        [Fact]
        public void E8_Delegates()
        {
            var f = (Func<int, string, string>)((n, s) => s + n);
            // PartialApply binds s to "x", so calling the result with 1 gives "x1". Invoke spreads
            // the tuple into the two parameters, and adding a function to FArgs applies it to 4,
            // giving 16.
            Assert.Equal("x1", f.PartialApply("x")(1));
            Assert.Equal("a1", f.Invoke((1, "a")));
            Assert.Equal(16, new FArgs<int, int>(4) + (Func<int, int>)(x => x * x));
        }

        [Fact]
        public void E8_Delegates_Null()
        {
            Func<int, string, string> f = null!;
            // A null delegate is rejected where it is passed, not later when it would be invoked.
            Assert.Throws<ArgumentNullException>(() => f.PartialApply("x"));
            Assert.Throws<ArgumentNullException>(() => f.Invoke((1, "a")));
            Assert.Throws<ArgumentNullException>(() => new FArgs<int, int>(4) + (Func<int, int>)null!);
        }

        [Fact]
        public void E9_DelegateType()
        {
            // Func<int, string> has one parameter, int, and returns string; ExtractDelegateTypes
            // returns the same split as (return, arguments).
            var dt = new DelegateType(typeof(Func<int, string>));
            Assert.Equal(new[] { typeof(int) }, dt.ParameterTypes);
            Assert.Equal(typeof(string), dt.ReturnType);
            var (ret, args) = Reflection.DelegateExtensions.ExtractDelegateTypes(dt);
            Assert.Equal(typeof(string), ret);
            Assert.Equal(new[] { typeof(int) }, args);
        }

        [Fact]
        public void E9_DelegateType_Mistakes()
        {
            // Both a non-delegate type and Delegate itself are rejected as arguments.
            Assert.Throws<ArgumentException>(() => new DelegateType(typeof(int)));
            Assert.Throws<ArgumentNullException>(() => new DelegateType(null!));
            Assert.Throws<ArgumentException>(() => new DelegateType(typeof(Delegate)));
        }

        [Fact]
        public void E10_ReflectedMembers()
        {
            // The owner type plus the marker select the private method, and the remaining type
            // arguments give its parameters and result; a string-returning method can be read as
            // object.
            Assert.Equal(42, ReflectedFunc<RC, _Get, int>.Invoke(new RC()));
            Assert.Equal(42, ReflectedStaticFunc<RC, _Twice, int, int>.Invoke(21));
            Assert.Equal("t", ReflectedStaticFunc<RC, _Text, object>.Invoke());
            // InvokeAllowNull accepts a null target for the static string.Concat(string, string).
            Assert.Equal("ab", typeof(string).GetMethod("Concat", new[] { typeof(string), typeof(string) })!.InvokeAllowNull<string>(null, "a", "b"));
        }

        [Fact]
        public void E10_ReflectedMembers_StructOwnerAndMissing()
        {
            Assert.Equal(42, ReflectedFunc<RS, _Get, int>.Invoke(new RS(21)));
            // The method lookup runs during the generic class's static initialization, so its
            // InvalidOperationException arrives wrapped in TypeInitializationException. The
            // message joins the owner's full name with "::Nope".
            var e = Assert.Throws<TypeInitializationException>(() => ReflectedFunc<RC, _Nope, int>.Invoke(new RC()));
            Assert.Equal("Could not reflect MethodInfo for " + typeof(RC).FullName + "::Nope", Assert.IsType<InvalidOperationException>(e.InnerException).Message);
        }

        [Fact]
        public void E11_TypeInfoCache()
        {
            // The invariant culture normally uses "MM/dd/yyyy" as its short date pattern, so the
            // cached culture is expected to be a customised one.
            Assert.Equal("yyyy-MM-dd", GenericTypeInfoCache<DateTime>.InvariantCultureInfo.DateTimeFormat.ShortDatePattern);
            // A Guid is 16 bytes and an int marshals to 4 bytes. For a reference type, the runtime
            // size is the size of a reference, which is the pointer size.
            Assert.Equal(16, GenericTypeInfoCache<Guid>.RuntimeSizeOf);
            Assert.Equal(4, GenericTypeInfoCache<int>.MarshalSizeOf);
            Assert.Equal(IntPtr.Size, GenericTypeInfoCache<string>.RuntimeSizeOf);
            // A generic struct cannot be measured by marshalling, and this is reported as null.
            Assert.Null(GenericTypeInfoCache<KeyValuePair<int, int>>.MarshalSizeOf);
        }

        [Fact]
        public void E12_TypeNames()
        {
            // ShortName drops namespaces but keeps the backtick arity. FullName nests nullable
            // arguments as Nullable`1.
            Assert.Equal("List`1<Int32>", TypeNodes.FromType(typeof(List<int>)).ShortName);
            Assert.Equal("System.Collections.Generic.Dictionary`2<System.String,System.Nullable`1<System.Int32>>", TypeNodes.FromType(typeof(Dictionary<string, int?>)).FullName);
            // A Nullable node built directly renders without arity, and the nullable string node
            // uses a "?" suffix.
            Assert.Equal("System.Nullable<System.Int32>", TypeNodes.Nullable(TypeNodes.Int32).FullName);
            Assert.Equal("System.String?", TypeNodes.NullableString().FullName);
            // Rank 3 is rendered with two commas.
            Assert.Equal("Int32[,,]", new ArrayTypeNode("System", "Array", TypeNodes.Int32, 3).ShortName);
            // Common-name lookup matches "int32" without regard to case and returns the shared
            // Int32 instance, but the full name "System.String" is not found.
            Assert.True(TypeNodes.TryGetCommonType("int32", out var n));
            Assert.Same(TypeNodes.Int32, n);
            Assert.False(TypeNodes.TryGetCommonType("System.String", out _));
        }

        [Fact]
        public void E12_TypeNames_Mistakes()
        {
            // Rank 0 is out of range, and a generic node with no type parameters is rejected.
            Assert.Throws<ArgumentOutOfRangeException>(() => new ArrayTypeNode("System", "Array", TypeNodes.Int32, 0));
            Assert.Throws<ArgumentException>(() => new ClassGenericTypeNode("System", "List", Array.Empty<GenericTypeParameter>()));
            Assert.Throws<ArgumentNullException>(() => TypeNodes.FromType(null!));
        }

        [Fact]
        public void E13_TypeChecks()
        {
            // A closed type matches an open generic interface definition; a non-interface type
            // such as string is rejected.
            Assert.True(typeof(List<int>).ImplementsInterface(typeof(IEnumerable<>)));
            Assert.True(typeof(Math).IsStaticClass());
            Assert.Throws<ArgumentException>(() => typeof(List<int>).ImplementsInterface(typeof(string)));
            Assert.Throws<ArgumentNullException>(() => TypeExtensions.ImplementsInterface(null!, typeof(IEnumerable<>)));
        }

        [Fact]
        public void E14_Comparers()
        {
            // Strings are compared by Length, so "ab" (2) versus "c" (1) gives 1, and null sorts
            // before any value.
            var cmp = new PropertySelectorComparer<string, int>(s => s.Length);
            Assert.Equal(1, cmp.Compare("ab", "c"));
            Assert.Equal(-1, cmp.Compare(null, "c"));
            // The arrays are compared element by element, not by reference.
            Assert.True(StructuralEqualityComparer<int[]>.Instance.Equals(new[] { 1, 2 }, new[] { 1, 2 }));
            // Hash agrees with the comparer's equality
            Assert.Contains("A", new HashSet<string>(new ComparerEqualityComparer<string>(StringComparer.OrdinalIgnoreCase)) { "a" });
        }

        [Fact]
        public void E14_Comparers_Mistakes()
        {
            Assert.Throws<ArgumentNullException>(() => new ComparerEqualityComparer<string>(null!));
            Assert.Throws<ArgumentNullException>(() => new PropertySelectorComparer<string, int>(null!));
            // A default EnumerableWithLength was never constructed, and EnsureThisIsNotDefault
            // reports that as InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => default(EnumerableWithLength<int>).EnsureThisIsNotDefault(1));
        }

        [Fact]
        public void E15_HashCode()
        {
            // Combine is deterministic and sensitive to both the order and the values of its
            // arguments; null is expected to hash like 0.
            Assert.Equal(MHashCode.Combine(1, 2), MHashCode.Combine(1, 2));
            Assert.NotEqual(MHashCode.Combine(1, 2), MHashCode.Combine(2, 1));
            Assert.NotEqual(MHashCode.Combine(1, 2), MHashCode.Combine(1, 3));
            Assert.Equal(MHashCode.Combine(0), MHashCode.Combine<string?>(null));
        }

        [Fact]
        public void E16_Tuples()
        {
            // Concatenating a 3-tuple with a 2-tuple gives one flat 5-tuple; Tuple.Concat appends
            // a single item as a third element.
            Assert.Equal((1, 2, 3, 4, 5), (1, 2, 3).Concat((4, 5)));
            Assert.Equal(Tuple.Create(1, 2, 3), Tuple.Create(1, 2).Concat(3));
            Assert.Equal(new KeyValuePair<int, string>(1, "a"), (1, "a").ToKvp());
            Assert.Equal(new Dictionary<int, string> { [1] = "a" }, MeldanorTupleExtensions.ToDictionary(new[] { (1, "a") }));
            Assert.Throws<ArgumentNullException>(() => ((Tuple<int, int>)null!).Concat(3));
            Assert.Throws<ArgumentNullException>(() => MeldanorTupleExtensions.ToDictionary((IEnumerable<(int, string)>)null!));
            // ToList enumerates the result, so the null selector is detected whether the check
            // runs at call time or during enumeration.
            Assert.Throws<ArgumentNullException>(() => new[] { 1 }.SelectTupleConcat((Func<int, int>)null!).ToList());
        }

        [Fact]
        public void E17_SequenceStats()
        {
            // The result is (count, sum as long, min, max, average): 3, 6, 1, 3 and 2.0. An empty
            // sequence gives zero count and sum and null statistics.
            Assert.Equal((3, 6L, (int?)1, (int?)3, (double?)2.0), new[] { 3, 1, 2 }.AggregateStock());
            Assert.Equal((0, 0L, (int?)null, (int?)null, (double?)null), Array.Empty<int>().AggregateStock());
            // The filter keeps 2 and 4, and the projection turns them into 20 and 40.
            Assert.Equal(new List<int> { 20, 40 }, new[] { 1, 2, 3, 4 }.ToList(x => x % 2 == 0, x => x * 10));
            Assert.Equal(3, new[] { 1, 2, 3 }.WithLength(3).Count);
        }

        [Fact]
        public void E17_SequenceStats_Mistakes()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => new[] { 1 }.ToList(-1));
            // Claiming a length of 4 for 3 elements is rejected, naming count.
            Assert.Equal("count", Assert.Throws<ArgumentOutOfRangeException>(() => new[] { 1, 2, 3 }.WithLength(4)).ParamName);
            Assert.Throws<ArgumentException>(() => Array.Empty<int>().ToNonEmptyList());
        }

        [Fact]
        public void E18_RangesAndTrees()
        {
            // The inclusive variant counts down when start exceeds end; Range(-3) yields three
            // values from 0 downward; Range(2, 5, 2) yields five values stepping by 2.
            Assert.Equal(new[] { 5, 4, 3, 2 }, Enumerable2.RangeBetweenInclusive(5, 2));
            Assert.Equal(new[] { 0, -1, -2 }, Enumerable2.Range(-3));
            Assert.Equal(new[] { 2, 4, 6, 8, 10 }, Enumerable2.Range(2, 5, 2));
            // Nodes below 4 have children 2n and 2n+1, and the rest are leaves. BFS therefore
            // visits level by level, 1 to 7, while DFS goes pre-order: 1, 2, 4, 5, 3, 6, 7.
            Func<int, IEnumerable<int>?> children = n => n < 4 ? new[] { 2 * n, 2 * n + 1 } : null;
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, Enumerable2.FlattenBfs(1, children));
            Assert.Equal(new[] { 1, 2, 4, 5, 3, 6, 7 }, Enumerable2.FlattenDfs(1, children));
            // Every subset of {1, 2} is ORed together, in the order shown. An empty input still
            // yields the empty combination, 0.
            Assert.Equal(new long[] { 1, 3, 0, 2 }, Enumerable2.EnumerateBitwiseOrCombinations(new long[] { 1, 2 }));
            Assert.Equal(new long[] { 0 }, Enumerable2.EnumerateBitwiseOrCombinations(Array.Empty<long>()));
        }

        [Fact]
        public void E18_RangesAndTrees_Mistakes()
        {
            // Unlike RangeBetweenInclusive, RangeBetween is expected to reject start > end.
            Assert.Throws<ArgumentOutOfRangeException>(() => Enumerable2.RangeBetween(5, 2).ToList());
            Assert.Throws<ArgumentNullException>(() => Enumerable2.FlattenDfs<string>(null!, s => null).ToList());
        }

        [Fact]
        public void E19_ToListDictionary()
        {
            // Items are grouped by their first character, and input order is kept within each
            // list.
            var d = new[] { "apple", "avocado", "banana" }.ToListDictionary(s => s[0]);
            Assert.Equal(new[] { "apple", "avocado" }, d['a']);
            Assert.Equal(new[] { "banana" }, d['b']);
            Assert.Throws<ArgumentNullException>(() => EnumerableDictionaryExtensions.ToReadOnlyList<int>(null!));
        }

        [Fact]
        public void E20_GenericIL()
        {
            // CreateValueCast reinterprets a value of equal size, so A = 7 reads back as B = 7;
            // for a size mismatch it throws when the cast is created.
            Assert.Equal(5, Integer.Add(2, 3));
            Assert.Equal(7, GenericsIL.CreateValueCast<IntBox1, IntBox2>()(new IntBox1 { A = 7 }).B);
            Assert.Throws<InvalidOperationException>(() => GenericsIL.CreateValueCast<IntBox1, LongBox>());
        }

        [Fact]
        public void E21_BuildInfo()
        {
            // The generated build constants are compared with exact commit, branch and tag
            // strings, so the result depends on the checkout being built.
            Assert.Equal("bdbfaba", ThisAssembly.Git.Commit);
            Assert.Equal("master", ThisAssembly.Git.Branch);
            Assert.Equal("version/v37.0.0-5-gbdbfaba9", ThisAssembly.Git.Tag);
        }
    }
}
