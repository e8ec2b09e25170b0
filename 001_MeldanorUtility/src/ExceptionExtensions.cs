/*
 * Renders exceptions as multi-line diagnostic text and builds file names from them. Every public
 * WriteTo form funnels into the writer-based WriteTo, which wraps the target in an indented writer
 * and walks the InnerException chain. WriteSingleException writes one block per exception, and an
 * AggregateException hands its inner list to WriteAggregateException, which recurses one indent
 * deeper with a depth counter. GenerateFileName separately hashes messages and stack traces along
 * the chain. The SetData helpers store values in Exception.Data and return the same exception for
 * chaining.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using Meldanor.Utility.IO;
using Meldanor.Utility.Linq;

namespace Meldanor.Utility
{
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Returns a string value in the form of: description
        ///
        /// [type name]
        ///
        /// HResult: [decimal] [0xhex]
        ///
        /// [data keys and values]
        ///
        /// [stack trace]
        /// </summary>
        public static string WriteTo(this Exception exception)
        {
            // A null exception yields an empty string here, whereas the StringBuilder and async
            // forms throw.
            if (exception == null)
            {
                return string.Empty;
            }

            // Invariant culture makes the numeric HRESULT and entry counts format the same on
            // every machine.
            using var stringWriter = new StringWriter(CultureInfo.InvariantCulture);
            WriteTo(exception, stringWriter);
            return stringWriter.ToString();
        }

        public static void WriteTo(this Exception exception, TextWriter writer)
        {
            // Both null checks return without throwing; a null exception still leaves one line in
            // the output.
            if (writer == null)
            {
                return;
            }
            
            if (exception == null)
            {
                writer.WriteLine("WriteSingleException called, but exception is null.");
                return;
            }

            // If the caller passed an indented writer, its current indent is kept and it is not
            // disposed. Only a wrapper created here is disposed; a using block on null does
            // nothing.
            IIndentedTextWriter? callerWriter = writer as IIndentedTextWriter;
            IIndentedTextWriter indentedWriter = callerWriter ?? IndentedTextWriter.New(writer, true);
            using (callerWriter == null ? indentedWriter : null)
            {
                WriteTo(exception, indentedWriter, 0);
            }
        }

        private static void WriteTo(this Exception exception, IIndentedTextWriter indentedWriter, int depth)
        {
            // Depth rises only through WriteAggregateException, so this stops output once
            // aggregate inner lists nest past depth 10.
            if (depth > 10)
            {
                indentedWriter.WriteLine("WriteTo maximum depth exceeded. Returning.");
                return;
            }

            Exception? ex = exception;
            bool first = true;

            // Walks the InnerException chain and separates the blocks with two blank lines.
            while (ex != null)
            {
                if (!first)
                {
                    indentedWriter.WriteLine();
                    indentedWriter.WriteLine();
                }
                else
                {
                    first = false;
                }

                WriteSingleException(indentedWriter.AsTextWriter, ex);

                // WriteAggregateException writes all of an aggregate's inner exceptions, so the
                // chain walk stops here and does not print its InnerException a second time.
                if (ex is AggregateException aggEx)
                {
                    WriteAggregateException(indentedWriter, aggEx, depth);
                    break;
                }

                if (ExceptionObjectTypeDoesOverrideToString(ex))
                {
                    string fullText = ex.ToString();
                    if (fullText.IsSet())
                    {
                        string[] lines = fullText.Split2(false, Environment.NewLine);
                        int maxLen = lines.Select(line => line.Length).Max();
                        string maxLengthDashStr = new string('-', maxLen);
                        indentedWriter.WriteLine("Overridden Exception.ToString() follows:");
                        indentedWriter.WriteLine(maxLengthDashStr);

                        foreach (string line in lines)
                        {
                            indentedWriter.WriteLine(line);
                        }

                        indentedWriter.WriteLine(maxLengthDashStr);
                    }
                }

                ex = ex.InnerException;
            }
        }

        /// <summary>
        /// Writes each entry of InnerExceptions under an indexed heading, one indent deeper. The
        /// using scope ends with each loop pass, so the indent drops back before the next heading.
        /// InnerException is written separately only if it is not, by reference, one of the listed
        /// entries.
        /// </summary>
        private static void WriteAggregateException(IIndentedTextWriter writer, AggregateException aggEx, int depth)
        {
            Exception? inner = aggEx.InnerException;
            bool foundInner = false;

            foreach ((Exception e, int index) in aggEx.InnerExceptions.WithIndex())
            {
                if (inner != null && ReferenceEquals(e, inner))
                {
                    foundInner = true;
                }

                writer.WriteLine();
                writer.WriteLine("InnerExceptions[{0:D}]", index);
                using var depthIncrement = writer.IncrementDepth();
                WriteTo(e, writer, depth + 1);
            }

            if (inner != null && !foundInner)
            {
                writer.WriteLine();
                writer.WriteLine("Default InnerException");
                using var depthIncrement = writer.IncrementDepth();
                WriteTo(inner, writer, depth + 1);
            }
        }

        /// <summary>
        /// Block layout: quoted message, full type name in brackets, subclass fields, HRESULT,
        /// optional help link, source and target site, the Data entries, then the stack trace.
        /// </summary>
        private static void WriteSingleException(TextWriter writer, Exception exception)
        {
            if (writer == null)
            {
                return;
            }

            if (exception == null)
            {
                writer.WriteLine("WriteSingleException called, but exception is null.");
                return;
            }

            writer.Write('"');
            writer.Write(exception.Message);
            writer.Write('"');
            writer.WriteLine();
            writer.Write('[');
            writer.Write(exception.GetType().FullName);
            writer.Write(']');
            writer.WriteLine();
            WriteKnownSubclassData(writer, exception);
            // The same argument fills both slots, first in decimal and then as eight hex digits;
            // an HResult of -1 prints as "-1 0xFFFFFFFF".
            writer.WriteLine("HRESULT: {0} 0x{0:X8}", exception.HResult);
            string? helpLink = exception.HelpLink;
            if (helpLink != null)
            {
                writer.WriteLine("HelpLink: {0}", helpLink);
            }

            string? source = exception.Source;
            if (source != null)
            {
                writer.WriteLine("Source: {0}", source);
            }

            MethodBase? targetSite = exception.TargetSite;
            if (targetSite != null)
            {
                writer.WriteLine("TargetSite: {0}", targetSite);
            }

            IDictionary? data = exception.Data;

            if (data == null)
            {
                writer.WriteLine("Exception.Data: null");
            }
            else if (data.Count == 0)
            {
                writer.WriteLine("Exception.Data: empty");
            }
            else
            {
                writer.WriteLine("Exception.Data: ({0:N0} entries)", data.Count);

                // Entries with a null key are skipped; each value is written in quotes through
                // TextWriter.Write(object).
                foreach (object key in exception.Data.Keys)
                {
                    if (key == null)
                    {
                        continue;
                    }

                    writer.Write(key.ToString());
                    writer.Write(": \"");
                    writer.Write(data[key]);
                    writer.WriteLine("\"");
                }
            }

            WriteStackTrace(writer, exception.StackTrace);
        }

        /// <summary>
        /// Null and empty traces get different labels. For an indented writer the trace is split so
        /// each line gets the current indent; a plain writer receives it in one write.
        /// </summary>
        private static void WriteStackTrace(TextWriter writer, string? stackTrace)
        {
            if (stackTrace == null)
            {
                writer.WriteLine("Stack trace: null");
            }
            else if (stackTrace.Length == 0)
            {
                writer.WriteLine("Stack trace: empty");
            }
            else if (writer is IIndentedTextWriter)
            {
                writer.WriteLine("Stack trace:");
                
                foreach (string line in stackTrace.SplitLines(false))
                {
                    writer.WriteLine(line);
                }
            }
            else
            {
                writer.WriteLine("Stack trace:");
                writer.WriteLine(stackTrace);
            }
        }

        /// <summary>
        /// Adds fields specific to a few framework exception types. Subclass details are handled by
        /// nested switches inside the base-type case, such as ActualValue for
        /// ArgumentOutOfRangeException after ParamName.
        /// </summary>
        private static void WriteKnownSubclassData(TextWriter writer, Exception ex)
        {
            switch (ex)
            {
                case FileNotFoundException fnfEx:
                    writer.WriteLine("FileName: {0}", fnfEx.FileName);

                    if (fnfEx.FusionLog.IsSet())
                    {
                        writer.WriteLine("FusionLog: {0}", fnfEx.FusionLog);
                    }

                    break;

                case ArgumentException argEx:
                    writer.WriteLine("ParamName: {0}", argEx.ParamName);

                    switch (argEx)
                    {
                        case ArgumentOutOfRangeException aoorEx:
                            writer.WriteLine("ActualValue: {0}", aoorEx.ActualValue);
                            break;
                    }

                    break;

                case TypeLoadException tlEx:
                    writer.WriteLine("TypeName: {0}", tlEx.TypeName);
                    break;

                case OperationCanceledException ocEx:
                    switch (ocEx)
                    {
                        case TaskCanceledException tcEx:
                            writer.WriteLine("Task.Type: {0}", tcEx.Task?.GetType());
                            break;
                    }

                    break;

                case AggregateException aggEx:
                {
                    bool anyInner = false;

                    foreach ((Exception e, int i) in aggEx.InnerExceptions.WithIndex())
                    {
                        // The message passes through Ellipsis2 with a limit of 50 and an ellipsis
                        // character, and a null message becomes empty. CR and LF are then escaped
                        // so each entry stays on one line.
                        string msg = e.Message?.Ellipsis2(50, "…") ?? string.Empty;
                        msg = msg.ReplaceOrd("\r", "\\r").ReplaceOrd("\n", "\\n");
                        writer.WriteLine("InnerExceptions[{0:D}]: {1} \"{2}\"", i, e.GetType().Name, msg);
                        anyInner = true;
                    }

                    if (!anyInner)
                    {
                        writer.WriteLine("InnerExceptions.Length == 0");
                    }

                    break;
                }

                case FileLoadException flEx:
                    writer.WriteLine("FileName: {0}", flEx.FileName ?? "(null)");
                    writer.WriteLine("FusionLog: {0}", flEx.FusionLog ?? "(null)");
                    break;
            }
        }

        /// <summary>
        /// Returns true if the type declares a &quot;public override string ToString()&quot; method, i.e. if it overrides Exception.ToString()
        /// </summary>
        private static bool ExceptionObjectTypeDoesOverrideToString(Exception ex)
        {
            // Asks reflection for the public, parameterless instance ToString, which resolves to
            // the most derived override. A DeclaringType other than Exception means some class in
            // the hierarchy overrides it.
            if (ex == null)
            {
                throw new ArgumentNullException(nameof(ex));
            }

            MethodInfo? getMethod = ex.GetType().GetMethod("ToString", BindingFlags.Public | BindingFlags.Instance,
                                                           null, Type.EmptyTypes, null);

            if (getMethod == null)
            {
                return false;
            }

            // ReSharper disable once PossibleNullReferenceException
            if (getMethod.DeclaringType != typeof(Exception))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the text returned by <see cref="WriteTo(Exception)" /> to the specified TextWriter. Returns a task object.
        /// </summary>
        public static Task WriteToAsync(this Exception exception, TextWriter writer)
        {
            // The text is built synchronously with the writer's own format provider. Only the
            // final write to writer is asynchronous, and its task is returned without awaiting.
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            if (writer == null)
            {
                throw new ArgumentNullException(nameof(writer));
            }

            string exceptionText;

            using (var stringWriter = new StringWriter(writer.FormatProvider))
            {
                WriteTo(exception, stringWriter);
                exceptionText = stringWriter.ToString();
            }

            Task task = writer.WriteAsync(exceptionText);
            return task;
        }

        /// <summary>
        /// Appends the text returned by <see cref="WriteTo(Exception)" /> to the specified StringBuilder using <see cref="CultureInfo.InvariantCulture"/>.
        /// </summary>
        public static void WriteTo(this Exception exception, StringBuilder stringBuilder)
            => WriteTo(exception, stringBuilder, CultureInfo.InvariantCulture);

        /// <summary>
        /// Appends the text returned by <see cref="WriteTo(Exception)" /> to the specified StringBuilder using the specified format provider.
        /// </summary>
        public static void WriteTo(this Exception exception, StringBuilder stringBuilder, IFormatProvider formatProvider)
        {
            // The StringWriter writes straight into the caller's builder, so the text is appended
            // after any existing content.
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            if (stringBuilder == null)
            {
                throw new ArgumentNullException(nameof(stringBuilder));
            }

            using var sw = new StringWriter(stringBuilder, formatProvider);
            WriteTo(exception, sw);
        }

        /// <summary>
        /// Generates an informative string based on the current date (e.g. &quot;2014-11-25 12-40-36&quot;),
        /// the exception class names, as well as a hash of the stack traces.
        /// </summary>
        public static string GenerateFileName(this Exception exception, bool computeHashUsingMessage)
        {
            // The hash starts at 27, and each character folds in as 13 × hash + the character's
            // hash code. This runs over every stack trace, and every message when requested, down
            // the chain; a null message or trace adds nothing. Type names are joined with spaces.
            // Output shape: UTC time as yyyy-MM-dd HH-mm-ss, the hash as eight hex digits, the
            // names, then ".txt".
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            int hash = 27;
            bool first = true;

            var sb = new StringBuilder();

            for (Exception? ex = exception; ex != null; ex = ex.InnerException)
            {
                if (computeHashUsingMessage)
                {
                    AppendHash(ref hash, ex.Message);
                }

                AppendHash(ref hash, ex.StackTrace);

                if (!first)
                {
                    sb.Append(' ');
                }
                else
                {
                    first = false;
                }

                AppendExceptionClassNameSafe(sb, ex.GetType().Name);
            }

            // Only the last 100 characters of names are kept, which favours the innermost
            // exceptions. For 130 characters of names, characters 30 through 129 remain.
            string str = sb.Length > 100 ? sb.ToString(sb.Length - 100, 100) : sb.ToString();
            string fileName = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH-mm-ss} - {1:X8} - {2}.txt",
                DateTime.UtcNow, hash, str);

            return fileName;
        }

        private static void AppendHash(ref int hash, string? value)
        {
            if (value == null)
            {
                return;
            }

            foreach (char c in value)
            {
                hash = 13 * hash + c.GetHashCode();
            }
        }

        /// <summary>
        /// Drops a trailing "Exception" and replaces each character that PathUtility rejects with
        /// '_'. InvalidOperationException contributes "InvalidOperation"; a type named exactly
        /// Exception contributes nothing.
        /// </summary>
        private static void AppendExceptionClassNameSafe(StringBuilder sb, string typeName)
        {
            int len = typeName.EndsWith("Exception", StringComparison.Ordinal)
                ? typeName.Length - "Exception".Length
                : typeName.Length;

            for (int i = 0; i < len; i++)
            {
                char c = typeName[i];
                if (PathUtility.FileNameCharacterIsValid(c))
                {
                    sb.Append(c);
                }
                else
                {
                    sb.Append('_');
                }
            }
        }

        /// <summary>
        /// Stores any object under key in Exception.Data, replacing an existing entry, and returns
        /// the same exception so calls can chain.
        /// </summary>
        [Obsolete("Use SetData<TException,TData> instead.")]
        [return: ReturnsThis]
        public static TException SetData<TException>(this TException exception, string key, object value)
            where TException : Exception
        {
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            exception.Data[key] = value;
            return exception;
        }
        
        /// <summary>
        /// Sets the data associated with the specified key to the specified value and returns the same instance of the original exception.
        /// </summary>
        /// <exception cref="ArgumentNullException">When the exception or key parameter is null.</exception>
        [return: ReturnsThis]
        public static TException SetData<TException, TData>(this TException exception, string key, TData value)
            where TException : Exception
            where TData : ISerializable
        {
            // Same contract as the obsolete overload, except that the value type is constrained to
            // ISerializable. Assigning through the indexer replaces any existing entry for key.
            if (exception == null)
            {
                throw new ArgumentNullException(nameof(exception));
            }

            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            exception.Data[key] = value;
            return exception;
        }
    }
}
