/*
 * Interfaces that expose a Stream through Self, along with a narrower set of operations: seeking
 * with position and length plus disposal, or synchronous reading into a byte array.
 */
using System;
using System.IO;

namespace Meldanor.Utility.IO
{
    /// <summary>A value that stands for an instance of <typeparamref name="T"/>.</summary>
    public interface IIs<out T>
    {
        T Self { get; }
    }

    public interface ISeekableStream : IIs<Stream>, IDisposable
    {
        void Seek(long absoluteOffset);
        void Seek(SeekOrigin origin, long offset);
        long Position { get; }
        long Length { get; }
    }

    public interface ISynchronousReadableStream : IIs<Stream>
    {
        int Read(byte[] buffer, int offset, int count);
    }
}
