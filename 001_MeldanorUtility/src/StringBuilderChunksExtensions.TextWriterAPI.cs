/*
 * Gives StringBuilder the Write, WriteLine, Flush and FlushAsync calls of a TextWriter, so code
 * written in that call shape can target a builder directly. Each Write overload forwards to the
 * matching Append or AppendFormat. Each WriteLine overload does the same, then calls AppendLine,
 * which adds Environment.NewLine. The methods keep no state; all output goes into the builder
 * given as the first argument, in call order.
 */
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Meldanor.Utility
{
    /// <summary>
    /// Provides a <see cref="TextWriter"/>-compatible API for <see cref="System.Text.StringBuilder"/>
    /// </summary>
    public static class StringBuilderAsTextWriterExtensions
    {
        /// <remarks>No effect.</remarks>
        public static void Flush(this StringBuilder sb) { }

        /// <summary>
        /// Returns an already completed task, so awaiting it finishes at once. Like Flush, it has
        /// nothing to push out because the builder holds all text directly.
        /// </summary>
        public static Task FlushAsync(this StringBuilder sb) => Task.CompletedTask;

        /// <summary>
        /// Unsigned types are outside the Common Language Specification, so this overload and the
        /// uint one are marked non-compliant, which lets the other overloads stay compliant.
        /// </summary>
        [System.CLSCompliant(false)]
        public static void Write(this StringBuilder sb, ulong value) { sb.Append(value); }

        [System.CLSCompliant(false)]
        public static void Write(this StringBuilder sb, uint value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, StringBuilder value) { sb.Append(value); }

        /// <summary>
        /// A call with one string argument binds here rather than to the format overloads. Braces
        /// in plain text are therefore appended as they are and not parsed as placeholders.
        /// </summary>
        public static void Write(this StringBuilder sb, string value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, object value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, long value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, int value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, double value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, decimal value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, char value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, bool value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, float value) { sb.Append(value); }

        public static void Write(this StringBuilder sb, char[]? buffer) { sb.Append(buffer); }

        /// <summary>
        /// Appends count chars starting at index. For a buffer holding "hello", index 1 and count 3
        /// append "ell". A range past the array's end makes Append throw.
        /// </summary>
        public static void Write(this StringBuilder sb, char[] buffer, int index, int count) { sb.Append(buffer, index, count); }

        public static void Write(this StringBuilder sb, string format, object? arg)
        {
            // Formats with the current thread culture. For example, "{0}" with 1.5 under a German
            // culture appends "1,5".
            sb.AppendFormat(CultureInfo.CurrentCulture, format, arg);
        }

        public static void Write(this StringBuilder sb, string format, object? arg0, object? arg1)
        {
            sb.AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1);
        }

        public static void Write(this StringBuilder sb, string format, object? arg0, object? arg1, object? arg2)
        {
            sb.AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1, arg2);
        }

        /// <summary>
        /// Four or more format arguments arrive here packed in one array, which AppendFormat reads
        /// by placeholder position.
        /// </summary>
        public static void Write(this StringBuilder sb, string format, params object?[] arg)
        {
            sb.AppendFormat(CultureInfo.CurrentCulture, format, arg);
        }

        /// <summary>
        /// Adds only the line terminator, which gives an empty line when called at the start of a
        /// line.
        /// </summary>
        public static void WriteLine(this StringBuilder sb)
        {
            sb.AppendLine();
        }

        [System.CLSCompliant(false)]
        public static void WriteLine(this StringBuilder sb, ulong value) { sb.Append(value).AppendLine(); }

        [System.CLSCompliant(false)]
        public static void WriteLine(this StringBuilder sb, uint value) { sb.Append(value).AppendLine(); }

        /// <summary>
        /// AppendLine is chained onto the builder that Append returns, so the value is always
        /// followed by its terminator in the same call.
        /// </summary>
        public static void WriteLine(this StringBuilder sb, StringBuilder? value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, string? value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, object value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, long value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, int value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, double value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, decimal value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, char value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, bool value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, float value) { sb.Append(value).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, char[] buffer) { sb.Append(buffer).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, char[] buffer, int index, int count) { sb.Append(buffer, index, count).AppendLine(); }

        public static void WriteLine(this StringBuilder sb, string format, object? arg)
        {
            sb.AppendFormat(CultureInfo.CurrentCulture, format, arg).AppendLine();
        }

        public static void WriteLine(this StringBuilder sb, string format, object? arg0, object? arg1)
        {
            sb.AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1).AppendLine();
        }

        public static void WriteLine(this StringBuilder sb, string format, object? arg0, object? arg1, object? arg2)
        {
            sb.AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1, arg2).AppendLine();
        }

        public static void WriteLine(this StringBuilder sb, string format, params object?[] arg)
        {
            sb.AppendFormat(CultureInfo.CurrentCulture, format, arg).AppendLine();
        }
    }
}
