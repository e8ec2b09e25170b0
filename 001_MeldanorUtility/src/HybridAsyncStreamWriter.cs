/*
 * Buffers text written through a TextWriter in a StringBuilder and hands it to a wrapped
 * StreamWriter, doing real output only on the asynchronous paths or on disposal. Synchronous Write
 * and WriteLine calls only append, and Flush does nothing, so their text stays in memory until
 * FlushAsync, FlushStringBufferAsync, an async write that crosses the threshold, or Dispose moves
 * it. The threshold is the StreamWriter's character buffer size, read once in the constructor.
 * Async writes that would reach it first drain the builder and then write straight to the
 * StreamWriter, so output keeps its order.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Meldanor.Utility {
	/// <summary>
	/// Provides a hybrid sync-async implementation of the <see cref="TextWriter"/> class.
	/// </summary>
	public class HybridAsyncStreamWriter : TextWriter {
		/// <summary>
		/// Holds pending text not yet passed to streamWriter. It is emptied by setting Length to 0,
		/// and only after a write has finished.
		/// </summary>
		private readonly StringBuilder sb;
		private readonly StreamWriter streamWriter;
		/// <summary>
		/// The threshold for the async paths. With 1024, shorter strings may be buffered, while
		/// strings of 1024 or more bypass the builder.
		/// </summary>
		private readonly int bufferSize;
		/// <summary>
		/// When false, Dispose also disposes streamWriter.
		/// </summary>
		private readonly bool leaveOpen;

		/// <summary>
		/// Initializes a new instance of the <see cref="HybridAsyncStreamWriter"/>
		/// for the specified <paramref name="stream"/> with a buffer of the specified <paramref name="charBufferSize"/>,
		/// using the specified character <paramref name="encoding"/>.
		/// </summary>
		public HybridAsyncStreamWriter(Stream stream, int charBufferSize, Encoding encoding, bool leaveStreamOpen)
			: this(new StreamWriter(stream, encoding, charBufferSize, leaveStreamOpen), false) { }

		/// <summary>
		/// Initializes a new instance of the <see cref="HybridAsyncStreamWriter"/>
		/// for the specified <see cref="StreamWriter"/>.
		/// </summary>
		/// <param name="streamWriter">The <see cref="StreamWriter"/> to wrap.</param>
		/// <param name="leaveStreamWriterOpen">
		/// <c>true</c> to leave the <paramref name="streamWriter"/> open after the <see cref="HybridAsyncStreamWriter"/> object is disposed;
		/// otherwise, false.
		/// </param>
		public HybridAsyncStreamWriter(StreamWriter streamWriter, bool leaveStreamWriterOpen) : base(streamWriter?.FormatProvider) {
			// The base initializer uses ?. so that a null argument reaches this check and throws
			// ArgumentNullException instead of a NullReferenceException.
			if (streamWriter == null) {
				throw new ArgumentNullException(nameof(streamWriter));
			}
			// Every async threshold depends on this size, so construction fails with
			// NotSupportedException when it can't be obtained.
			if (streamWriter.TryGetCharBufferInfo(out int charBufferSize, out _)) {
				this.bufferSize = charBufferSize;
			} else {
				throw new NotSupportedException("Cannot get StreamWriter character buffer size.");
			}
			this.leaveOpen = leaveStreamWriterOpen;
			this.streamWriter = streamWriter;
			this.sb = new StringBuilder(bufferSize);
		}

		/// <summary>
		/// Gets the character encoding in which the output is written.
		/// </summary>
		public override Encoding Encoding => streamWriter.Encoding;

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="HybridAsyncStreamWriter"/> object and,
		/// if stated, leaves the underlying stream open.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				// Pending text must be written before the StreamWriter may be disposed; writing it
				// afterwards would throw ObjectDisposedException.
				if (sb.Length > 0) {
					sb.WriteToTextWriter(streamWriter);
					sb.Length = 0;
				}
				// With leaveOpen true, the text has reached the StreamWriter, but the StreamWriter
				// is neither flushed nor disposed here; that is left to its owner.
				if (!leaveOpen) {
					streamWriter.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Writes a character to the text string or stream synchronously.
		/// </summary>
		public override void Write(char value) {
			sb.Append(value);
		}

		/// <summary>
		/// Writes a character array to the text string or stream synchronously.
		/// </summary>
		public override void Write(char[] buffer, int index, int count) {
			if (buffer == null) {
				throw new ArgumentNullException(nameof(buffer));
			}
			sb.Append(buffer, index, count);
		}

		/// <summary>
		/// Writes a string to the text string or stream synchronously.
		/// </summary>
		public override void Write(string value) {
			if (string.IsNullOrEmpty(value)) {
				return;
			}
			sb.Append(value);
		}

		/// <summary>
		/// Writes a string followed by a line terminator to the text string or stream synchronously.
		/// </summary>
		public override void WriteLine(string value) {
			sb.AppendLine(value);
		}

		/// <summary>
		/// Does nothing.
		/// </summary>
		public override void Flush() {
			//do nothing
		}

		/// <summary>
		/// Clears all buffers for the current writer and causes any buffered data to be written to the underlying stream.
		/// </summary>
		public override async Task FlushAsync() {
			// The order matters: the builder is drained into the StreamWriter first, then the
			// StreamWriter pushes its own buffer to the stream.
			await FlushStringBufferAsync().ConfigureAwait(continueOnCapturedContext: false);
			await streamWriter.FlushAsync().ConfigureAwait(continueOnCapturedContext: false);
		}

		/// <summary>
		/// Clears the internal string builder and writes its content to the underlying
		/// text string or stream.
		/// </summary>
		public async Task<int> FlushStringBufferAsync() {
			// Returns 0 without touching the StreamWriter when nothing is pending; otherwise it
			// returns the count reported by WriteToTextWriterAsync.
			if (sb.Length == 0) {
				return 0;
			}
			int ret = await sb.WriteToTextWriterAsync(streamWriter, default(CancellationToken)).ConfigureAwait(continueOnCapturedContext: false);
			// The builder is cleared only after the awaited write succeeds, so if that write
			// throws, the pending text is kept.
			sb.Length = 0;
			return ret;
		}

		/// <summary>
		/// Writes a character to the text string or stream asynchronously.
		/// </summary>
		public override Task WriteAsync(char value) {
			sb.Append(value);
			// This uses > where the other overloads use <: with a threshold of 1024, the flush
			// happens when the 1025th character is appended.
			if (sb.Length > this.bufferSize) {
				return FlushStringBufferAsync();
			}
			return Task.CompletedTask;
		}

		/// <summary>
		/// Writes a string to the text string or stream asynchronously.
		/// </summary>
		public override async Task WriteAsync(string value) {
			if (string.IsNullOrEmpty(value)) {
				return;
			}
			// With an empty builder, a string shorter than the threshold is buffered; anything
			// longer bypasses the builder.
			if (sb.Length == 0) {
				if (value.Length < bufferSize) {
					sb.Append(value);
				} else {
					await streamWriter.WriteAsync(value).ConfigureAwait(continueOnCapturedContext: false);
				}
				return;
			}
			if (sb.Length < bufferSize) {
				// With a threshold of 1024, 1000 pending characters and a 30-character string,
				// 1030 is not below 1024. The 1000 are flushed first, then the 30 go straight to
				// the StreamWriter, in order.
				if (sb.Length + value.Length < bufferSize) {
					sb.Append(value);
				} else {
					await FlushStringBufferAsync().ConfigureAwait(continueOnCapturedContext: false);
					await streamWriter.WriteAsync(value).ConfigureAwait(continueOnCapturedContext: false);
				}
				return;
			}
			// Reached only when synchronous writes have grown the builder to the threshold or
			// beyond. A short value is appended and everything is flushed at once.
			if (value.Length < bufferSize) {
				sb.Append(value);
				await FlushStringBufferAsync().ConfigureAwait(continueOnCapturedContext: false);
			} else {
				await FlushStringBufferAsync().ConfigureAwait(continueOnCapturedContext: false);
				await streamWriter.WriteAsync(value).ConfigureAwait(continueOnCapturedContext: false);
			}
		}

		/// <summary>
		/// Writes a character array to the text string or stream asynchronously.
		/// </summary>
		public override async Task WriteAsync(char[] buffer, int index, int count) {
			// A null or empty buffer or a zero count is ignored silently here, while the
			// synchronous overload throws on null.
			if (buffer == null || buffer.Length == 0 || count == 0) {
				return;
			}
			// Same three cases as the string overload, with count in place of the string length.
			if (sb.Length == 0) {
				if (count < bufferSize) {
					sb.Append(buffer, index, count);
				} else {
					await streamWriter.WriteAsync(buffer, index, count).ConfigureAwait(continueOnCapturedContext: false);
				}
				return;
			}
			if (sb.Length < bufferSize) {
				if (sb.Length + count < bufferSize) {
					sb.Append(buffer, index, count);
				} else {
					await FlushStringBufferAsync().ConfigureAwait(continueOnCapturedContext: false);
					await streamWriter.WriteAsync(buffer, index, count).ConfigureAwait(continueOnCapturedContext: false);
				}
				return;
			}
			if (count < bufferSize) {
				sb.Append(buffer, index, count);
				await FlushStringBufferAsync().ConfigureAwait(continueOnCapturedContext: false);
			} else {
				await FlushStringBufferAsync().ConfigureAwait(continueOnCapturedContext: false);
				await streamWriter.WriteAsync(buffer, index, count).ConfigureAwait(continueOnCapturedContext: false);
			}
		}

		/// <summary>
		/// Writes a character followed by a line terminator to the text string or stream asynchronously.
		/// </summary>
		public override Task WriteLineAsync(char value) {
			// There is no threshold check, so the character and the line terminator stay buffered
			// until a later flush.
			sb.Append(value);
			sb.AppendLine();
			return Task.CompletedTask;
		}

		/// <summary>
		/// Writes a string followed by a line terminator to the text string or stream asynchronously.
		/// </summary>
		public override async Task WriteLineAsync(string value) {
			// Empty or null text writes only the line terminator, through the base
			// WriteLineAsync().
			if (value == null || value.Length == 0) {
				await WriteLineAsync().ConfigureAwait(continueOnCapturedContext: false);
			} else {
				await WriteAsync(value).ConfigureAwait(continueOnCapturedContext: false);
				// CoreNewLine is the writer's line terminator as a char array, passed to the base
				// char-array WriteAsync after the text.
				await base.WriteAsync(CoreNewLine).ConfigureAwait(continueOnCapturedContext: false);
			}
		}

		/// <summary>
		/// Writes a character array followed by a line terminator to the text string or stream asynchronously.
		/// </summary>
		public override async Task WriteLineAsync(char[] buffer, int index, int count) {
			await WriteAsync(buffer, index, count).ConfigureAwait(continueOnCapturedContext: false);
			await base.WriteAsync(CoreNewLine).ConfigureAwait(continueOnCapturedContext: false);
		}
	}
}
