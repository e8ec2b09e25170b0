using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Threading.Tasks;

namespace Meldanor.Utility;

/// <summary>
/// Provides various extension methods for the <see cref="Stream"/> class when dealing with cryptographic operations.
/// </summary>
/// <seealso cref="StreamExtensions"/>
/// <seealso cref="CryptoStrings"/>
public static class CryptoExtensions
{
    /// <summary>
    /// Reads the specified <see cref="Stream"/> and uses the given <see cref="HashAlgorithm"/> to compute a hash.
    /// </summary>
    /// <typeparam name="THash">The underlying <see cref="HashAlgorithm"/> object to use to compute the hash.</typeparam>
    /// <param name="stream">The stream to read and compute a hash for.</param>
    /// <param name="bufferSize">
    /// <para>Controls the size of the buffer to use when reading from the stream.</para>
    /// </param>
    /// <returns>Returns a byte array with the computed hash.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="stream"/> was <see langword="null"/>.</exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <see cref="HashAlgorithm.InputBlockSize">HashAlgorithm.InputBlockSize</see> is greater than <paramref name="bufferSize"/>.
    /// -or-
    /// The <paramref name="stream"/> is too large to transform and exceeds the maximum input size of the algorithm.
    /// </exception>
    /// <exception cref="InvalidOperationException"><see cref="HashAlgorithm.Hash">HashAlgorithm.Hash</see> unexpectedly returned <see langword="null"/>.</exception>
    /// <seealso cref="ComputeHashAsync{THash}(Stream, CancellationToken)"/>
    /// <seealso cref="ComputeHash(Stream, HashAlgorithm, int)"/>
    /// <seealso cref="ComputeHashAsync{THash}(Stream, int, CancellationToken)"/>
    /// <seealso cref="ComputeHashAsync(Stream, HashAlgorithm, int, CancellationToken)"/>
    public static byte[] ComputeHash<THash>(this Stream stream, int bufferSize = 4096)
        where THash : HashAlgorithm, new()
    {
        if (stream is null)
        {
            throw new ArgumentNullException(nameof(stream));
        }
        if (bufferSize < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(bufferSize), bufferSize, "Value cannot be less than 1.");
        }

        using THash hashAlgorithm = new();
        return stream.ComputeHash(hashAlgorithm, bufferSize);
    }

    /// <summary>
    /// Reads the specified <see cref="Stream"/> and uses the given <see cref="HashAlgorithm"/> to compute a hash.
    /// </summary>
    /// <param name="stream">The stream to read and compute a hash for.</param>
    /// <param name="hashAlgorithm">The <see cref="HashAlgorithm"/> object to use to compute the hash.</param>
    /// <param name="bufferSize">
    /// <para>Controls the size of the buffer to use when reading from the stream.</para>
    /// </param>
    /// <returns>Returns a byte array with the computed hash.</returns>
    /// <exception cref="ArgumentNullException">Either <paramref name="stream"/> or <paramref name="hashAlgorithm"/> was <see langword="null"/>.</exception>
    /// <exception cref="ArgumentOutOfRangeException">
    /// <see cref="HashAlgorithm.InputBlockSize">HashAlgorithm.InputBlockSize</see> is greater than <paramref name="bufferSize"/>.
    /// -or-
    /// The <paramref name="stream"/> is too large to transform and exceeds the maximum input size of the algorithm.
    /// </exception>
    /// <exception cref="InvalidOperationException"><see cref="HashAlgorithm.Hash">HashAlgorithm.Hash</see> unexpectedly returned <see langword="null"/>.</exception>
    /// <seealso cref="ComputeHash{THash}(Stream, int)"/>
    /// <seealso cref="ComputeHashAsync{THash}(Stream, CancellationToken)"/>
    /// <seealso cref="ComputeHashAsync{THash}(Stream, int, CancellationToken)"/>
    /// <seealso cref="ComputeHashAsync(Stream, HashAlgorithm, int, CancellationToken)"/>
    public static byte[] ComputeHash(this Stream stream, HashAlgorithm hashAlgorithm, int bufferSize = 4096)
    {
        if (stream is null)
        {
            throw new ArgumentNullException(nameof(stream));
        }
        if (hashAlgorithm is null)
        {
            throw new ArgumentNullException(nameof(hashAlgorithm));
        }
        if (bufferSize < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(bufferSize), bufferSize, "Value cannot be less than 1.");
        }

        if (bufferSize < hashAlgorithm.InputBlockSize)
        {
            string message = StringFormatExtensions.Fmt(
                "Value cannot be less than the HashAlgorithm's input block size ({0}.InputBlockSize == {1})",
                hashAlgorithm.GetType().Name,
                hashAlgorithm.InputBlockSize
            );
            throw new ArgumentOutOfRangeException(nameof(bufferSize), bufferSize, message);
        }

        byte[] buffer = new byte[bufferSize];
        int read;
        while ((read = stream.ReadToFillBuffer(buffer, 0)) == bufferSize)
        {
            _ = hashAlgorithm.TransformBlock(buffer, 0, buffer.Length, outputBuffer: null, 0);
        }
        _ = hashAlgorithm.TransformFinalBlock(buffer, 0, read);

        return hashAlgorithm.Hash ?? throw new InvalidOperationException("HashAlgorithm.Hash unexpectedly returned null after transforming the final block.");
    }

    /// <summary>
    /// <para>Computes the hash for this <see cref="Stream"/> using the specified <see cref="HashAlgorithm"/>, asynchronously.</para>
    /// </summary>
    /// <typeparam name="THash">The <see cref="Type"/> of <see cref="HashAlgorithm"/> to use and dispose when the returned <see cref="Task">Task&lt;TResult&gt;</see> has completed.</typeparam>
    /// <param name="stream">The stream to read and compute a hash for.</param>
    /// <param name="bufferSize">
    /// <para>Controls the size of the buffer to use when reading from the stream.</para>
    /// </param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> to monitor for cancellation requests.</param>
    /// <returns>The hash computed using the specified hash function.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="stream"/> was <see langword="null"/>.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="bufferSize"/> was less than <c>1</c>.</exception>
    /// <seealso cref="ComputeHashAsync{THash}(Stream, Func{THash}, int, CancellationToken)"/>
    /// <seealso cref="ComputeHashAsync(Stream, HashAlgorithm, int, CancellationToken)"/>
    /// <seealso cref="ComputeHash{THash}(Stream, int)"/>
    /// <seealso cref="ComputeHash(Stream, HashAlgorithm, int)"/>
    // Not using CFA with this method since we are allocating a HashAlgorithm for the user. The added complexity of doing our own try/finally within an async method isn't really called for.
    public static async Task<byte[]> ComputeHashAsync<THash>(this Stream stream, int bufferSize = 4096, CancellationToken cancellationToken = default)
        where THash : HashAlgorithm, new()
    {
        if (stream is null)
        {
            throw new ArgumentNullException(nameof(stream));
        }
        if (bufferSize < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(bufferSize), bufferSize, "Value cannot be less than 1.");
        }

        using THash hashAlgorithm = new();
        return await stream.ComputeHashAsync(hashAlgorithm, bufferSize, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// <para>Computes the hash for this <see cref="Stream"/> using the specified <see cref="Func{TResult}">Func&lt;TResult&gt;</see> to create a <see cref="HashAlgorithm"/>, asynchronously.</para>
    /// </summary>
    /// <typeparam name="THash">The <see cref="Type"/> of <see cref="HashAlgorithm"/> to use and dispose when the returned <see cref="Task">Task&lt;TResult&gt;</see> has completed.</typeparam>
    /// <param name="stream">The stream to read and compute a hash for.</param>
    /// <param name="hashFactory">A <see cref="Func{TResult}">Func&lt;TResult&gt;</see> that creates a <see cref="HashAlgorithm"/> instance to compute the hash.</param>
    /// <param name="bufferSize">
    /// <para>Controls the size of the buffer to use when reading from the stream.</para>
    /// </param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> to monitor for cancellation requests.</param>
    /// <returns>The hash computed using the specified hash function.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="stream"/> or <paramref name="hashFactory"/> was <see langword="null"/>.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="bufferSize"/> was less than <c>1</c>.</exception>
    /// <seealso cref="ComputeHashAsync{THash}(Stream, int, CancellationToken)"/>
    /// <seealso cref="ComputeHashAsync(Stream, HashAlgorithm, int, CancellationToken)"/>
    /// <seealso cref="ComputeHash{THash}(Stream, int)"/>
    /// <seealso cref="ComputeHash(Stream, HashAlgorithm, int)"/>
    // Not using CFA with this method since we are allocating a HashAlgorithm for the user. The added complexity of doing our own try/finally within an async method isn't really called for.
    public static async Task<byte[]> ComputeHashAsync<THash>(
        this Stream stream,
        Func<THash> hashFactory,
        int bufferSize = 4096,
        CancellationToken cancellationToken = default
    )
        where THash : HashAlgorithm
    {
        if (stream is null)
        {
            throw new ArgumentNullException(nameof(stream));
        }
        if (hashFactory is null)
        {
            throw new ArgumentNullException(nameof(hashFactory));
        }
        if (bufferSize < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(bufferSize), bufferSize, "Value cannot be less than 1.");
        }

        using THash hashAlgorithm = hashFactory();
        return await stream.ComputeHashAsync(hashAlgorithm, bufferSize, cancellationToken).ConfigureAwait(false);
    }

    /// <summary>
    /// <para>Computes the hash for this <see cref="Stream"/> using the specified <see cref="HashAlgorithm"/>, asynchronously.</para>
    /// </summary>
    /// <param name="stream">The stream to read and compute a hash for.</param>
    /// <param name="hashAlgorithm">The <see cref="HashAlgorithm"/> object to use to compute the hash.</param>
    /// <param name="bufferSize">
    /// <para>Controls the size of the buffer to use when reading from the stream.</para>
    /// </param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> to monitor for cancellation requests.</param>
    /// <returns>The hash computed using the specified hash function.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="stream"/> or <paramref name="hashAlgorithm"/> was <see langword="null"/>.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="bufferSize"/> was less than <c>1</c>.</exception>
    /// <exception cref="InvalidOperationException"><see cref="HashAlgorithm.Hash">HashAlgorithm.Hash</see> unexpectedly returned <see langword="null"/>.</exception>
    /// <seealso cref="ComputeHashAsync{THash}(Stream, Func{THash}, int, CancellationToken)"/>
    /// <seealso cref="ComputeHashAsync{THash}(Stream, int, CancellationToken)"/>
    /// <seealso cref="ComputeHash{THash}(Stream, int)"/>
    /// <seealso cref="ComputeHash(Stream, HashAlgorithm, int)"/>
    public static async Task<byte[]> ComputeHashAsync(
        this Stream stream,
        HashAlgorithm hashAlgorithm,
        int bufferSize = 4096,
        CancellationToken cancellationToken = default
    )
    {
        if (stream is null)
        {
            throw new ArgumentNullException(nameof(stream));
        }
        if (hashAlgorithm is null)
        {
            throw new ArgumentNullException(nameof(hashAlgorithm));
        }
        if (bufferSize < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(bufferSize), bufferSize, "Value cannot be less than 1.");
        }

        if (bufferSize < hashAlgorithm.InputBlockSize)
        {
            string message = StringFormatExtensions.Fmt(
                "Value cannot be less than the HashAlgorithm's input block size ({0}.InputBlockSize == {1})",
                hashAlgorithm.GetType().Name,
                hashAlgorithm.InputBlockSize
            );
            throw new ArgumentOutOfRangeException(nameof(bufferSize), bufferSize, message);
        }

        using RentedValueArray<byte> rentedArray = RentedArray.RentBytes(bufferSize, out byte[] buffer);

        int read;
        while ((read = await stream.ReadToFillBufferAsync(buffer, 0, bufferSize, cancellationToken).ConfigureAwait(false))
            == bufferSize)
        {
            // Calling CfA doesn't really make much sense here because we are accessing overlapping memory on each iteration of the loop.
            _ = hashAlgorithm.TransformBlock(buffer, 0, read, outputBuffer: null, 0);
        }
        if (read > bufferSize)
        {
            throw new InvalidOperationException("ReadToFillBufferAsync indicated it read more bytes than requested.");
        }
        _ = hashAlgorithm.TransformFinalBlock(buffer, 0, read);

        return hashAlgorithm.Hash ?? throw new InvalidOperationException("HashAlgorithm.Hash unexpectedly returned null after transforming the final block.");
    }

    /// <summary>
    /// <para>Computes the hash for this <see cref="Stream"/> using this <see cref="HashAlgorithm"/>, asynchronously.</para>
    /// </summary>
    /// <param name="hashAlgorithm">The <see cref="HashAlgorithm"/> object to use to compute the hash.</param>
    /// <param name="stream">The stream to read and compute a hash for.</param>
    /// <param name="bufferSize">
    /// <para>Controls the size of the buffer to use when reading from the stream.</para>
    /// </param>
    /// <param name="cancellationToken">The <see cref="CancellationToken"/> to monitor for cancellation requests.</param>
    /// <returns>The hash computed using the specified hash function.</returns>
    /// <exception cref="ArgumentNullException"><paramref name="stream"/> or <paramref name="hashAlgorithm"/> was <see langword="null"/>.</exception>
    /// <exception cref="ArgumentOutOfRangeException"><paramref name="bufferSize"/> was less than <c>1</c>.</exception>
    /// <exception cref="InvalidOperationException"><see cref="HashAlgorithm.Hash">HashAlgorithm.Hash</see> unexpectedly returned <see langword="null"/>.</exception>
    public static Task<byte[]> ComputeHashAsync2(
        this HashAlgorithm hashAlgorithm,
        Stream stream,
        int bufferSize = 4096,
        CancellationToken cancellationToken = default
    )
    {
        if (hashAlgorithm is null)
        {
            throw new ArgumentNullException(nameof(hashAlgorithm));
        }
        if (stream is null)
        {
            throw new ArgumentNullException(nameof(stream));
        }
        if (bufferSize < 1)
        {
            throw new ArgumentOutOfRangeException(nameof(bufferSize), bufferSize, "Value cannot be less than 1.");
        }

        return ComputeHashAsync(stream, hashAlgorithm, bufferSize, cancellationToken);
    }
}
