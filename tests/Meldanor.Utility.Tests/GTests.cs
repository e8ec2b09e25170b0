/*
 * xUnit tests that pin the observable behaviour of the Meldanor.Utility helpers. Each test calls
 * one group of helpers, checks exact outputs, and then checks that bad arguments throw the
 * expected exception types. The groups are HTTP headers and basic auth, URL building, stream
 * hashing and reading, writers, directories, exceptions, tasks, secure strings and encodings.
 * Tests that touch the file system or the environment create their own temporary directory or
 * variable and remove it in a finally block. No state is shared between tests except the two
 * static helpers.
 */
using System.ComponentModel;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Meldanor.Utility;
using Meldanor.Utility.IO;

namespace Meldanor.Utility.Tests
{
    public class GTests
    {
        /// <summary>
        /// Expected multi-line strings are built with the platform newline, so the header,
        /// exception and writer assertions pass on both Windows and Unix line endings.
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        /// <summary>
        /// ASCII gives one byte per character, so for example Bytes("abc") is a 3-byte stream,
        /// which the length checks in the hashing and reading tests rely on.
        /// </summary>
        private static MemoryStream Bytes(string s) => new MemoryStream(Encoding.ASCII.GetBytes(s));

        /// <summary>
        /// Uses the well-known Aladdin example, so the Base64 parameter can be compared with a
        /// fixed string. It then checks that the header form is the same parameter prefixed by the
        /// scheme name "Basic".
        /// </summary>
        [Fact]
        public void G1_BasicAuth()
        {
            string p = HttpClientExtensions.CreateHttpBasicAuthenticationHeaderParameter("Aladdin", "open sesame", BasicAuthenticationEncoding.Iso88591);
            Assert.Equal("QWxhZGRpbjpvcGVuIHNlc2FtZQ==", p);
            var headers = new HttpRequestMessage().Headers;
            headers.SetHttpBasicAuthenticationHeader("Aladdin", "open sesame", BasicAuthenticationEncoding.Iso88591);
            Assert.Equal("Basic " + p, headers.Authorization!.ToString());

            // The expected tuples show the decoded text splitting at the first colon only: the
            // second case keeps "b:c" as the password. A parameter with no colon yields an empty
            // password, and text that isn't Base64 gives null rather than throwing.
            Assert.Equal(("Aladdin", "open sesame"), HttpClientExtensions.TryDecodeBasicAuthenticationParameter(p, BasicAuthenticationEncoding.Iso88591));
            Assert.Equal(("a", "b:c"), HttpClientExtensions.TryDecodeBasicAuthenticationParameter("YTpiOmM=", Encoding.ASCII));
            Assert.Equal(("abc", ""), HttpClientExtensions.TryDecodeBasicAuthenticationParameter("YWJj", Encoding.ASCII));
            Assert.Null(HttpClientExtensions.TryDecodeBasicAuthenticationParameter("!!!", Encoding.ASCII));
        }

        /// <summary>
        /// A colon in the user name is rejected because decoding splits at the first colon, so such
        /// a name could not round-trip. An undefined enum value (9) and either null argument are
        /// also rejected.
        /// </summary>
        [Fact]
        public void G1_BasicAuth_Mistakes()
        {
            Assert.Throws<ArgumentException>(() => HttpClientExtensions.CreateHttpBasicAuthenticationHeaderParameter("a:b", "p", BasicAuthenticationEncoding.Utf8));
            Assert.Throws<EnumArgumentException<BasicAuthenticationEncoding>>(() => HttpClientExtensions.CreateHttpBasicAuthenticationHeaderParameter("a", "p", (BasicAuthenticationEncoding)9));
            Assert.Throws<ArgumentNullException>(() => HttpClientExtensions.CreateHttpBasicAuthenticationHeaderParameter(null!, "p", BasicAuthenticationEncoding.Utf8));
            Assert.Throws<ArgumentNullException>(() => HttpClientExtensions.CreateHttpBasicAuthenticationHeaderParameter("a", null!, BasicAuthenticationEncoding.Utf8));
        }

        [Fact]
        public void G2_HeaderCollections()
        {
            // Pins the non-public constructors of the header types on the current runtime.
            var request = HttpHeadersFactory.CreateRequestHeaders(new[] { KeyValuePair.Create("Accept", "text/plain"), KeyValuePair.Create("X-A", "1") });
            // Flatten writes one "Name: value" line per header in insertion order, each ending
            // with the platform newline.
            Assert.Equal("Accept: text/plain" + NL + "X-A: 1" + NL, request.Flatten());
            // The second argument supplies the content length when no Content-Length header is
            // present, so the property reports 42 from the delegate.
            Assert.Equal(42, HttpHeadersFactory.CreateContentHeaders(null, () => 42).ContentLength);
            Assert.Empty(HttpHeadersFactory.CreateResponseHeaders(null));
        }

        [Fact]
        public void G2_ContentHeaders_UnsetContentLength_IsNull()
        {
            // An unset ContentLength asked the null parent content (NullReferenceException).
            Assert.Null(HttpHeadersFactory.CreateContentHeaders().ContentLength);
            // With no delegate and no header, ContentLength must be null. A Content-Length header
            // given as the text "5" is parsed into the numeric property.
            Assert.Equal(5, HttpHeadersFactory.CreateContentHeaders(new[] { KeyValuePair.Create("Content-Length", "5") }).ContentLength);
        }

        [Fact]
        public void G3_HeadersAsText()
        {
            // The value q"v contains a double quote, so WriteTo must emit it as a quoted string
            // with the inner quote backslash-escaped. The plain value is written unchanged.
            var headers = HttpHeadersFactory.CreateRequestHeaders(new[] { KeyValuePair.Create("X-A", "q\"v"), KeyValuePair.Create("X-B", "plain") });
            var writer = new StringWriter();
            headers.WriteTo(writer);
            Assert.Equal("X-A: \"q\\\"v\"" + NL + "X-B: plain" + NL, writer.ToString());

            Assert.Throws<ArgumentNullException>(() => ((HttpHeaders)null!).Flatten());
            Assert.Throws<ArgumentNullException>(() => headers.WriteTo(null!));
        }

        [Fact]
        public void G4_ResponseStreamWrapper()
        {
            // The wrapper owns all three objects passed to it. Reads go to the inner stream, so
            // the first byte read is 1.
            var inner = new MemoryStream(new byte[] { 1, 2, 3 });
            var response = new HttpResponseMessage { Content = new StringContent("x") };
            var client = new HttpClient();
            var wrapper = new HttpResponseStreamWrapper(client, response, inner);
            Assert.Same(response, wrapper.Response);
            Assert.Equal(1, wrapper.ReadByte());

            // One Dispose must release the inner stream, the response content and the client
            // together; each check below probes one of them.
            wrapper.Dispose();
            Assert.False(inner.CanRead);
            Assert.Throws<ObjectDisposedException>(() => response.Content.ReadAsStream());
            Assert.Throws<ObjectDisposedException>(() => client.CancelPendingRequests());

            // The two-argument constructor, without a client, still rejects a null response.
            Assert.Throws<ArgumentNullException>(() => new HttpResponseStreamWrapper(null!, new MemoryStream()));
        }

#pragma warning disable SYSLIB0014, CS0618
        /// <summary>
        /// Binding a listener to port 0 lets the OS choose a free port. The number is read back and
        /// the listener stopped, so HttpListener can claim that port for the prefix.
        /// </summary>
        [Fact]
        public void G5_TryGetResponse()
        {
            var portFinder = new TcpListener(IPAddress.Loopback, 0);
            portFinder.Start();
            int port = ((IPEndPoint)portFinder.LocalEndpoint).Port;
            portFinder.Stop();
            string prefix = $"http://127.0.0.1:{port}/";

            using var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            // A background loop answers each request with 404 for "/missing" and 200 otherwise.
            // When the listener is disposed at the end of the test, GetContextAsync throws and the
            // catch ends the loop.
            _ = Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); } catch { return; }
                    context.Response.StatusCode = context.Request.Url!.AbsolutePath == "/missing" ? 404 : 200;
                    context.Response.Close();
                }
            });

            // An HTTP error status still counts as success for TryGetResponse. It returns true,
            // hands back the 404 response, and also reports the WebException with ProtocolError
            // status.
            Assert.True(((HttpWebRequest)WebRequest.Create(prefix + "missing")).TryGetResponse(out var notFound, out var webException));
            using (notFound)
            {
                Assert.Equal(HttpStatusCode.NotFound, notFound.StatusCode);
                Assert.Equal(WebExceptionStatus.ProtocolError, webException!.Status);
            }

            // For a 200 response there is no exception, so the out parameter is reset to null even
            // though it held the earlier exception.
            Assert.True(((HttpWebRequest)WebRequest.Create(prefix + "ok")).TryGetResponse(out var ok, out webException));
            using (ok)
            {
                Assert.Equal(HttpStatusCode.OK, ok.StatusCode);
                Assert.Null(webException);
            }

            // The obsolete single-result form also returns the 404 response instead of throwing.
            using (var obsoleteForm = ((HttpWebRequest)WebRequest.Create(prefix + "missing")).TryGetResponse())
            {
                Assert.Equal(HttpStatusCode.NotFound, obsoleteForm.StatusCode);
            }
        }

        [Fact]
        public void G5_TryGetResponse_NullRequest()
        {
            // On a null request the out-parameter form reports failure with false, while the
            // obsolete form throws ArgumentNullException.
            Assert.False(((HttpWebRequest)null!).TryGetResponse(out _, out _));
            Assert.Throws<ArgumentNullException>(() => ((HttpWebRequest)null!).TryGetResponse());
        }
#pragma warning restore SYSLIB0014, CS0618

        [Fact]
        public void G6_RootRelativeUrls()
        {
            // The added parameter is form-encoded (space becomes '+') and placed after the
            // existing query but before the fragment.
            Assert.Equal("/search?q=1&name=John+Doe#top", new RootRelativeUriBuilder("/search?q=1#top").AddQueryParameter("name", "John Doe").ToString());
            // Built from an absolute Uri, the scheme and host are dropped and the escaped path is
            // kept as is. SetQueryParameter replaces x=1 in place, so y=2 stays second.
            Assert.Equal("/p/a%20b?x=9+9&y=2#f", new RootRelativeUriBuilder(new Uri("https://ex.com/p/a%20b?x=1&y=2#f")).SetQueryParameter("x", "9 9").ToString());
            // ToUri puts the scheme, host and non-default port back in front of the root-relative
            // path.
            Assert.Equal(new Uri("https://ex.com:8443/p"), new RootRelativeUriBuilder("/p").ToUri("https", "ex.com", 8443));
            // ':' and '?' are legal in a query, and ':' in a path and a fragment.
            Assert.Equal("/wiki/Help:Contents?t=10:30&u=a?b#s:1", new RootRelativeUriBuilder(new Uri("https://ex.com/wiki/Help:Contents?t=10:30&u=a?b#s:1")).ToString());
        }

        [Fact]
        public void G6_FragmentBeforeQuestionMark()
        {
            // A '#' before '?' threw ArgumentOutOfRangeException.
            var builder = new RootRelativeUriBuilder("/a#frag?x");
            // Everything after the first '#' is the fragment, so the later '?' belongs to it and
            // the query stays empty. ToString then rebuilds the original text exactly.
            Assert.Equal(("/a", "", "frag?x"), (builder.Path, builder.Query, builder.Fragment));
            Assert.Equal("/a#frag?x", builder.ToString());
            Assert.Equal("/p#f?x", new RootRelativeUriBuilder(new Uri("https://ex.com/p#f?x")).ToString());
        }

        [Fact]
        public void G6_RootRelativeUrls_Mistakes()
        {
            // Each case hits a different check. "%zz" is not a valid escape, a whitespace-only
            // parameter name is refused, and 70000 is above the largest TCP port, 65535.
            Assert.Throws<ArgumentException>(() => new RootRelativeUriBuilder("/a%zz"));
            Assert.Throws<ArgumentException>(() => new RootRelativeUriBuilder("/p").AddQueryParameter(" ", "v"));
            Assert.Throws<ArgumentOutOfRangeException>(() => new RootRelativeUriBuilder("/p").ToUri("https", "ex.com", 70000));
        }

        [Fact]
        public void G7_UrlParameterText()
        {
            // Encoding turns each space into '+' and escapes '%' itself, so the literal "%20"
            // becomes "%2520" and is not read back as a space.
            Assert.Equal("str+with+plus%2520AndPercent+", Uri2.EncodeParameterText("str with plus%20AndPercent "));
            // Decoding accepts both forms of a space: '+' and "%20" each become ' '.
            Assert.Equal("str with plus AndPercent ", Uri2.DecodeParameterText("str+with+plus%20AndPercent%20"));
            var query = new Uri("http://h/p?a=1&b=x%20y").GetQueryParameters();
            Assert.Equal(("1", "x y"), (query["a"], query["b"]));
            Assert.Equal("/p?a=1#z", new Uri("http://h/p?a=1#z").GetAbsolutePathQueryAndFragment());
            Assert.False(Uri2.TryCreateAbsolute("  ", out _));

            // The path, query and fragment can only be taken from an absolute Uri, so a relative
            // one is rejected.
            Assert.Throws<ArgumentException>(() => new Uri("/p", UriKind.Relative).GetAbsolutePathQueryAndFragment());
            Assert.Throws<ArgumentNullException>(() => ((Uri)null!).GetAbsolutePathQueryAndFragment());
        }

        [Fact]
        public async Task G8_HashStream()
        {
            // A fixed hex digest for "abc" checks the stream overload end to end.
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", Convert.ToHexString(Bytes("abc").ComputeHash(SHA256.Create())));
            // The streams are an empty one and two longer zero-filled ones, so the expected value
            // comes from hashing the same bytes in one call. All four entry points, sync and
            // async, with an instance or a factory, must agree with it.
            foreach (int n in new[] { 0, 4096, 5000 })
            {
                byte[] expected = SHA256.HashData(new byte[n]);
                Assert.Equal(expected, new MemoryStream(new byte[n]).ComputeHash(SHA256.Create()));
                Assert.Equal(expected, await new MemoryStream(new byte[n]).ComputeHashAsync(SHA256.Create()));
                Assert.Equal(expected, await new MemoryStream(new byte[n]).ComputeHashAsync(SHA256.Create));
                Assert.Equal(expected, await SHA256.Create().ComputeHashAsync2(new MemoryStream(new byte[n])));
            }

            // A zero buffer size cannot make progress, so it is rejected before any read.
            Assert.Throws<ArgumentOutOfRangeException>(() => Bytes("abc").ComputeHash(SHA256.Create(), bufferSize: 0));
            Assert.Throws<ArgumentNullException>(() => ((Stream)null!).ComputeHash(SHA256.Create()));
        }

        [Fact]
        public void G9_RandomToken()
        {
            // With no argument the token is 12 random bytes. 12 bytes is four 3-byte groups, so
            // the Base64 text is 4 × 4 = 16 characters with no padding.
            string token = CryptoStrings.GetRandomBytesAsBase64();
            Assert.Equal(16, token.Length);
            byte[] bytes = Convert.FromBase64String(token);
            Assert.Equal(12, bytes.Length);
            // The decoded bytes must not contain a zero. Two calls must also give different
            // tokens.
            Assert.DoesNotContain((byte)0, bytes);
            Assert.NotEqual(token, CryptoStrings.GetRandomBytesAsBase64());

            Assert.Throws<ArgumentOutOfRangeException>(() => CryptoStrings.GetRandomBytesAsBase64(-1));
        }

        [Fact]
        public async Task G10_ReadStreams()
        {
            // ReadToEnd and its async form return every byte of the stream.
            Assert.Equal(Encoding.ASCII.GetBytes("abcdef"), Bytes("abcdef").ReadToEnd());
            Assert.Equal(Encoding.ASCII.GetBytes("abcdef"), await Bytes("abcdef").ReadToEndAsync());
            // ReadToFillBuffer keeps reading until the buffer is full or the stream ends. Here the
            // 3-byte stream ends first, so a 4-byte buffer gets 3.
            Assert.Equal(3, Bytes("abc").ReadToFillBuffer(new byte[4], 0));
            Assert.Equal(3, await Bytes("abc").ReadToFillBufferAsync(new byte[4], 0));

            Assert.Throws<ArgumentOutOfRangeException>(() => Bytes("abc").ReadAll(-1));
            // An offset of 4 in a 4-byte buffer leaves no room to read into, so it is rejected as
            // out of range. A negative count to ReadAll is rejected the same way.
            Assert.Throws<ArgumentOutOfRangeException>(() => Bytes("abc").ReadToFillBuffer(new byte[4], 4));
            Assert.Throws<ArgumentNullException>(() => ((Stream)null!).ReadToEnd());
        }

        [Fact]
        public async Task G11_HybridAsyncStreamWriter()
        {
            // Pins StreamWriter's private _charLen/_charPos on the current runtime.
            var streamWriter = new StreamWriter(new MemoryStream(), Encoding.UTF8, 1024);
            // The reported length equals the buffer size passed to the constructor (1024), and the
            // position starts at 0. After writing "abc" the position is 3 because nothing has been
            // flushed.
            Assert.True(streamWriter.TryGetCharBufferInfo(out int length, out int position));
            Assert.Equal((1024, 0), (length, position));
            streamWriter.Write("abc");
            streamWriter.TryGetCharBufferInfo(out _, out position);
            Assert.Equal(3, position);

            var stream = new MemoryStream();
            // Writes, sync or async, stay in the 1024-character buffer, so the stream is still
            // empty until FlushAsync. The BOM-free encoding keeps preamble bytes out of the
            // decoded comparison.
            using var writer = new HybridAsyncStreamWriter(stream, 1024, Encoding2.Utf8NoBom, leaveStreamOpen: true);
            writer.Write("hello ");
            await writer.WriteLineAsync("world");
            Assert.Equal(0, stream.Length);
            await writer.FlushAsync();
            Assert.Equal("hello world" + NL, Encoding.UTF8.GetString(stream.ToArray()));

            Assert.Throws<ArgumentNullException>(() => new HybridAsyncStreamWriter(null!, false));
        }

        [Fact]
        public void G12_DirectoryCheck()
        {
            // Each test run gets a fresh directory under the temp path, deleted recursively in the
            // finally block even when an assertion fails.
            DirectoryInfo temp = Directory.CreateTempSubdirectory();
            try
            {
                string missing = Path.Combine(temp.FullName, "missing");
                Assert.True(DirectoryInfo2.TryGetExtantDirectory(temp.FullName, out _, out _));
                Assert.False(DirectoryInfo2.TryGetExtantDirectory(missing, out _, out string? error));
                Assert.Equal("The specified directory does not exist.", error);
                // The TryNew overload taking a requirement returns a union whose second case
                // carries the same error message as the Try method.
                Assert.Equal("The specified directory does not exist.", DirectoryInfo2.TryNew(missing, DirectoryRequirement.Extant).AsT1.errorMessage);

                string created = Path.Combine(temp.FullName, "new");
                // TryGetOrCreateDirectory succeeds for a missing path by creating it, which the
                // Exists check confirms.
                Assert.True(DirectoryInfo2.TryGetOrCreateDirectory(created, out _, out _));
                Assert.True(Directory.Exists(created));
            }
            finally
            {
                temp.Delete(recursive: true);
            }
        }

        [Fact]
        public void G12_DirectoryCheck_BadPaths()
        {
            // A whitespace-only path is reported as empty. For a path holding a NUL character, the
            // error text is the one DirectoryInfo's own constructor throws.
            Assert.Equal("Provided file name is empty.", DirectoryInfo2.TryNew("  ").AsT1);
            Assert.False(DirectoryInfo2.TryNew("a\0b", DirectoryRequirement.None, out _, out string? error));
            Assert.Equal(Assert.ThrowsAny<ArgumentException>(() => new DirectoryInfo("a\0b")).Message, error);
        }

        [Fact]
        public void G13_CombineAndAncestry()
        {
            var dir = new DirectoryInfo("/base");
            // The leading slash in "/x/y.txt" does not make the path rooted: the file is still
            // placed under /base.
            Assert.Equal(Path.GetFullPath("/base/x/y.txt"), dir.GetFile("/x/y.txt").FullName);
            var a = new DirectoryInfo("/base/a");
            // A grandchild is a descendant but not a child. "/base/ab" is not under "/base/a", so
            // matching works on whole path segments. A directory is not a descendant of itself.
            Assert.True(new FileInfo("/base/a/b/c.txt").IsDescendantOf(a));
            Assert.False(new FileInfo("/base/a/b/c.txt").IsChildOf(a));
            Assert.False(new FileInfo("/base/ab/c.txt").IsDescendantOf(a));
            Assert.False(a.IsDescendantOf(a));

            // Combine needs at least one part, so an empty argument list is an ArgumentException.
            Assert.Throws<ArgumentException>(() => dir.Combine());
            Assert.Throws<ArgumentNullException>(() => ((DirectoryInfo)null!).GetFile("x"));
        }

        [Fact]
        public void G14_CopyDirectoryTree()
        {
            DirectoryInfo src = Directory.CreateTempSubdirectory();
            DirectoryInfo dst = Directory.CreateTempSubdirectory();
            try
            {
                File.WriteAllText(Path.Combine(src.FullName, "a.txt"), "1");
                File.WriteAllText(Path.Combine(src.CreateSubdirectory("sub").FullName, "b.txt"), "2");

                // The source directory is copied as a subdirectory named src.Name inside dst. The
                // tree holds four items: the root, a.txt, sub and b.txt. The result maps each
                // source path to its copy.
                var copied = src.CopyTo(dst, OverwriteMode.Throw);
                string copyA = Path.Combine(dst.FullName, src.Name, "a.txt");
                Assert.Equal(4, copied.Count);
                Assert.Equal(copyA, copied[Path.Combine(src.FullName, "a.txt")].FullName);
                Assert.True(File.Exists(Path.Combine(dst.FullName, src.Name, "sub", "b.txt")));

                // A second copy with overwrite disabled hits the existing files and throws. With
                // DoNotOverwrite it instead keeps the old copy, so the file still reads "1" even
                // after the source changed.
                Assert.Throws<IOException>(() => src.CopyTo(dst, overwrite: false));
                File.WriteAllText(Path.Combine(src.FullName, "a.txt"), "changed");
                Assert.Equal(copyA, src.CopyTo(dst, OverwriteMode.DoNotOverwrite)[Path.Combine(src.FullName, "a.txt")].FullName);
                Assert.Equal("1", File.ReadAllText(copyA));

                // A source directory that does not exist fails with DirectoryNotFoundException
                // whatever the overwrite mode.
                Assert.Throws<DirectoryNotFoundException>(() => new DirectoryInfo(Path.Combine(src.FullName, "none")).CopyTo(dst, OverwriteMode.Overwrite));
            }
            finally
            {
                src.Delete(recursive: true);
                dst.Delete(recursive: true);
            }
        }

        [Fact]
        public void G15_FindFileAlongPathVariable()
        {
            // The value was split only on ';' (one bogus directory on Linux).
            DirectoryInfo temp = Directory.CreateTempSubdirectory();
            try
            {
                DirectoryInfo dirA = temp.CreateSubdirectory("dirA"), dirB = temp.CreateSubdirectory("dirB");
                File.WriteAllText(Path.Combine(dirB.FullName, "app.txt"), "x");
                // The variable is joined with the platform path separator, so it must split into
                // exactly two directories on every OS.
                Environment.SetEnvironmentVariable("MELDANOR_G15_PATH", dirA.FullName + Path.PathSeparator + dirB.FullName);

                var paths = EnvironmentPaths.Create("MELDANOR_G15_PATH");
                Assert.Equal(2, paths.Directories.Count);
                // Directories are searched in order. dirA has no app.txt, so the match comes from
                // dirB.
                Assert.Equal(Path.Combine(dirB.FullName, "app.txt"), paths.FindFirstFileOrNull("app.txt")!.FullName);
                Assert.Throws<ArgumentException>(() => paths.FindFirstFileOrNull("  "));
            }
            finally
            {
                // Setting the variable to null removes it, so later tests and processes do not see
                // it.
                Environment.SetEnvironmentVariable("MELDANOR_G15_PATH", null);
                temp.Delete(recursive: true);
            }
        }

        [Fact]
        public void G16_DescribeException()
        {
            var ex = new InvalidOperationException("x");
            // The exception was never thrown, so the text ends with "Stack trace: null". The
            // quoted message, the bracketed type name, the HRESULT and the empty Data each take
            // their own line.
            Assert.Equal("\"x\"" + NL + "[System.InvalidOperationException]" + NL + "HRESULT: -2146233079 0x80131509" + NL + "Exception.Data: empty" + NL + "Stack trace: null" + NL, ex.WriteTo());
            // The file name is a dash-separated timestamp, a fixed-width field and the type name
            // without its "Exception" suffix, with a .txt extension.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d-\d\d-\d\d - 0000001B - InvalidOperation\.txt$", ex.GenerateFileName(false));
            var when = new DateTime(2024, 1, 15);
            // SetData returns the same exception, so calls can be chained, and stores the value in
            // Data.
            Assert.Same(ex, ex.SetData("when", when));
            Assert.Equal(when, ex.Data["when"]);

            // A null exception writes nothing, while GenerateFileName and SetData throw on null.
            Assert.Equal("", ((Exception)null!).WriteTo());
            var sw = new StringWriter();
            // Writing through a caller-supplied IndentedTextWriter must leave the writer at the
            // start of a new line, so "after" follows a newline.
            var callerWriter = (TextWriter)IndentedTextWriter.New(sw, false);
            ex.WriteTo(callerWriter);
            callerWriter.Write("after");
            Assert.EndsWith(NL + "after", sw.ToString());
            Assert.Throws<ArgumentNullException>(() => ((Exception)null!).GenerateFileName(false));
            Assert.Throws<ArgumentNullException>(() => ((Exception)null!).SetData("k", when));
        }

        [Fact]
        public void G17_TaskChecks()
        {
            // A completed task yields its result. An incomplete one throws with its status, here
            // WaitingForActivation, in the message.
            Assert.Equal(5, Task.FromResult(5).RequireResult());
            Assert.True(Task.FromResult(5).IsCompletedSuccessfully2());
            Task<int> never = new TaskCompletionSource<int>().Task;
            // An already-cancelled token turns a pending task into a cancelled one.
            Assert.True(never.WithWaitCancellation(new CancellationToken(true)).IsCanceled);
            Task<int> done = Task.FromResult(1);
            using var cts = new CancellationTokenSource();
            // A finished task, or a token that can never cancel, gives the very same task back
            // with no wrapper.
            Assert.Same(done, done.WithWaitCancellation(cts.Token));
            Assert.Same(never, never.WithWaitCancellation(CancellationToken.None));

            Assert.Contains("WaitingForActivation", Assert.Throws<InvalidOperationException>(() => never.RequireResult()).Message);
            Assert.Throws<ArgumentNullException>(() => ((Task<int>)null!).RequireResult());
        }

        [Fact]
        public async Task G18_AsyncSequenceOverTasks()
        {
            // The second task finishes later, yet the results must still come out in array order,
            // 1 then 2. The index passed to ForEach follows that order too.
            Task<int>[] tasks = { Task.FromResult(1), Task.Delay(10).ContinueWith(_ => 2) };
            Assert.Equal(new[] { 1, 2 }, await tasks.ToAsyncEnumerable().ToListAsync());
            var seen = new List<(int, int)>();
            await tasks.ToAsyncEnumerable().ForEach((x, i) => seen.Add((x, i)));
            Assert.Equal(new[] { (1, 0), (2, 1) }, seen);
            // ThrowsAny accepts any OperationCanceledException subtype when enumeration starts
            // with a cancelled token.
            await Assert.ThrowsAnyAsync<OperationCanceledException>(() => tasks.ToAsyncEnumerable().ToListAsync(cancellationToken: new CancellationToken(true)));

            await Assert.ThrowsAsync<ArgumentNullException>(() => ((IAsyncEnumerable2<int>)null!).ToListAsync());
            await Assert.ThrowsAsync<ArgumentNullException>(() => tasks.ToAsyncEnumerable().ForEach((Action<int>)null!));
        }

        [Fact]
        public void G19_SecureStringCharacters()
        {
            using var secure = new SecureString();
            foreach (char c in "abc") secure.AppendChar(c);
            // Create copies the characters out of the SecureString. After Dispose, enumeration
            // fails on the first MoveNext rather than when GetCharacters is called.
            var characters = SecureStringCharacters.Create(secure);
            Assert.Equal(3, characters.Count);
            Assert.Equal("abc", new string(characters.GetCharacters().ToArray()));

            characters.Dispose();
            Assert.Throws<ObjectDisposedException>(() => characters.GetCharacters().GetEnumerator().MoveNext());
            Assert.Throws<ArgumentNullException>(() => SecureStringCharacters.Create(null!));
        }

        [Fact]
        public async Task G20_StopwatchLog()
        {
            // StartNew records the "start" entry. The 20 ms sleep puts "next" measurably later.
            StopwatchLog log = new StopwatchLogger().StartNew("start");
            Thread.Sleep(20);
            log.Add("next");
            var writer = new StringWriter();
            log.Write(writer);
            var asyncWriter = new StringWriter();
            await log.WriteAsync(asyncWriter);
            foreach (string text in new[] { writer.ToString(), asyncWriter.ToString() })
            {
                // The pattern demands at least three digits and a CRLF ending on every line, and
                // the sync and async writers must produce the same form. Each number must equal
                // the entry's elapsed time truncated to whole milliseconds.
                Match m = Regex.Match(text, @"^(\d{3,})ms - start\r\n(\d{3,})ms - next\r\n$");
                Assert.True(m.Success);
                Assert.Equal((long)log.Entries[0].Elapsed.TotalMilliseconds, long.Parse(m.Groups[1].Value));
                Assert.Equal((long)log.Entries[1].Elapsed.TotalMilliseconds, long.Parse(m.Groups[2].Value));
            }

            Assert.Throws<ArgumentNullException>(() => log.Write(null!));
            Assert.Throws<ArgumentNullException>(() => new StopwatchLog(null!));
        }

        [Fact]
        public void G20_StopwatchLog_WholeMilliseconds()
        {
            // "{0:fff}" printed only the millisecond part (1234 ms -> "234ms"). Write/WriteAsync pass (elapsed, message, whole ms).
            Assert.Equal("1234ms - next\r\n", string.Format(StopwatchLog.MillisecondsFormat, TimeSpan.FromMilliseconds(1234), "next", 1234L));
        }

        [Fact]
        public unsafe void G21_UnmanagedMemoryStreamView()
        {
            byte[] data = { 1, 2, 3 };
            // The array is pinned only inside this block, so the pointer-backed stream is used and
            // disposed before the block ends.
            fixed (byte* p = data)
            {
                // AssertStream accepts only a readable UnmanagedMemoryStream. The view reads 3
                // bytes, reports a length of 3, and Seek with one argument sets an absolute
                // position.
                var view = ReadableUnmanagedMemoryStream2.AssertStream(new UnmanagedMemoryStream(p, 3));
                var buffer = new byte[3];
                Assert.Equal(3, view.Read(buffer, 0, 3));
                Assert.Equal(data, buffer);
                Assert.Equal(3, view.Length);
                view.Seek(1);
                Assert.Equal(1, view.Position);
                // The view converts implicitly to the underlying stream, and disposing the view
                // disposes that stream, so CanRead turns false.
                UnmanagedMemoryStream stream = view;
                view.Dispose();
                Assert.False(stream.CanRead);
            }

            Assert.Throws<ArgumentException>(() => ReadableUnmanagedMemoryStream2.AssertStream(new MemoryStream()));
            Assert.Throws<ArgumentNullException>(() => ReadableUnmanagedMemoryStream2.AssertStream(null!));
        }

        [Fact]
        public void G22_Encodings()
        {
            // Encoding2.Latin1 must be ISO-8859-1, and Utf8NoBom must have no preamble.
            Assert.Equal("iso-8859-1", Encoding2.Latin1.WebName);
            Assert.Empty(Encoding2.Utf8NoBom.GetPreamble());
            // The enum's numeric values are pinned because an undefined value such as 9 is
            // rejected.
            Assert.Equal((0, 1, 2), ((int)BasicAuthenticationEncoding.Iso88591, (int)BasicAuthenticationEncoding.Ascii, (int)BasicAuthenticationEncoding.Utf8));
            // Utf8NoBom throws on invalid bytes such as 0xFF instead of substituting a replacement
            // character.
            Assert.Throws<DecoderFallbackException>(() => Encoding2.Utf8NoBom.GetString(new byte[] { 0xFF }));
        }
    }
}
