using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
namespace Meldanor.Utility
{
    /// <summary>
    /// Useful extension methods for exceptions.
    /// </summary>
    public static class ExceptionExtensions
    {
        /// <summary>
        /// Generates an error string describing the exception.
        /// </summary>
        /// <param name="exception">The exception to describe.</param>
        /// <returns>An error string.</returns>
        /// <exception cref="ArgumentNullException">
        /// No argument can be null.
        /// </exception>
        public static string WriteTo (this Exception exception)
        {
            using var writer = new StringWriter (CultureInfo.InvariantCulture);
            WriteTo (exception, writer);
            return writer.ToString ();
        }

        /// <summary>
        /// Generates an error string describing the exception.
        /// </summary>
        /// <param name="exception">The exception to describe.</param>
        /// <param name="writer">The StringWriter to receive the string.</param>
        /// <exception cref="ArgumentNullException">
        /// No argument can be null.
        /// </exception>
        public static void WriteTo (this Exception exception, TextWriter writer)
        {
            if (exception == null)
            {
                throw new ArgumentNullException (nameof (exception));
            }

            if (writer == null)
            {
                throw new ArgumentNullException (nameof (writer));
            }

            for (var first = true; exception != null; exception = exception.InnerException)
            {
                if (!first)
                {
                    writer.WriteLine ();
                    writer.WriteLine ();
                }

                first = false;

                writer.WriteLine (exception.Message);
                writer.Write ("HRESULT: ");
                writer.WriteLine ("{0} 0x{0:X8}", exception.HResult);
                writer.WriteLine (exception.GetType ().FullName);

                if (exception.Data.Count > 0)
                {
                    writer.WriteLine ("Exception.Data:");

                    foreach (var key in exception.Data.Keys)
                    {
                        writer.Write (key.ToString ());
                        writer.Write (": \"");
                        writer.Write (exception.Data[key]);
                        writer.WriteLine ("\"");
                    }
                }

                writer.WriteLine (exception.StackTrace ?? "(null StackTrace)");
            }
        }

        /// <summary>
        /// Asynchronously generates an error string describing the exception.
        /// </summary>
        /// <param name="exception">The exception to describe.</param>
        /// <param name="writer">The StringWriter to receive the string.</param>
        /// <exception cref="ArgumentNullException">
        /// No argument can be null.
        /// </exception>
        public static async Task WriteToAsync (this Exception exception, TextWriter writer)
        {
            if (exception == null)
            {
                throw new ArgumentNullException (nameof (exception));
            }

            if (writer == null)
            {
                throw new ArgumentNullException (nameof (writer));
            }

            var first = true;

            while (exception != null)
            {
                if (!first)
                {
                    await writer.WriteLineAsync ()
                        .ConfigureAwait (false);
                    await writer.WriteLineAsync ()
                        .ConfigureAwait (false);
                }

                first = false;

                await writer.WriteLineAsync (exception.Message)
                    .ConfigureAwait (false);
                await writer.WriteAsync ("HRESULT: ")
                    .ConfigureAwait (false);
                await writer.WriteAsync (exception.HResult.ToStringInvariant ())
                    .ConfigureAwait (false);
                await writer.WriteAsync (" 0x")
                    .ConfigureAwait (false);
                await writer.WriteAsync (exception.HResult.ToStringInvariant("X8"))
                    .ConfigureAwait (false);
                await writer.WriteLineAsync ()
                    .ConfigureAwait (false);
                await writer.WriteLineAsync (exception.GetType ().FullName)
                    .ConfigureAwait (false);

                if (exception.Data.Count > 0)
                {
                    await writer.WriteLineAsync ("Exception.Data:")
                        .ConfigureAwait (false);

                    foreach (var key in exception.Data.Keys)
                    {
                        await writer.WriteAsync (key?.ToString() ?? "(null)")
                            .ConfigureAwait (false);
                        await writer.WriteAsync (": \"")
                            .ConfigureAwait (false);
                        await writer.WriteAsync (exception.Data[key]?.ToString() ?? "(null)")
                            .ConfigureAwait(false);
                        await writer.WriteLineAsync ("\"")
                            .ConfigureAwait (false);
                    }
                }

                await writer.WriteLineAsync (exception.StackTrace ?? "StackTrace: (null)")
                    .ConfigureAwait (false);

                exception = exception.InnerException;
            }
        }

        /// <summary>
        /// Generates an error string describing the exception.
        /// </summary>
        /// <param name="exception">The exception to describe.</param>
        /// <param name="stringBuilder">The StringBuilder to receive the string.</param>
        /// <exception cref="ArgumentNullException">
        /// No argument can be null.
        /// </exception>
        public static void WriteTo (this Exception exception, StringBuilder stringBuilder)
        {
            WriteTo (exception, stringBuilder, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Generates an error string describing the exception.
        /// </summary>
        /// <param name="exception">The exception to describe.</param>
        /// <param name="stringBuilder">The StringBuilder to receive the string.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <exception cref="ArgumentNullException">
        /// No argument can be null.
        /// </exception>
        public static void WriteTo (this Exception exception, StringBuilder stringBuilder, IFormatProvider formatProvider)
        {
            if (exception == null)
            {
                throw new ArgumentNullException (nameof (exception));
            }

            if (stringBuilder == null)
            {
                throw new ArgumentNullException (nameof (stringBuilder));
            }

            using var writer = new StringWriter (stringBuilder, formatProvider);
            WriteTo (exception, writer);
        }

        /// <summary>
        /// Generates a safe file name for the specified exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="computeHashUsingMessage">if set to <see langword="true"/> compute hash using exception messages.</param>
        /// <returns>A safe file name for the exception.</returns>
        /// <exception cref="ArgumentNullException"><paramref name="exception"/> is <see langword="null"/>.</exception>
        public static string GenerateFileName (this Exception exception, bool computeHashUsingMessage)
        {
            if (exception == null)
            {
                throw new ArgumentNullException (nameof (exception));
            }

            var hash = (int) 27; // I am a prime number!
            var stringBuilder = new StringBuilder ();

            var firstException = true;
            for (var ex = exception ; ex != null ; ex = ex.InnerException)
            {
                if (computeHashUsingMessage)
                {
                    AppendHash (ref hash, ex.Message);
                }

                AppendHash (ref hash, ex.StackTrace);

                if (firstException)
                {
                    firstException = false;
                }
                else
                {
                    stringBuilder.Append (' ');
                }

                AppendExceptionClassNameSafe (stringBuilder, ex.GetType ().Name);
            }

            var exceptionName =
                (stringBuilder.Length > 100) ?
                stringBuilder.ToString (stringBuilder.Length - 100, 100) :
                stringBuilder.ToString ();

            return string.Format (
                CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH-mm-ss} - {1:X8} - {2}.txt",
                DateTime.UtcNow, hash, exceptionName);
        }

        private static void AppendHash (ref int hash, string value)
        {
            if (value == null)
            {
                return;
            }

            foreach (var ch in value)
            {
                hash = 13 * hash + ch.GetHashCode ();
            }
        }

        private static void AppendExceptionClassNameSafe (StringBuilder sb, string typeName)
        {
            var check =
                typeName.EndsWith ("Exception", StringComparison.Ordinal) ?
                (typeName.Length - "Exception".Length) : typeName.Length;

            for (var index = 0 ; index < check ; index += 1)
            {
                var ch = typeName[index];
                if (PathUtility.FileNameCharacterIsValid (ch))
                {
                    sb.Append (ch);
                }
                else
                {
                    sb.Append ('_');
                }
            }
        }
    }
}
