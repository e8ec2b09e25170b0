using System.IO;
using System.Threading.Tasks;
using System;
using System.Threading;

namespace Meldanor.Utility
{
    // https://stackoverflow.com/a/653663
    // https://stackoverflow.com/a/274056
    // These should only be used when:
    //   1. The overloads named `ReadEntireContent` are slow and you've avoided opening the stream multiple times. [Note: The slowness is caused by I/O]
    //   2. The stream's data cannot be consumed by `Stream.CopyTo` because either:
    //        a. the stream is non-seekable
    //        b. you want a completely different kind of data container as output like `int[][]` vs `byte[]`
    public static class StreamExtensions
    {
        public static byte[] ReadToEnd(this Stream seekableStream)
        {
            if (seekableStream == null)
                throw new ArgumentNullException(nameof(seekableStream));
            var streamLength = seekableStream.Length;
            var currentPosition = seekableStream.Position;
            var remaining = streamLength - currentPosition;
            if (remaining > int.MaxValue)
                throw new ArgumentException($"Stream's remaining data is larger than 2GiB.", nameof(seekableStream));
            return ReadAll(seekableStream, (int)remaining);
        }

        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static byte[] ReadAll(this Stream stream, int length)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            if (length < 0)
                throw new ArgumentOutOfRangeException(nameof(length), length, $"Value cannot be less than zero.");
            var buffer = new byte[length];
            var offset = 0;
            var remaining = length;
            int read;
            do
            {
                read = stream.Read(buffer, offset, remaining);
                offset += read;
                remaining = length - offset;
            } while (read > 0);
            return buffer;
        }

        // https://stackoverflow.com/a/9943969
        // https://stackoverflow.com/a/7051081
        // https://stackoverflow.com/a/9185383
        // https://docs.microsoft.com/en-us/dotnet/api/system.io.stream.copyto?view=netcore-3.1#remarks
        // NOTE: When you write data to disk, consider reading the data in 4095-byte chunks (slightly less than 4 KB = 4 x 1024bytes)
        //       The opearting system's internal buffer is 4 KB and so this leaves enough extra room for other stuff in the internal buffer.
        //       https://stackoverflow.com/a/5093845
        // Supposedly, choices about buffer sizes are likely useless:
        //       https://stackoverflow.com/a/4974554
        // https://stackoverflow.com/a/31360059
        // https://stackoverflow.com/a/2918791

        public static Task<byte[]> ReadToEndAsync(this Stream seekableStream)
        {
            if (seekableStream == null)
                throw new ArgumentNullException(nameof(seekableStream));
            var streamLength = seekableStream.Length;
            var currentPosition = seekableStream.Position;
            var remaining = streamLength - currentPosition;
            if (remaining > int.MaxValue)
                throw new ArgumentException($"Stream's remaining data is larger than 2GiB.", nameof(seekableStream));
            return seekableStream.ReadAllAsync((int)remaining);
        }

        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        /// <exception cref="ArgumentException"></exception>
        public static async Task<byte[]> ReadAllAsync(this Stream stream, int length, CancellationToken cancellationToken = default)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            if (length < 0)
                throw new ArgumentOutOfRangeException(nameof(length), length, $"Value cannot be less than zero.");
            var buffer = new byte[length];
            var offset = 0;
            var remaining = length;
            int read;
            do
            {
                read = await stream.ReadAsync(buffer, offset, remaining, cancellationToken).ConfigureAwait(false);
                offset += read;
                remaining = length - offset;
            } while (read > 0);
            return buffer;
        }


        /// <summary>
        /// Keeps reading from the stream until the entire buffer is written into or end-of-stream is reached.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <returns>Number of total bytes read</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static int ReadToFillBuffer(this Stream stream, byte[] buffer, int offset)
        {
            if (buffer is null)
                throw new ArgumentNullException(nameof(buffer));
            if (offset < 0 || offset >= buffer.Length)
                throw new ArgumentOutOfRangeException(nameof(offset), offset, $"Value must be an index inside the buffer.");
            return stream.ReadToFillBuffer(buffer, offset, buffer.Length - offset);
        }

        /// <summary>
        /// Keeps reading from the stream until the entire buffer is written into or end-of-stream is reached.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <returns>Number of total bytes read</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static int ReadToFillBuffer(this Stream stream, byte[] buffer, int offset, int count)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            Validate.ROCollectionTArguments(buffer, nameof(buffer), offset, nameof(offset), count, nameof(count), allowEmpty: false);
            var totalBytesRead = 0;
            while (count > 0)
            {
                var read = stream.Read(buffer, offset, count);
                totalBytesRead += read;
                if (read == 0)
                {
                    return totalBytesRead;
                }
                else if (read == count)
                {
                    return totalBytesRead;
                }
                else
                {
                    offset += read;
                    count -= read;
                }
            }
            return totalBytesRead;
        }

        /// <summary>
        /// Keeps reading from the stream until the entire buffer is written into or end-of-stream is reached.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <returns>Number of total bytes read</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static Task<int> ReadToFillBufferAsync(this Stream stream, byte[] buffer, int offset, CancellationToken cancellationToken = default)
        {
            if (buffer is null)
                throw new ArgumentNullException(nameof(buffer));
            if (offset < 0 || offset >= buffer.Length)
                throw new ArgumentOutOfRangeException(nameof(offset), offset, $"Value must be an index inside the buffer.");
            return stream.ReadToFillBufferAsync(buffer, offset, buffer.Length - offset, cancellationToken);
        }

        /// <summary>
        /// Keeps reading from the stream until the entire buffer is written into or end-of-stream is reached.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <returns>Number of total bytes read</returns>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public static async Task<int> ReadToFillBufferAsync(this Stream stream, byte[] buffer, int offset, int count, CancellationToken cancellationToken = default)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            Validate.ROCollectionTArguments(buffer, nameof(buffer), offset, nameof(offset), count, nameof(count), allowEmpty: false);
            var totalRead = 0;
            while (count > 0)
            {
                var read = await stream.ReadAsync(buffer, offset, count, cancellationToken).ConfigureAwait(false);
                totalRead += read;
                if (read == 0)
                {
                    return totalRead;
                }
                else if (read == count)
                {
                    return totalRead;
                }
                else
                {
                    offset += read;
                    count -= read;
                }
            }
            return totalRead;
        }


        public static FileInfo GetFileInfo(this FileStream fs)
        {
            if (fs == null)
                throw new ArgumentNullException(nameof(fs));
            var fileName = fs.Name;
            if (fileName != null && fileName.IsSet())
            {
                return new FileInfo(fileName);
            }
            else
            {
                throw new InvalidOperationException($"{nameof(FileStream)}.{nameof(FileStream.Name)} is null or empty.");
            }
        }
    }
}
