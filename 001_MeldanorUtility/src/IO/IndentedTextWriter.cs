/*
 * Wraps a TextWriter so that the first output on each line is preceded by the indent string
 * repeated Indent times. The Write and WriteLine overrides, sync and async, first ask
 * OnBeforeWrite whether the writer sits at a line start and write the indent if so. They then
 * forward the value to Subject and move the state to AfterText, or to AfterNewLine after a line
 * ending. IncrementDepth raises Indent and returns a disposable that sets it back.
 * WriteIndentedLines feeds each line of a text through WriteLine so each line gets its own indent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Meldanor.Utility.IO
{
    /// <summary>A text writer that writes an indent at the start of every line.</summary>
    public interface IIndentedTextWriter : IDisposable
    {
        /// <summary>
        /// Gives the writer as a plain TextWriter; the implementation returns the same object, so
        /// writes through it still pass the indent logic.
        /// </summary>
        TextWriter AsTextWriter { get; }

        [CLSCompliant(false)]
        uint Indent { get; set; }

        string IndentString { get; set; }

        bool IndentEmptyLines { get; set; }

        /// <summary>
        /// Callers are expected to dispose the returned value, typically in a using block, to
        /// restore the previous depth.
        /// </summary>
        IndentedTextWriterDepthIncrement IncrementDepth();

        void WriteLine();

        void WriteLine(string? value);

        void WriteLine(string format, object? arg0);

        /// <summary>
        /// Ends a line without writing any pending indent, but still marks the next write as
        /// starting a new line.
        /// </summary>
        void WriteLineWithoutIndent();

        void WriteLineWithoutIndent(string value);

        Task WriteLineWithoutIndentAsync();

        Task WriteLineWithoutIndentAsync(string value);

        /// <summary>
        /// The default empty-line handling passes whitespace-only lines through WriteLine
        /// unchanged, so they get the indent.
        /// </summary>
        void WriteIndentedLines(string text, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine);

        void WriteIndentedLines(IEnumerable<string> lines, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine);

        Task WriteIndentedLinesAsync(string text, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine);

        Task WriteIndentedLinesAsync(IEnumerable<string> lines, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine);
    }

    public static class IndentedTextWriter
    {
        /// <summary>
        /// Uses the constructor defaults: a tab as the indent string, level 0, and indented empty
        /// lines.
        /// </summary>
        public static IIndentedTextWriter New(TextWriter writer, bool leaveOpen)
        {
            return new IndentedTextWriter<TextWriter>(writer, leaveOpen);
        }
    }

    public class IndentedTextWriter<TTextWriter> : ProxyTextWriter<TTextWriter>, IIndentedTextWriter
        where TTextWriter : TextWriter
    {
        private int writeLineCallDepth;
        /// <summary>
        /// Records where output stands relative to a line start; only the AfterNewLine value makes
        /// the next write emit an indent.
        /// </summary>
        private IndentedTextWriterState state;

        /// <summary>
        /// initialLevel is stored directly into the backing field rather than going through the
        /// Indent setter.
        /// </summary>
        [CLSCompliant(false)]
        public IndentedTextWriter(TTextWriter subject, bool leaveOpen, string indentString = "\t", uint initialLevel = 0, bool indentEmptyLines = true)
            : base(subject, leaveOpen)
        {
            // A null indent string throws before the fast-path flag is computed from it.
            indentText = indentString ?? throw new ArgumentNullException(nameof(indentString));
            // Decides once per indent string whether the sync path may use Indentations' prebuilt
            // strings instead of repeating indentText level by level.
            indentTextFast = Indentations.IsFastIndentStringSupported(indentText);
            indentLevel = initialLevel;
            IndentEmptyLines = indentEmptyLines;
        }

        /// <summary>
        /// Increases indentation and returns disposable object that takes care about decreasing indentation
        /// </summary>
        /// <returns>Disposable increment marker</returns>
        public IndentedTextWriterDepthIncrement IncrementDepth()
        {
            // The old value is captured so disposal restores this exact depth, even if Indent was
            // changed again in between. Example: Indent 2 becomes 3, and disposing sets it back to
            // 2.
            var oldIndent = Indent;
            ++Indent;
            return new IndentedTextWriterDepthIncrement(this, oldIndent);
        }

        #region ProxyTextWriter implementation

        public override void Write(string value)
        {
            // Emptiness decides whether an indent is written at a line start: "" or null only gets
            // one when IndentEmptyLines is true. Example: at a line start with Indent 2 and a tab,
            // "x" yields two tabs then x.
            OnBeforeWrite(value != null && value.Length > 0);
            Subject.Write(value);
            // An empty write leaves the state as it is, so a following non-empty write on the same
            // line can still receive the indent.
            OnAfterWrite(value != null && value.Length > 0);
        }

        public override void WriteLine(string value)
        {
            // The same counter bracketing appears in every WriteLine override here, and the
            // finally restores it even when Subject throws.
            writeLineCallDepth++;
            try
            {
                // Only the start of value is indented; any line breaks inside value reach Subject
                // as they are, so later lines in it get no indent.
                OnBeforeWrite(value != null && value.Length > 0);
                Subject.WriteLine(value);
                // After a line ending the next write starts a new line and triggers the indent,
                // whether or not this line had text.
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(float value)
        {
            // Numbers, chars and bools always produce text, so they always count as content for
            // indenting.
            OnBeforeWrite(true);
            Subject.Write(value);
            OnAfterWrite(true);
        }

        public override void WriteLine(float value)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(true);
                Subject.WriteLine(value);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(long value)
        {
            OnBeforeWrite(true);
            Subject.Write(value);
            OnAfterWrite(true);
        }

        public override void WriteLine(long value)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(true);
                Subject.WriteLine(value);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        [CLSCompliant(false)]
        public override void Write(ulong value)
        {
            OnBeforeWrite(true);
            Subject.Write(value);
            OnAfterWrite(true);
        }

        [CLSCompliant(false)]
        public override void WriteLine(ulong value)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(true);
                Subject.WriteLine(value);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        [CLSCompliant(false)]
        public override void Write(uint value)
        {
            OnBeforeWrite(true);
            Subject.Write(value);
            OnAfterWrite(true);
        }

        [CLSCompliant(false)]
        public override void WriteLine(uint value)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(true);
                Subject.WriteLine(value);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(int value)
        {
            OnBeforeWrite(true);
            Subject.Write(value);
            OnAfterWrite(true);
        }

        public override void WriteLine(int value)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(true);
                Subject.WriteLine(value);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(double value)
        {
            OnBeforeWrite(true);
            Subject.Write(value);
            OnAfterWrite(true);
        }

        public override void WriteLine(double value)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(true);
                Subject.WriteLine(value);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(decimal value)
        {
            OnBeforeWrite(true);
            Subject.Write(value);
            OnAfterWrite(true);
        }

        public override void WriteLine(decimal value)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(true);
                Subject.WriteLine(value);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(bool value)
        {
            OnBeforeWrite(true);
            Subject.Write(value);
            OnAfterWrite(true);
        }

        public override void WriteLine(bool value)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(true);
                Subject.WriteLine(value);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(string format, params object[] arg)
        {
            // The null check comes before OnBeforeWrite so a null format throws without writing an
            // indent first.
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            // Content is judged by the format string's length, not the formatted result. A
            // non-empty format counts as text even if its output is empty.
            OnBeforeWrite(format.Length > 0);
            Subject.Write(format, arg);
            OnAfterWrite(format.Length > 0);
        }

        public override void WriteLine(string format, params object[] arg)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(format.Length > 0);
                Subject.WriteLine(format, arg);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(string format, object arg0)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            OnBeforeWrite(format.Length > 0);
            Subject.Write(format, arg0);
            OnAfterWrite(format.Length > 0);
        }

        public override void WriteLine(string format, object arg0)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(format.Length > 0);
                Subject.WriteLine(format, arg0);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(string format, object arg0, object arg1)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            OnBeforeWrite(format.Length > 0);
            Subject.Write(format, arg0, arg1);
            OnAfterWrite(format.Length > 0);
        }

        public override void WriteLine(string format, object arg0, object arg1)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(format.Length > 0);
                Subject.WriteLine(format, arg0, arg1);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(string format, object arg0, object arg1, object arg2)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            OnBeforeWrite(format.Length > 0);
            Subject.Write(format, arg0, arg1, arg2);
            OnAfterWrite(format.Length > 0);
        }

        public override void WriteLine(string format, object arg0, object arg1, object arg2)
        {
            if (format == null)
            {
                throw new ArgumentNullException(nameof(format));
            }

            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(format.Length > 0);
                Subject.WriteLine(format, arg0, arg1, arg2);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(char[] buffer, int index, int count)
        {
            // Only count matters here. A zero-length slice is treated like an empty string and
            // leaves the state unchanged.
            OnBeforeWrite(count > 0);
            Subject.Write(buffer, index, count);
            OnAfterWrite(count > 0);
        }

        public override void WriteLine(char[] buffer, int index, int count)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(count > 0);
                Subject.WriteLine(buffer, index, count);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(char[] buffer)
        {
            // A null buffer is treated as no text rather than rejected here; what Subject does
            // with null is left to Subject.
            OnBeforeWrite(buffer != null && buffer.Length > 0);
            Subject.Write(buffer);
            OnAfterWrite(buffer != null && buffer.Length > 0);
        }

        public override void WriteLine(char[] buffer)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(buffer != null && buffer.Length > 0);
                Subject.WriteLine(buffer);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override void Write(char value)
        {
            OnBeforeWrite(true);
            Subject.Write(value);
            OnAfterWrite(true);
        }

        public override void WriteLine(char value)
        {
            writeLineCallDepth++;
            try
            {
                OnBeforeWrite(true);
                Subject.WriteLine(value);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override async Task WriteAsync(string value)
        {
            // The async path indents through WriteIndentAsync, which writes from a prebuilt buffer
            // instead of the sync fast or slow path.
            await OnBeforeWriteAsync(value != null && (value).Length > 0).ConfigureAwait(false);
            await Subject.WriteAsync((value)).ConfigureAwait(false);
            // State is updated only after Subject's write finishes, so an exception from Subject
            // leaves the state as set by the indent step.
            OnAfterWrite(value != null && (value).Length > 0);
        }

        public override async Task WriteLineAsync(string value)
        {
            writeLineCallDepth++;
            try
            {
                await OnBeforeWriteAsync(value != null && value.Length > 0).ConfigureAwait(false);
                await Subject.WriteLineAsync(value).ConfigureAwait(false);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override async Task WriteAsync(char[] buffer, int index, int count)
        {
            await OnBeforeWriteAsync(count > 0).ConfigureAwait(false);
            await Subject.WriteAsync(buffer, index, count).ConfigureAwait(false);
            OnAfterWrite(count > 0);
        }

        public override async Task WriteLineAsync(char[] buffer, int index, int count)
        {
            writeLineCallDepth++;
            try
            {
                await OnBeforeWriteAsync(count > 0).ConfigureAwait(false);
                await Subject.WriteLineAsync(buffer, index, count).ConfigureAwait(false);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override async Task WriteAsync(char value)
        {
            await OnBeforeWriteAsync(true).ConfigureAwait(false);
            await Subject.WriteAsync(value).ConfigureAwait(false);
            OnAfterWrite(true);
        }

        public override async Task WriteLineAsync(char value)
        {
            writeLineCallDepth++;
            try
            {
                await OnBeforeWriteAsync(true).ConfigureAwait(false);
                await Subject.WriteLineAsync(value).ConfigureAwait(false);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }


        #endregion

        /// <summary>
        /// The constructor overwrites indentTextFast. indentTextDirty starts true so the first
        /// async indent builds the buffer.
        /// </summary>
        private bool indentTextFast = true;
        private bool indentTextDirty = true;

        #region IIndentedTextWriter implementation

        /// <summary>
        /// Implemented explicitly; callers holding the class type already have a TextWriter.
        /// </summary>
        TextWriter IIndentedTextWriter.AsTextWriter => this;

        private uint indentLevel;
        /// <summary>
        /// Gets or sets the current depth level, at which the text is indented.
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The value is absurdly large, not representable with Int32</exception>
        [CLSCompliant(false)]
        public uint Indent
        {
            get
            {
                return indentLevel;
            }
            set
            {
                // The indent loops cast indentLevel to int, so values above int.MaxValue are
                // refused. Example: 3000000000 throws, while 2147483647 is accepted.
                if (value > int.MaxValue)
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value,
                        $"Value must be in the range 0-{int.MaxValue} (Int32.MaxValue). Negative values and overflowed Int32 values are not permitted.");
                }
                indentLevel = value;
            }
        }

        private string indentText;
        /// <summary>
        /// Gets or sets the string to use as the indent.
        /// </summary>
        public string IndentString
        {
            get
            {
                return indentText;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }
                // Setting the same string again keeps the cached buffer. A new string recomputes
                // the fast flag and marks the async buffer for rebuilding.
                if (indentText != value)
                {
                    indentText = value;
                    indentTextFast = Indentations.IsFastIndentStringSupported(value);
                    indentTextDirty = true;
                }
            }
        }


        /// <summary>
        /// When false, empty lines written at a line start get no indent, so blank lines stay truly
        /// empty.
        /// </summary>
        public bool IndentEmptyLines { get; set; }

        #endregion

        /// <summary>
        /// An indent is due only at a line start, and only when text follows or empty lines are
        /// indented too. Example: with IndentEmptyLines false, WriteLine() after a newline writes
        /// no indent.
        /// </summary>
        protected bool ShouldWriteIndent(bool aboutToWriteText) => state == IndentedTextWriterState.AfterNewLine && (aboutToWriteText || IndentEmptyLines);


        public virtual void WriteIndent()
        {
            // Level 0 or an empty indent string writes nothing at all; the caller still moves the
            // state to AfterIndent.
            if (indentLevel == 0 || indentText.Length == 0)
            {
                return;
            }
            if (indentTextFast)
            {
                FastWriteIndent();
                return;
            }
            // The slow path writes indentText once per level. Example: level 3 with "  " writes it
            // three times, giving six spaces.
            for (var i = 0; i < indentLevel; i++)
            {
                Subject.Write(indentText);
            }
        }
        private void FastWriteIndent()
        {
            // Levels are written in runs of at most 7 per prebuilt string. Example: level 17 is
            // written as runs of 7, 7 and 3.
            var remainingLevels = (int)indentLevel;
            while (remainingLevels > 0)
            {
                var levelsThisRun = remainingLevels;
                if (levelsThisRun > 7)
                {
                    levelsThisRun = 7;
                }
                var optimizedIndentString = Indentations.GetIndentStringOrNull(indentText, levelsThisRun);
                if (optimizedIndentString != null)
                {
                    Subject.Write(optimizedIndentString);
                }
                remainingLevels -= levelsThisRun;
            }
        }
        private char[] indentBuffer;
        /// <summary>
        /// Fills a buffer with 32 consecutive copies of indentText and reuses it until IndentString
        /// changes. A larger existing array is kept, and only the first 32 copies' worth is
        /// rewritten.
        /// </summary>
        private ArraySegment<char> GetOrCreatePregeneratedBuffer()
        {
            var indentTextLength = indentText.Length;
            var indentationCount = 32;
            // Example: a two-space indent needs 64 chars; a tab needs 32.
            var totalCopiedCharCount = indentTextLength * indentationCount;
            if (indentTextDirty || indentBuffer == null)
            {
                if (indentBuffer == null || totalCopiedCharCount > indentBuffer.Length)
                {
                    // Reallocation happens only when the new indent needs more room than the
                    // current array.
                    indentBuffer = new char[totalCopiedCharCount];
                }
                for (var i = 0; i < indentationCount; i++)
                {
                    indentText.CopyTo(0, indentBuffer, i * indentTextLength, indentTextLength);
                }
                // Clearing the flag lets later calls skip the copy loop until IndentString is set
                // to a different value.
                indentTextDirty = false;
            }

            return new ArraySegment<char>(indentBuffer, 0, totalCopiedCharCount);
        }

        public virtual async Task WriteIndentAsync()
        {
            if (indentLevel == 0 || indentText.Length == 0)
            {
                return;
            }

            var buffer = GetOrCreatePregeneratedBuffer();
            var remainingLevels = (int)indentLevel;
            // Writes at most 32 levels per call from the start of the buffer. Example: a tab at
            // level 40 writes 32 chars, then 8.
            while (remainingLevels > 0)
            {
                var levelsThisRun = remainingLevels;
                if (levelsThisRun > 32)
                {
                    levelsThisRun = 32;
                }
                var charsToWrite = indentText.Length * levelsThisRun;
                await Subject.WriteAsync(buffer.Array, 0, charsToWrite).ConfigureAwait(false);
                remainingLevels -= levelsThisRun;
            }
        }

        protected virtual void WriteIndentIfNecessary(bool aboutToWriteText)
        {
            if (ShouldWriteIndent(aboutToWriteText))
            {
                WriteIndent();
                // Moving to AfterIndent stops further writes on this line from indenting again,
                // even when the indent itself was empty.
                state = IndentedTextWriterState.AfterIndent;
            }
        }

        protected virtual async Task WriteIndentIfNecessaryAsync(bool aboutToWriteText)
        {
            if (ShouldWriteIndent(aboutToWriteText))
            {
                await WriteIndentAsync().ConfigureAwait(false);
                state = IndentedTextWriterState.AfterIndent;
            }
        }

        protected virtual void OnBeforeWrite(bool any)
        {
            // Virtual hook run before every forwarded write; subclasses can add output here, but
            // must still indent for the line logic to hold.
            WriteIndentIfNecessary(any);
        }
        protected virtual Task OnBeforeWriteAsync(bool any)
        {
            return WriteIndentIfNecessaryAsync(any);
        }
        protected void OnAfterWrite(bool any)
        {
            // Only writes that produced text move the state, so an indent followed by an empty
            // write stays at AfterIndent.
            if (any)
            {
                state = IndentedTextWriterState.AfterText;
            }
        }
        protected void OnAfterWriteLine()
        {
            state = IndentedTextWriterState.AfterNewLine;
        }

        #region IIndentedTextWriter implementation

        public virtual void WriteLineWithoutIndent()
        {
            // Bypasses OnBeforeWrite, so even at a line start no indent precedes this line.
            Subject.WriteLine();
            OnAfterWriteLine();
        }

        public virtual void WriteLineWithoutIndent(string value)
        {
            Subject.WriteLine(value);
            OnAfterWriteLine();
        }

        public virtual async Task WriteLineWithoutIndentAsync()
        {
            await Subject.WriteLineAsync().ConfigureAwait(false);
            OnAfterWriteLine();
        }

        public virtual async Task WriteLineWithoutIndentAsync(string value)
        {
            await Subject.WriteLineAsync(value).ConfigureAwait(false);
            OnAfterWriteLine();
        }

        public virtual void WriteIndentedLines(string text, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine)
        {
            // Null, empty or whitespace-only text writes nothing, not even blank lines, whatever
            // emptyLineHandling says.
            if (string.IsNullOrWhiteSpace(text))
            {
                return;
            }
            // The split lines are then handled one by one by the overload below.
            var lines = StringSplitExtensions.SplitLines(text, false);
            WriteIndentedLines(lines, emptyLineHandling);
        }

        public virtual void WriteIndentedLines(IEnumerable<string> lines, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine)
        {
            if (lines == null)
            {
                throw new ArgumentNullException(nameof(lines));
            }
            foreach (var line in lines)
            {
                // Only null, empty or whitespace lines go to the switch; every other line is
                // written through WriteLine and indented.
                if (string.IsNullOrWhiteSpace(line))
                {
                    switch (emptyLineHandling)
                    {
                        case EmptyLines.WriteIndentedWhiteSpaceLine:
                            // Whitespace lines are written as they are, so " " gets the indent,
                            // while "" gets one only when IndentEmptyLines is true.
                            WriteLine(line);
                            break;
                        case EmptyLines.WriteIndentedLine:
                            // The line's own whitespace is dropped. Whether an indent appears
                            // depends on IndentEmptyLines, since WriteLine() reports no text.
                            WriteLine();
                            break;
                        case EmptyLines.SkipNullEmpty:
                            // Null and empty lines are dropped completely; lines with only spaces
                            // or tabs are still written. A mode not named in this switch writes
                            // nothing for the line.
                            if (line == null || line.Length <= 0)
                            {
                                break;
                            }
                            else
                            {
                                WriteLine(line);
                                break;
                            }
                    }
                }
                else
                {
                    WriteLine(line);
                }
            }
        }

        /// <summary>
        /// Not async itself. Empty input returns an already completed task, and other input returns
        /// the task from the list overload.
        /// </summary>
        public virtual Task WriteIndentedLinesAsync(string text, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return Task.CompletedTask;
            }
            var lines = StringSplitExtensions.SplitLines(text, false);
            return WriteIndentedLinesAsync(lines, emptyLineHandling);
        }

        public virtual async Task WriteIndentedLinesAsync(IEnumerable<string> lines, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine)
        {
            if (lines == null)
            {
                throw new ArgumentNullException(nameof(lines));
            }
            foreach (var line in lines)
            {
                if (string.IsNullOrWhiteSpace(line))
                {
                    switch (emptyLineHandling)
                    {
                        case EmptyLines.WriteIndentedWhiteSpaceLine:
                            await WriteLineAsync(line).ConfigureAwait(false);
                            break;
                        case EmptyLines.WriteIndentedLine:
                            await WriteLineAsync().ConfigureAwait(false);
                            break;
                        case EmptyLines.SkipNullEmpty:
                            if (line == null || line.Length <= 0)
                            {
                                break;
                            }
                            else
                            {
                                await WriteLineAsync(line).ConfigureAwait(false);
                                break;
                            }
                    }
                }
                else
                {
                    await WriteLineAsync(line).ConfigureAwait(false);
                }
            }
        }

        #endregion

        #region ProxyTextWriter

        public override void Write(object value)
        {
            // A null object writes nothing, not even a pending indent, and leaves the state as it
            // was.
            if (value == null)
            {
                return;
            }
            if (value is string stringValue)
            {
                // Strings are routed to Write(string) so an empty string does not count as text
                // for indenting.
                Write(stringValue);
            }
            else
            {
                // Other objects are assumed to produce text and are formatted by Subject.
                OnBeforeWrite(true);
                Subject.Write(value);
                OnAfterWrite(true);
            }
        }

        public override void WriteLine(object value)
        {
            // A null value, or one whose ToString returns null, becomes a bare line ending.
            var stringValue = value?.ToString();
            if (stringValue == null)
            {
                WriteLine();
            }
            else
            {
                WriteLine(stringValue);
            }
        }


        public override void WriteLine()
        {
            writeLineCallDepth++;
            try
            {
                // Passing false means the indent before this bare line ending appears only when
                // IndentEmptyLines is true.
                OnBeforeWrite(false);
                Subject.WriteLine();
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        public override async Task WriteLineAsync()
        {
            writeLineCallDepth++;
            try
            {
                await OnBeforeWriteAsync(false).ConfigureAwait(false);
                await Subject.WriteLineAsync().ConfigureAwait(false);
                OnAfterWriteLine();
            }
            finally
            {
                writeLineCallDepth--;
            }
        }

        #endregion
    }
}
