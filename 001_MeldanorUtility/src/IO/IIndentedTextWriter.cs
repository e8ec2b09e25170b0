using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Meldanor.Utility.IO
{
    /// <summary>A text writer that writes an indent at the start of every line.</summary>
    public interface IIndentedTextWriter : IDisposable
    {
        TextWriter AsTextWriter { get; }

        [CLSCompliant(false)]
        uint Indent { get; set; }

        string IndentString { get; set; }

        bool IndentEmptyLines { get; set; }

        IndentedTextWriterDepthIncrement IncrementDepth();

        void WriteLine();

        void WriteLine(string? value);

        void WriteLine(string format, object? arg0);

        void WriteLineWithoutIndent();

        void WriteLineWithoutIndent(string value);

        Task WriteLineWithoutIndentAsync();

        Task WriteLineWithoutIndentAsync(string value);

        void WriteIndentedLines(string text, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine);

        void WriteIndentedLines(IEnumerable<string> lines, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine);

        Task WriteIndentedLinesAsync(string text, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine);

        Task WriteIndentedLinesAsync(IEnumerable<string> lines, EmptyLines emptyLineHandling = EmptyLines.WriteIndentedWhiteSpaceLine);
    }

    public static class IndentedTextWriter
    {
        public static IIndentedTextWriter New(TextWriter writer, bool leaveOpen)
        {
            return new IndentedTextWriter<TextWriter>(writer, leaveOpen);
        }
    }

    /// <summary>How <see cref="IIndentedTextWriter.WriteIndentedLines(string, EmptyLines)"/> treats blank lines.</summary>
    public enum EmptyLines
    {
        /// <summary>Write the line as it is (indented, with its white space).</summary>
        WriteIndentedWhiteSpaceLine,
        /// <summary>Write an empty line in its place.</summary>
        WriteIndentedLine,
        /// <summary>Skip null and empty lines; white-space lines are written.</summary>
        SkipNullEmpty
    }

    internal enum IndentedTextWriterState
    {
        AfterNewLine = 0,
        AfterIndent,
        AfterText
    }
}
