/*
 * Wraps an UnmanagedMemoryStream in a read-only struct so it can be used through the seekable and
 * synchronous-readable stream interfaces. AssertStream is the way to build one from any Stream: it
 * checks the runtime type, and the private constructor rejects null. Every stream member forwards
 * to the wrapped stream. Equality is reference identity of that stream, so two wrappers around the
 * same stream compare equal.
 */
using System;
using System.IO;
using Meldanor.Utility;
using Meldanor.Utility.IO;

namespace Meldanor.Utility.IO
{
    /// <summary>
    /// A structural typing cast of UnmanagedMemoryStream which enables
    /// the use of expression-form syntax to call Read via the use of IStream's
    /// Synchronous Extension Methods.
    /// <para>
    /// This type cannot be used as parameter in any other extension method,
    /// not does it define any members outwith the type cast definition
    /// itself.
    /// </para>
    /// </summary>
    public readonly struct ReadableUnmanagedMemoryStream2 :
        ISeekableStream,
        ISynchronousReadableStream,
        IIs<UnmanagedMemoryStream>,
        IEquatable<ReadableUnmanagedMemoryStream2>
    {
        public static implicit operator UnmanagedMemoryStream(ReadableUnmanagedMemoryStream2 self)
        {
            return self.Self;
        }
        public static ReadableUnmanagedMemoryStream2 AssertStream(Stream stream)
        {
            if (stream == null)
            {
                throw new ArgumentNullException(nameof(stream));
            }

            Type actual = stream.GetType();
            // IsAssignableFrom accepts UnmanagedMemoryStream and any subclass of it; a
            // MemoryStream, for example, fails here and reaches the ArgumentException.
            if (RuntimeType.IsAssignableFrom(actual))
            {
                // The type check above guarantees this cast succeeds.
                return new ReadableUnmanagedMemoryStream2((UnmanagedMemoryStream)(object)stream);
            }

            throw new ArgumentException(
                "Expected Stream to be an instance of \"" + RuntimeType.FullName + "\" but" +
                " encountered \"" + actual.FullName + "\" instead."
            );
        }
        private ReadableUnmanagedMemoryStream2(UnmanagedMemoryStream stream)
        {
            this.Self = stream ?? throw new ArgumentNullException(nameof(stream));
        }

        public UnmanagedMemoryStream Self { get; }
        /// <summary>
        /// Returns the same instance as Self, typed as Stream.
        /// </summary>
        Stream IIs<Stream>.Self => this.Self;
        public static Type RuntimeType { get; } = typeof(UnmanagedMemoryStream);

        /// <summary>
        /// Disposes the shared underlying stream, so every copy of this struct then refers to a
        /// disposed stream.
        /// </summary>
        public void Dispose()
        {
            this.Self.Dispose();
        }

        /// <summary>
        /// The offset is always measured from the start of the stream.
        /// </summary>
        public void Seek(long absoluteOffset)
        {
            this.Self.Seek(absoluteOffset, SeekOrigin.Begin);
        }
        /// <summary>
        /// Takes the origin first, the reverse of Stream.Seek's argument order.
        /// </summary>
        public void Seek(SeekOrigin origin, long offset)
        {
            this.Self.Seek(offset, origin);
        }

        public long Position
        {
            get
            {
                return this.Self.Position;
            }
        }

        public long Length
        {
            get
            {
                return this.Self.Length;
            }
        }

        /// <summary>
        /// Returns the number of bytes actually read, which is 0 at the end of the stream.
        /// </summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            return this.Self.Read(buffer, offset, count);
        }
        public override bool Equals(object obj)
        {
            if (obj is ReadableUnmanagedMemoryStream2)
            {
                ReadableUnmanagedMemoryStream2 other = (ReadableUnmanagedMemoryStream2)obj;
                return object.ReferenceEquals(this.Self, other.Self);
            }
            // A default instance has a null Self, so it never equals a Stream, though two default
            // instances do equal each other.
            if (obj is Stream)
            {
                Stream other = (Stream)obj;
                return this.Self != null && object.ReferenceEquals(this.Self, other);
            }
            return false;
        }
        public bool Equals(ReadableUnmanagedMemoryStream2 other)
        {
            return object.ReferenceEquals(this.Self, other.Self);
        }
        public override int GetHashCode()
        {
            // Uses the wrapped stream's hash, so wrappers that compare equal also hash alike.
            return this.Self.GetHashCode();
        }
        public static bool operator ==(ReadableUnmanagedMemoryStream2 left, ReadableUnmanagedMemoryStream2 right)
        {
            return left.Equals(right);
        }
        public static bool operator !=(ReadableUnmanagedMemoryStream2 left, ReadableUnmanagedMemoryStream2 right)
        {
            return !left.Equals(right);
        }
    }
}
