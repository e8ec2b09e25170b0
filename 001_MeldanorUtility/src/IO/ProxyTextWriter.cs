/*
 * Forwards each overridden TextWriter member (Write and WriteLine overloads, their async forms,
 * Flush, Encoding, FormatProvider and NewLine) straight to the wrapped Subject. Subclasses such as
 * the indenting writer override these members to add behaviour before and after forwarding.
 * Disposal disposes Subject unless LeaveOpen is set. The IConvertTo implementation wraps this
 * proxy in a non-generic ProxyTextWriterAny.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Meldanor.Utility.IO
{
    public static class ProxyTextWriter
    {
        /// <summary>
        /// leaveOpen defaults to false here, so disposing the returned proxy also disposes subject
        /// unless told otherwise.
        /// </summary>
        public static ProxyTextWriter<TTextWriter> New<TTextWriter>(TTextWriter subject, bool leaveOpen = false)
            where TTextWriter : TextWriter
        {
            return new ProxyTextWriter<TTextWriter>(subject, leaveOpen);
        }
    }

    /// <summary>
    /// Fixes the type parameter to TextWriter so wrappers of any concrete writer type share one
    /// type.
    /// </summary>
    public class ProxyTextWriterAny : ProxyTextWriter<TextWriter>
    {
        public ProxyTextWriterAny(TextWriter subject, bool leaveOpen) : base(subject, leaveOpen)
        {
        }
    }

    /// <summary>
    /// Proxies TextWriter implementation to inner TextWriter
    /// </summary>
    /// <typeparam name="TTextWriter">Subject</typeparam>
    public partial class ProxyTextWriter<TTextWriter> : TextWriter, IConvertTo<ProxyTextWriterAny>
        where TTextWriter : TextWriter
    {
        /// <summary>
        /// The new wrapper gets this proxy's LeaveOpen value. With false, disposing the wrapper
        /// disposes this proxy, which in turn disposes Subject.
        /// </summary>
        ProxyTextWriterAny IConvertTo<ProxyTextWriterAny>.Convert()
        {
            return new ProxyTextWriterAny(this, LeaveOpen);
        }

        public ProxyTextWriter(TTextWriter subject, bool leaveOpen)
        {
            // A null subject throws here, so later members can use Subject without null checks.
            Subject = subject ?? throw new ArgumentNullException(nameof(subject));
            LeaveOpen = leaveOpen;
        }

        public TTextWriter Subject { get; }
        public bool LeaveOpen { get; }
        /// <summary>
        /// Set only after base disposal completes, and the setter is left open to subclasses.
        /// </summary>
        public bool IsDisposed { get; protected set; }

        /// <summary>
        /// Reports Subject's encoding and format provider rather than the base TextWriter defaults.
        /// </summary>
        public override Encoding Encoding => Subject.Encoding;
        public override IFormatProvider FormatProvider => Subject.FormatProvider;

        public override string NewLine
        {
            // NewLine lives on Subject, so setting it here changes the line ending for everyone
            // writing to that Subject.
            get => Subject.NewLine;
            set => Subject.NewLine = value;
        }

        // Flush and FlushAsync are virtual
        public override void Flush() => Subject.Flush();
        /// <summary>
        /// Flushing goes straight to Subject; the proxy keeps no buffer of its own.
        /// </summary>
        public override Task FlushAsync() => Subject.FlushAsync();

        // It is customary to have all the Write and WriteLine overloads for TextWriter
        // which all delegate to wrapped TextWriter Subject

        public override void Write(string format, params object?[] arg) => Subject.Write(format, arg);
        public override void Write(string format, object? arg0, object? arg1, object? arg2) => Subject.Write(format, arg0, arg1, arg2);
        public override void Write(string format, object? arg0, object? arg1) => Subject.Write(format, arg0, arg1);
        public override void Write(string format, object? arg0) => Subject.Write(format, arg0);
        public override void Write(string? value) => Subject.Write(value);
        public override void Write(object? value) => Subject.Write(value);
        public override void Write(long value) => Subject.Write(value);
        public override void Write(int value) => Subject.Write(value);
        public override void Write(double value) => Subject.Write(value);
        public override void Write(decimal value) => Subject.Write(value);
        public override void Write(char[] buffer, int index, int count) => Subject.Write(buffer, index, count);
        public override void Write(char[]? buffer) => Subject.Write(buffer);
        public override void Write(char value) => Subject.Write(value);
        public override void Write(bool value) => Subject.Write(value);
        public override void Write(float value) => Subject.Write(value);
        public override Task WriteAsync(string? value) => Subject.WriteAsync(value);
        public override Task WriteAsync(char value) => Subject.WriteAsync(value);
        public override Task WriteAsync(char[] buffer, int index, int count) => Subject.WriteAsync(buffer, index, count);





        public override void WriteLine(string format, object? arg0) => Subject.WriteLine(format, arg0);
        public override void WriteLine(string format, params object?[] arg) => Subject.WriteLine(format, arg);
        public override void WriteLine(string format, object? arg0, object? arg1, object? arg2) => Subject.WriteLine(format, arg0, arg1, arg2);
        public override void WriteLine(string format, object? arg0, object? arg1) => Subject.WriteLine(format, arg0, arg1);
        public override void WriteLine(string? value) => Subject.WriteLine(value);
        public override void WriteLine(float value) => Subject.WriteLine(value);
        public override void WriteLine() => Subject.WriteLine();
        public override void WriteLine(long value) => Subject.WriteLine(value);
        public override void WriteLine(int value) => Subject.WriteLine(value);
        public override void WriteLine(double value) => Subject.WriteLine(value);
        public override void WriteLine(decimal value) => Subject.WriteLine(value);
        public override void WriteLine(char[] buffer, int index, int count) => Subject.WriteLine(buffer, index, count);
        public override void WriteLine(char[]? buffer) => Subject.WriteLine(buffer);
        public override void WriteLine(char value) => Subject.WriteLine(value);
        public override void WriteLine(bool value) => Subject.WriteLine(value);
        public override void WriteLine(object? value) => Subject.WriteLine(value);
        public override Task WriteLineAsync() => Subject.WriteLineAsync();
        public override Task WriteLineAsync(char value) => Subject.WriteLineAsync(value);
        public override Task WriteLineAsync(char[] buffer, int index, int count) => Subject.WriteLineAsync(buffer, index, count);
        public override Task WriteLineAsync(string? value) => Subject.WriteLineAsync(value);

        [CLSCompliant(false)]
        public override void Write(ulong value) => Subject.Write(value);

        [CLSCompliant(false)]
        public override void Write(uint value) => Subject.Write(value);

        [CLSCompliant(false)]
        public override void WriteLine(ulong value) => Subject.WriteLine(value);

        [CLSCompliant(false)]
        public override void WriteLine(uint value) => Subject.WriteLine(value);




        /// <summary>
        /// TextWriter.Close calls Dispose(true), so closing follows the same LeaveOpen rule as
        /// disposing.
        /// </summary>
        public override void Close() => base.Close();

        protected override void Dispose(bool disposing)
        {
            // Subject is touched only on explicit disposal with LeaveOpen false; a finalizer call
            // with disposing false leaves it alone.
            if (disposing && !LeaveOpen)
            {
                Subject.Dispose();
            }
            base.Dispose(disposing);
            // IsDisposed is set even when Subject was left open.
            IsDisposed = true;
        }
    }
}
