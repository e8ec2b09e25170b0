/*
 * Tests the string helpers: title casing with exception tables, case joiners, placeholder
 * templates, plural formatting, column alignment, StringBuilder and TextWriter helpers, splitting,
 * whole-word search, substrings, line endings, natural sorting, regex shortcuts, invariant
 * formatting, and the indented and HTML writers. Each test pairs expected outputs with calls that
 * must throw, so argument checks are covered next to normal results. The regex test class is
 * placed in its own xUnit collection with parallelization disabled. xUnit then runs it apart from
 * other collections, so its 1030 pattern calls do not overlap other tests.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Meldanor.Utility;
using Meldanor.Utility.CaseExceptions;
using Meldanor.Utility.IO;

namespace Meldanor.Utility.Tests
{
    public class CTests
    {
        /// <summary>
        /// Sets NewLine to "\n" so the expected strings in the writer tests do not depend on the
        /// platform's Environment.NewLine.
        /// </summary>
        private static StringWriter LfWriter() => new StringWriter { NewLine = "\n" };

        [Fact]
        public void C1_ToTitleCase2()
        {
            // Minor words ("of", "the") stay lower case except at the start, where "the" becomes
            // "The".
            Assert.Equal("The Lord of the Rings", "the lord of the rings".ToTitleCase2());
            // Names with an apostrophe are cased on both sides, giving "McDonald's" and
            // "O'Connor", while "and" stays lower case.
            Assert.Equal("McDonald's Farm and O'Connor", "mcdonald's farm and o'connor".ToTitleCase2());
            // With ApaOnlySortable, an article moved behind a trailing comma is capitalised as if
            // it still began the title: ", the" becomes ", The".
            Assert.Equal("Tales of, The", "tales of, the".ToTitleCase2(ENUSTitleCaseExceptions.ApaOnlySortable, CultureInfo.InvariantCulture));
            // With plain ApaOnly the same moved article is treated as an ordinary minor word and
            // stays "the".
            Assert.Equal("Lord of the Rings, the", "lord of the rings, the".ToTitleCase2(ENUSTitleCaseExceptions.ApaOnly, CultureInfo.InvariantCulture));
            Assert.Throws<ArgumentNullException>(() => ((string)null!).ToTitleCase2());
            // The exception table is passed as plain null while the culture carries null!, so the
            // culture is the argument whose absence raises the ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => "a".ToTitleCase2(null, null!));
        }

        [Fact]
        public void C1_S1_WordAfterStopIsCapitalised()
        {
            // A minor word right after sentence-ending punctuation is capitalised: "hello. the
            // end" gives "The" after the full stop.
            Assert.Equal("Hello. The End", "hello. the end".ToTitleCase2());
            // The same holds after "?" and after a full stop inside the title, so both "an" and
            // "a" become capitalised.
            Assert.Equal("What? An End. A Start", "what? an end. a start".ToTitleCase2());
        }

        [Fact]
        public void C2_TitleCaseTables()
        {
            var names = ENUSTitleCaseExceptions.GetNamesDictionary();
            // The names table is keyed by the lower-case form with the apostrophe removed, and the
            // value carries the display form.
            Assert.Equal("O'Connor", names["oconnor"]);
            Assert.Equal("III", names["iii"]);
            Assert.Throws<ArgumentNullException>(() => ApaTitleCaseExceptions.AddApaTitleCaseExceptions(null!));
        }

        [Fact]
        public void C3_PascalCaseExceptionsAndJoiners()
        {
            // Offset 1 and length 2 select the slice "ID" of "xID"; the DotNet table excepts it
            // and returns the casing "Id" through the out argument.
            Assert.True(PascalCaseExceptions.DotNet.IsExcepted("xID", 1, 2, out var c));
            Assert.Equal("Id", c);
            // Passing false gives all-lower-case parts, while the kebab joiner below keeps the
            // casing the parts came in with.
            Assert.Equal("foo_bar", new[] { "Foo", "Bar" }.JoinSnakeCase(false));
            Assert.Equal("Foo-Bar", new[] { "Foo", "Bar" }.JoinKebabCase());
            Assert.Equal("helloWorld", new[] { "hello", "world" }.JoinCamelCase());
            // The two-letter parts are cased from the exception table: "io" becomes "IO" but "id"
            // becomes "Id", so a plain capitalise-first rule would get one of them wrong.
            Assert.Equal("FileIO", new[] { "file", "io" }.JoinPascalCase(PascalCaseExceptions.DotNet, TwoLetterCasing.UseExceptions, false));
            Assert.Equal("UserId", new[] { "user", "id" }.JoinPascalCase(PascalCaseExceptions.DotNet, TwoLetterCasing.UseExceptions, false));
            // The overload without arguments gives the same "FileIO" as the explicit DotNet and
            // UseExceptions call above.
            Assert.Equal("FileIO", new[] { "file", "io" }.JoinPascalCase());
            Assert.Throws<ArgumentNullException>(() => ((string[])null!).JoinSnakeCase());
        }

        [Fact]
        public void C4_JoinPresent()
        {
            // Entries are trimmed and null entries are skipped, so " a ", null and "c" join as "a,
            // c" with no empty slot.
            Assert.Equal("a, c", StringJoiner.JoinPresent(", ", " a ", null, "c"));
            Assert.Equal("\"a\", \"b\"", new StringJoinOptions(new[] { "a", "b" }).QuotedCommaSpace());
            Assert.Throws<ArgumentNullException>(() => new StringJoinOptions(null!));
        }

        [Fact]
        public void C5_StringJoinFmt()
        {
            // Each element goes through the selector first, then the "<{0}>" format, then the
            // join, and the prefix and suffix wrap the result: 1, 2, 3 become 2, 4, 6, giving
            // "[<2>, <4>, <6>]".
            Assert.Equal("[<2>, <4>, <6>]", new[] { 1, 2, 3 }.StringJoinFmtInv(", ", "<{0}>", x => x * 2, "[", "]"));
            // The overload that takes an argument count and an array-filling delegate rejects a
            // count of -1.
            Assert.Throws<ArgumentOutOfRangeException>(() => new[] { 1 }.StringJoinFmtInv(", ", "{0}", -1, (x, a) => a[0] = x));
            Assert.Throws<ArgumentNullException>(() => ((int[])null!).StringJoinFmtInv(", ", "{0}", x => x));
        }

        [Fact]
        public void C6_FormatPlaceholders()
        {
            var values = new Dictionary<string, string> { ["name"] = "World" };
            // "<name>" is replaced from the dictionary, while a doubled "<<" is an escape for one
            // literal "<", so "<<x" is written as "<x".
            Assert.Equal("Hello World! <x", "Hello <name>! <<x".FormatPlaceholders(false, false, (IReadOnlyDictionary<string, string>)values));
            // A placeholder missing from the dictionary surfaces as the dictionary's
            // KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => "<nope>".FormatPlaceholders(false, false, (IReadOnlyDictionary<string, string>)values));
            // A callback that returns null for a placeholder is an InvalidOperationException
            // rather than an empty insert.
            Assert.Throws<InvalidOperationException>(() => "<n>".FormatPlaceholders(false, _ => null));
            // An opening "<" with no closing ">" before the end of the text is a FormatException.
            Assert.Throws<FormatException>(() => "x <a".FormatPlaceholders(false, _ => "v"));
        }

        [Fact]
        public async Task C7_PlaceholderNodes()
        {
            // "<?n>" opens a section written only when n has a value, "<!n>" one written only when
            // it has none, "</>" closes the nearest section, and "<n>" inserts the value.
            const string template = "Hi <?n>dear <n></><!n>stranger</>";
            // A value of "Bob" selects the "?n" branch, which writes "dear " and then the value,
            // while the "!n" branch drops out.
            Assert.Equal("Hi dear Bob", template.FormatPlaceholderNodes(_ => "Bob"));
            // A null value selects the "!n" branch only, giving "stranger".
            Assert.Equal("Hi stranger", PlaceholderNode.Read(template, '<', '>').Write(_ => null));
            // A closing tag must be the bare "</>"; a named close such as "</x>" is rejected.
            Assert.Throws<FormatException>(() => PlaceholderNode.Read("a</x>", '<', '>'));
            // A "</>" with no open section is rejected too.
            Assert.Throws<FormatException>(() => PlaceholderNode.Read("a</>b", '<', '>'));
            Assert.Throws<ArgumentNullException>(() => PlaceholderNode.Read(template, '<', '>').Write(null!, _ => "v"));

            // WriteAsync treats an empty value as not set, like Write.
            var node = PlaceholderNode.Read("A<?x>[x=<x>]</>B", '<', '>');
            // The empty string counts as no value, so the whole "?x" section, brackets included,
            // is dropped and only "A" and "B" remain.
            Assert.Equal("AB", node.Write(_ => ""));
            var sw = new StringWriter();
            await node.WriteAsync(sw, _ => "");
            Assert.Equal("AB", sw.ToString());
        }

        [Fact]
        public void C8_PluralFormatProvider()
        {
            var p = new PluralFormatProvider(CultureInfo.InvariantCulture);
            // The format is a number format followed by singular and plural words; 3 picks the
            // plural, giving "3 items".
            Assert.Equal("3 items", string.Format(p, "{0:N0;item;items}", 3));
            Assert.Equal("1 item", string.Format(p, "{0:N0;item;items}", 1));
            // With four parts the second one is the text for zero, and it replaces the whole
            // output, so 0 gives "none" with no number.
            Assert.Equal("none", string.Format(p, "{0:0;none;item;items}", 0));
            // A single word after the number format is a FormatException when the plural form is
            // needed.
            Assert.Throws<FormatException>(() => string.Format(p, "{0:0;item}", 2));
        }

        [Fact]
        public void C9_AlignLines()
        {
            // The "¦" marks the column to align; text before it is padded to the longest prefix
            // ("ccc", 3 chars), so "a" gets two spaces, and the marker is removed.
            Assert.Equal("a  =1\nccc=2", "a¦=1\nccc¦=2".AlignLines(lineSeparator: LineSeparator.AlwaysLF));
            // With keepAlignChar the marker is kept after the padding.
            Assert.Equal("a  ¦=1\nccc¦=2", "a¦=1\nccc¦=2".AlignLines(keepAlignChar: true, lineSeparator: LineSeparator.AlwaysLF));
            // The two overloads handle null differently: a null StringBuilder throws, while a null
            // string returns null.
            Assert.Throws<ArgumentNullException>(() => ((StringBuilder)null!).AlignLines());
            Assert.Null(((string)null!).AlignLines());
        }

        [Fact]
        public void C10_StringBuilderExtensions()
        {
            // Only the trailing whitespace goes; the inner space stays.
            Assert.Equal("hello world", new StringBuilder("hello world  ").TrimEnd().ToString());
            Assert.True(new StringBuilder("abc").EndsWith("BC", true));
            var sb = new StringBuilder();
            var i = 0;
            // AppendCommaSpace writes nothing while the counter is 0 and ", " after that, and it
            // advances the counter through ref, so the separator falls only between items.
            foreach (var s in new[] { "x", "y", "z" })
                sb.AppendCommaSpace(ref i).Append(s);
            Assert.Equal("x, y, z", sb.ToString());
            // The search starts at index 3 and covers 2 chars, so the first 'l' at index 2 is
            // skipped and the one at index 3 is found.
            Assert.Equal(3, new StringBuilder("hello").IndexOf('l', 3, 2));
            // An empty suffix is rejected rather than treated as a match.
            Assert.Throws<ArgumentException>(() => new StringBuilder("abc").EndsWith(""));
            Assert.Throws<ArgumentNullException>(() => ((StringBuilder)null!).TrimEnd());
        }

        [Fact]
        public void C10_S9_S10_IntMinValueAndEmptyIndexOf()
        {
#pragma warning disable CS0618
            // int.MinValue has no positive counterpart in int, so the test checks that the full
            // digit string with its sign is written.
            Assert.Equal("-2147483648", new StringBuilder().AppendIntegerFastBase10(int.MinValue).ToString());
#pragma warning restore CS0618
            // An empty builder gives -1 for any char.
            Assert.Equal(-1, new StringBuilder().IndexOf('x'));
        }

        /// <summary>
        /// Builds a 100-char builder from five 20-char runs of 'a' to 'e', starting from capacity
        /// 16, so the test below has a builder whose text is spread over several chunks.
        /// </summary>
        private static StringBuilder FiveChunks()
        {
            var sb = new StringBuilder(16);
            for (var i = 0; i < 5; i++)
                sb.Append(new string((char)('a' + i), 20));
            return sb;
        }

        [Fact]
        public void C11_StringBuilderChunks()
        {
            var sb = FiveChunks();
            Assert.True(StringBuilderChunksExtensions.CanGetChunks);
            // The count, the array and the back-to-front enumeration must all agree on the same
            // four chunks.
            Assert.Equal(4, sb.GetChunkCount());
            Assert.Equal(4, sb.GetChunks2().Length);
            var n = 0;
            foreach (var _ in sb.GetChunksBackToFront())
                n++;
            Assert.Equal(4, n);
            // Copying 30 chars from offset 15 crosses a chunk boundary, and the result must match
            // ToString(15, 30) on the source.
            Assert.Equal(sb.ToString(15, 30), StringBuilderFastAppendExtensions.Append(new StringBuilder(), sb, 15, 30).ToString());
            // Offset 90 plus 30 chars passes the 100-char length, so the range is rejected.
            Assert.Throws<ArgumentOutOfRangeException>(() => StringBuilderFastAppendExtensions.Append(new StringBuilder(), sb, 90, 30));
        }

        [Fact]
        public void C12_Split()
        {
            // Double quotes group a term and are removed from it.
            Assert.Equal(new[] { "say", "hello world", "now" }, "say \"hello world\" now".SplitTerms());
            // SplitTerms2 reads a doubled quote inside a quoted term as one literal quote, so the
            // middle term keeps its inner quotes around "hi".
            Assert.Equal(new[] { "x", "say \"hi\"", "y" }, "x \"say \"\"hi\"\"\" y".SplitTerms2());
            // Both "\r\n" and "\n" end a line, and the empty line between "b" and "c" is dropped.
            Assert.Equal(new[] { "a", "b", "c" }, "a\r\nb\n\nc".SplitLines());
            // SplitOnWhiteSpace throws on null, while SplitTerms2 below returns an empty result.
            Assert.Throws<ArgumentNullException>(() => ((string)null!).SplitOnWhiteSpace());
            Assert.Empty(((string)null!).SplitTerms2());
        }

        [Fact]
        public void C12_S4_S5_SplitOnCommas()
        {
            // Splitting on commas only keeps the space inside "a b".
            Assert.Equal(new[] { "a b" }, "a b".SplitTerms2(SplitOn.Commas));
            Assert.Equal(new[] { "a", "b" }, "a, b".SplitTerms2(SplitOn.WhiteSpaceAndCommas));
            // With commas only, the space after the comma is trimmed but the one inside the first
            // term is kept.
            Assert.Equal(new[] { "a b", "c" }, "a b, c".SplitTerms2(SplitOn.Commas));
        }

        [Fact]
        public void C13_Words()
        {
            // Only whole words match: the "cat" inside "concatenate" is not counted.
            Assert.True("concatenate the cat".ContainsWordOrd("cat"));
            Assert.False("concatenate".ContainsWordOrd("cat"));
            // Starting at index 4 skips the first "cat"; the result, 8, is counted from the start
            // of the string.
            Assert.Equal(8, "cat dog cat".IndexOfWord("cat", Delimiters.Default, StringComparison.Ordinal, 4));
            Assert.Throws<ArgumentException>(() => "cat".ContainsWordOrd(""));
            // Under NonWord | Unicode the characters on either side of "cat" are accepted as
            // boundaries, so the match at index 2 is found.
            Assert.Equal(2, "a\u0903cat\u20DD".IndexOfWord("cat", Delimiters.NonWord | Delimiters.Unicode, StringComparison.Ordinal, 0));
        }

        [Fact]
        public void C13_S3_RegexIndexIsAbsolute()
        {
            // In regex word-boundary mode the result is also absolute: starting at 4 still reports
            // 8, not 4.
            Assert.Equal(8, "cat dog cat".IndexOfWord("cat", Delimiters.UseRegexWordBoundary, StringComparison.Ordinal, 4));
            // The range overload with ';' as an extra delimiter finds "cat" between the semicolons
            // at index 3.
            Assert.Equal(3, "xx;cat;".IndexOfWord("cat", Delimiters.UseRegexWordBoundary | Delimiters.Unicode, 0, 7, StringComparison.Ordinal, ';'));
        }

        [Fact]
        public void C14_Substrings()
        {
            Assert.Equal("b", "a[b]c".GetSubstringBetween("[", "]"));
            Assert.Equal("ell", "Hello".Mid(1, 3));
            // A negative length counts back from the start: Mid(3, -2) takes the two chars before
            // index 3, at 1 and 2, giving "el".
            Assert.Equal("el", "Hello".Mid(3, -2));
            // A length beyond the end gives the whole string rather than throwing.
            Assert.Equal("Hello", "Hello".Left(10));
            // SubstringEquals throws when the compared text would run past the end, instead of
            // returning false.
            Assert.Throws<ArgumentOutOfRangeException>(() => "Hello".SubstringEquals(3, "lo!"));
            // Mid clamps the length: from index 3 only "lo" remains.
            Assert.Equal("lo", "Hello".Mid(3, 10));
            // A start past the end of an empty string gives an empty result.
            Assert.Equal("", "".Mid(2, 3));
        }

        [Fact]
        public void C15_NormalizeLineEndings()
        {
            // The default target is "\r\n", and every kind of ending ("\n", "\r\n", lone "\r") is
            // converted to it.
            Assert.Equal("a\r\nb\r\nc\r\nd", "a\nb\r\nc\rd".NormalizeLineEndings());
            Assert.Equal("a\nb\nc\nd", "a\nb\r\nc\rd".NormalizeLineEndings("\n"));
            // "\r\n" is counted as one CRLF, not as a CR plus an LF, so each kind counts once: (1,
            // 1, 1).
            StringNormalizingExtensions.GetLineEndingsCounts("a\nb\r\nc\rd", out var cr, out var lf, out var crlf);
            Assert.Equal((1, 1, 1), (cr, lf, crlf));
            Assert.Throws<ArgumentNullException>(() => "a".NormalizeLineEndings(null!));
        }

        [Fact]
        public void C16_StringPatternComparer()
        {
            var names = new List<string> { "file10", "file9", "file1", "File2" };
            // Digit runs compare by numeric value, so "file9" comes before "file10", and case is
            // ignored, so "File2" sorts between "file1" and "file9".
            names.Sort(StringPatternComparer.OrdinalIgnoreCase);
            Assert.Equal(new[] { "file1", "File2", "file9", "file10" }, names);
            names.Sort(StringPatternComparer.Ordinal);
            // With ordinal comparison an upper-case 'F' sorts before every lower-case 'f', so
            // "File2" comes first.
            Assert.Equal("File2", names[0]);
            Assert.Throws<ArgumentNullException>(() => new StringPatternComparer(null!, true));
        }

        [Fact]
        public void C17_Regex()
        {
            Assert.True("abc123".IsMatch(@"\d", out var m));
            // The out value holds every match, three digits in "abc123", not just the first one.
            Assert.Equal(3, m.Count);
            // "\d+" treats "22" as one match, so it is replaced by a single "#".
            Assert.Equal("a#b#", "a1b22".Replace(@"\d+", "#", RegexOptions.None));
            Assert.Throws<ArgumentNullException>(() => ((string)null!).IsMatch("a"));
        }

        [Fact]
        public void C18_Format()
        {
            // The culture's default date-time pattern gives an ISO 8601-style date and time, with
            // a space between them.
            Assert.Equal("2024-03-05 14:07:09", new DateTime(2024, 3, 5, 14, 7, 9).ToString(CultureInfo2.InvariantCultureWithIso8601));
            Assert.Equal("3.50", 3.5m.FmtInv("F2"));
            // FmtQInv wraps the formatted value in double quotes, but a null comes out as the bare
            // word "null".
            Assert.Equal("\"3.50\"", ((decimal?)3.5m).FmtQInv("F2"));
            Assert.Equal("null", ((decimal?)null).FmtQInv("F2"));
            // The string is used as a composite format, so the unclosed "{0" throws.
            Assert.Throws<FormatException>(() => "{0".FmtInv(1));
        }

        [Fact]
        public void C19_IndentedTextWriter()
        {
            var sw = LfWriter();
            // The arguments give the indent unit "  " and a starting depth of 1, so each line
            // begins with two spaces.
            using (var w = new IndentedTextWriter<StringWriter>(sw, true, "  ", 1))
            {
                w.WriteLine("first");
                // IncrementDepth returns a disposable that raises the depth by one until it is
                // disposed, so "back" returns to the depth before "inner".
                using (w.IncrementDepth())
                    w.WriteLine("inner");
                w.WriteLine("back");
            }
            Assert.Equal("  first\n    inner\n  back\n", sw.ToString());

            var sw2 = LfWriter();
            var w2 = IndentedTextWriter.New(sw2, true);
            w2.Indent = 1;
            // SkipNullEmpty drops the blank middle line, and the writer from New indents with a
            // tab.
            w2.WriteIndentedLines("x\n\ny", EmptyLines.SkipNullEmpty);
            Assert.Equal("\tx\n\ty\n", sw2.ToString());

            var sw3 = LfWriter();
            var w3 = new IndentedTextWriter<StringWriter>(sw3, true, "\t", 1);
            w3.Write("a");
            // WriteLineWithoutIndent finishes the current line "\ta" without adding indent, and
            // the next WriteLine is indented again.
            w3.WriteLineWithoutIndent("b");
            w3.WriteLine("c");
            w3.Write("d");
            // The async variant behaves the same way: it ends the "\td" line, and Wait blocks
            // until it is done.
            w3.WriteLineWithoutIndentAsync().Wait();
            w3.WriteLine("e");
            Assert.Equal("\tab\n\tc\n\td\n\te\n", sw3.ToString());

            Assert.Throws<ArgumentNullException>(() => new IndentedTextWriter<StringWriter>(sw, true, null!));
            // An indent of uint.MaxValue is rejected by the Indent setter.
            Assert.Throws<ArgumentOutOfRangeException>(() => w2.Indent = uint.MaxValue);
            Assert.Throws<ArgumentNullException>(() => ProxyTextWriter.New<StringWriter>(null!));
        }

        [Fact]
        public void C19_S11_S12_IndentIsWritten()
        {
            var sw = LfWriter();
            // The indent is written before the very first text, so "->" leads the first line.
            new IndentedTextWriter<StringWriter>(sw, true, "->", 1).WriteLine("first");
            Assert.Equal("->first\n", sw.ToString());

            var sw2 = LfWriter();
            var w = new IndentedTextWriter<StringWriter>(sw2, true, "  ", 2);
            w.WriteLine("a");
            // A value written at the start of a line gets the indent too: depth 2 with "  " gives
            // four spaces before "7".
            w.Write(7u);
            w.WriteLine();
            Assert.Equal("    a\n    7\n", sw2.ToString());
        }

        /// <summary>
        /// Minimal IHtmlWriter that appends to a StringBuilder and HTML-encodes text and attribute
        /// values with WebUtility.HtmlEncode, so the tests can read the output.
        /// </summary>
        private sealed class TestHtmlWriter : IHtmlWriter
        {
            public StringBuilder Sb { get; } = new StringBuilder();
            public void WriteOpenStartTag(string tagName) => Sb.Append('<').Append(tagName);
            public void WriteAttribute(string name, string value) => Sb.Append(' ').Append(name).Append("=\"").Append(WebUtility.HtmlEncode(value)).Append('"');
            public void WriteRaw(char value) => Sb.Append(value);
            public void WriteRaw(string value) => Sb.Append(value);
            public void WriteEncoded(string text) => Sb.Append(WebUtility.HtmlEncode(text));
            public void WriteEndTag(string tagName) => Sb.Append("</").Append(tagName).Append('>');
        }

        [Fact]
        public void C20_HtmlWriterExtensions()
        {
            var w = new TestHtmlWriter();
            // Attributes are passed as name and value tuples, and the element text is encoded:
            // "a<b" is written as "a&lt;b".
            w.WriteTextElement("p", "a<b", ("class", "x"));
            Assert.Equal("<p class=\"x\">a&lt;b</p>", w.Sb.ToString());
            var br = new TestHtmlWriter();
            br.WriteSelfClosingElement("br");
            Assert.Equal("<br />", br.Sb.ToString());
            // A whitespace-only tag name is reported as an ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => w.WriteTextElement(" ", "t"));
        }

        [Fact]
        public void C21_TextWriterWritePart()
        {
            var sw = new StringWriter();
            // Writes "abcdef" from index 1 for 2 chars, which is "bc"; the null call with zero
            // length writes nothing.
            TextWriterExtensions.Write(sw, "abcdef", 1, 2);
            TextWriterExtensions.Write(sw, null, 0, 0);
            Assert.Equal("bc", sw.ToString());
            // Index 6 is the end of the string, so even one char is out of range.
            Assert.Throws<ArgumentOutOfRangeException>(() => TextWriterExtensions.Write(sw, "abcdef", 6, 1));
            Assert.Throws<ArgumentNullException>(() => TextWriterExtensions.Write(null!, "a", 0, 1));
        }

        [Fact]
        public void C22_ShortStringTests()
        {
            var secure = new SecureString();
            secure.AppendChar('p');
            secure.AppendChar('w');
            Assert.Equal("pw", secure.ToInsecureString());
            // A string of spaces only counts as not set.
            Assert.False("  ".IsSet());
            Assert.True("abc".EqualsOrdinalCI("ABC"));
            Assert.Throws<ArgumentNullException>(() => ((SecureString)null!).ToInsecureString());
        }
    }

    [CollectionDefinition(nameof(CompiledRegexCacheCollection), DisableParallelization = true)]
    public class CompiledRegexCacheCollection
    {
    }

    [Collection(nameof(CompiledRegexCacheCollection))]
    public class CTestsRegexCache
    {
        [Fact]
        public void C17_S8_FullCacheFallsBackToNewRegex()
        {
            // Uses 1030 distinct patterns, each built from "zz" and a counter; none of them
            // matches "a".
            for (var i = 0; i < 1030; i++)
                "a".IsMatch("zz" + i.ToString(CultureInfo.InvariantCulture));
            // A further new pattern must still give a correct result after all those patterns have
            // been used.
            Assert.False("a".IsMatch("zz9999"));
        }
    }
}
