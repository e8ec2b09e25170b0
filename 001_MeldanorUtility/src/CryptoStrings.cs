using System;
using System.Security.Cryptography;

namespace Meldanor.Utility;

/// <summary>
/// Provides various extension methods for the <see cref="string"/> class, and string-related methods, when dealing with cryptographic operations.
/// </summary>
/// <seealso cref="CryptoExtensions"/>
/// <seealso cref="StringExtensions"/>
/// <seealso cref="StringWriterExtensions"/>
/// <seealso cref="StringWriterHelper"/>
public static class CryptoStrings
{
    /// <summary>
    /// Gets a string of random non-zero bytes, by default 12 bytes (96-bits) in length.
    /// </summary>
    /// <returns>A <see cref="string"/> with <paramref name="count"/> random non-zero bytes, base-64 encoded.</returns>
    public static string GetRandomBytesAsBase64(int count = 12)
    {
        using RentedValueArray<byte> rentedArray = RentedArray.RentBytes(count, out byte[] randomBytes);

        using RandomNumberGenerator rng = RandomNumberGenerator.Create();

        rng.GetNonZeroBytes(randomBytes);
        string result = Convert.ToBase64String(randomBytes, 0, count);
        return result;
    }
}
