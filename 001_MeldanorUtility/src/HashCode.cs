/*
 * Combines up to eight values into one int hash, using a per-process random seed. Fewer than four
 * values go through a single accumulator, one queue round per value. Four to seven values use one
 * round on each of four seeded lanes, merge them, then queue-round the rest. Eight values take two
 * rounds per lane. The input count is always mixed in before the final scramble. Results depend on
 * argument order and change between process runs.
 */
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace Meldanor.Utility;

public static class HashCode
{
    private const uint PRIME1 = 2654435761U;
    private const uint PRIME2 = 2246822519U;
    private const uint PRIME3 = 3266489917U;
    private const uint PRIME4 = 668265263U;
    private const uint PRIME5 = 374761393U;
    private const int ROUND_ROTATION = 13;
    private const int QUEUE_ROUND_ROTATION = 17;

    private static uint GenerateGlobalSeed()
    {
        using var rng = RandomNumberGenerator.Create();
        return rng.GetNextUInt32();
    }

    /// <summary>
    /// The seed is drawn once, when the class is initialized. Hashes made with it therefore match
    /// only within one process and must not be stored or compared across runs.
    /// </summary>
    private static readonly uint _seed = GenerateGlobalSeed();

    public static int Combine<T1>(T1 value1)
    {
        // A null value contributes zero, so Combine(null) and Combine(0) get the same input word.
        // Unsigned wrap-around arithmetic is used throughout.
        var v1 = (uint)(value1?.GetHashCode() ?? 0);

        var hash = MixEmptyState();
        // Adds the input length in bytes, four per value, so one value adds 4, three add 12 and
        // eight add 32. This keeps calls that differ only in argument count apart.
        hash += 4;

        hash = QueueRound(hash, v1);

        return (int)MixFinal(hash);
    }

    public static int Combine<T1, T2>(T1 value1, T2 value2)
    {
        var v1 = (uint)(value1?.GetHashCode() ?? 0);
        var v2 = (uint)(value2?.GetHashCode() ?? 0);

        var hash = MixEmptyState();

        hash += 8;

        hash = QueueRound(hash, v1);
        hash = QueueRound(hash, v2);

        return (int)MixFinal(hash);
    }

    public static int Combine<T1, T2, T3>(T1 value1, T2 value2, T3 value3)
    {
        var v1 = (uint)(value1?.GetHashCode() ?? 0);
        var v2 = (uint)(value2?.GetHashCode() ?? 0);
        var v3 = (uint)(value3?.GetHashCode() ?? 0);

        var hash = MixEmptyState();

        hash += 12;

        hash = QueueRound(hash, v1);
        hash = QueueRound(hash, v2);
        hash = QueueRound(hash, v3);

        return (int)MixFinal(hash);
    }

    public static int Combine<T1, T2, T3, T4>(
        T1 value1,
        T2 value2,
        T3 value3,
        T4 value4)
    {
        var v1 = (uint)(value1?.GetHashCode() ?? 0);
        var v2 = (uint)(value2?.GetHashCode() ?? 0);
        var v3 = (uint)(value3?.GetHashCode() ?? 0);
        var v4 = (uint)(value4?.GetHashCode() ?? 0);

        // Each value from the first four goes into its own lane, so swapping two arguments changes
        // which lane mixes them.
        Initialize(out var v1b, out var v2b, out var v3b, out var v4b);

        v1b = Round(v1b, v1);
        v2b = Round(v2b, v2);
        v3b = Round(v3b, v3);
        v4b = Round(v4b, v4);

        var hash = MixState(v1b, v2b, v3b, v4b);
        hash += 16;

        return (int)MixFinal(hash);
    }

    public static int Combine<T1, T2, T3, T4, T5>(
        T1 value1,
        T2 value2,
        T3 value3,
        T4 value4,
        T5 value5)
    {
        var v1 = (uint)(value1?.GetHashCode() ?? 0);
        var v2 = (uint)(value2?.GetHashCode() ?? 0);
        var v3 = (uint)(value3?.GetHashCode() ?? 0);
        var v4 = (uint)(value4?.GetHashCode() ?? 0);
        var v5 = (uint)(value5?.GetHashCode() ?? 0);

        Initialize(out var v1b, out var v2b, out var v3b, out var v4b);

        v1b = Round(v1b, v1);
        v2b = Round(v2b, v2);
        v3b = Round(v3b, v3);
        v4b = Round(v4b, v4);

        var hash = MixState(v1b, v2b, v3b, v4b);
        hash += 20;

        // The fifth value does not fit the four lanes, so it is folded into the merged state by a
        // queue round.
        hash = QueueRound(hash, v5);

        return (int)MixFinal(hash);
    }

    public static int Combine<T1, T2, T3, T4, T5, T6>(
        T1 value1,
        T2 value2,
        T3 value3,
        T4 value4,
        T5 value5,
        T6 value6)
    {
        var v1 = (uint)(value1?.GetHashCode() ?? 0);
        var v2 = (uint)(value2?.GetHashCode() ?? 0);
        var v3 = (uint)(value3?.GetHashCode() ?? 0);
        var v4 = (uint)(value4?.GetHashCode() ?? 0);
        var v5 = (uint)(value5?.GetHashCode() ?? 0);
        var v6 = (uint)(value6?.GetHashCode() ?? 0);

        Initialize(out var v1b, out var v2b, out var v3b, out var v4b);

        v1b = Round(v1b, v1);
        v2b = Round(v2b, v2);
        v3b = Round(v3b, v3);
        v4b = Round(v4b, v4);

        var hash = MixState(v1b, v2b, v3b, v4b);
        hash += 24;

        hash = QueueRound(hash, v5);
        hash = QueueRound(hash, v6);

        return (int)MixFinal(hash);
    }

    public static int Combine<T1, T2, T3, T4, T5, T6, T7>(
        T1 value1,
        T2 value2,
        T3 value3,
        T4 value4,
        T5 value5,
        T6 value6,
        T7 value7)
    {
        var v1 = (uint)(value1?.GetHashCode() ?? 0);
        var v2 = (uint)(value2?.GetHashCode() ?? 0);
        var v3 = (uint)(value3?.GetHashCode() ?? 0);
        var v4 = (uint)(value4?.GetHashCode() ?? 0);
        var v5 = (uint)(value5?.GetHashCode() ?? 0);
        var v6 = (uint)(value6?.GetHashCode() ?? 0);
        var v7 = (uint)(value7?.GetHashCode() ?? 0);

        Initialize(out var v1b, out var v2b, out var v3b, out var v4b);

        v1b = Round(v1b, v1);
        v2b = Round(v2b, v2);
        v3b = Round(v3b, v3);
        v4b = Round(v4b, v4);

        var hash = MixState(v1b, v2b, v3b, v4b);
        hash += 28;

        hash = QueueRound(hash, v5);
        hash = QueueRound(hash, v6);
        hash = QueueRound(hash, v7);

        return (int)MixFinal(hash);
    }

    public static int Combine<T1, T2, T3, T4, T5, T6, T7, T8>(
        T1 value1,
        T2 value2,
        T3 value3,
        T4 value4,
        T5 value5,
        T6 value6,
        T7 value7,
        T8 value8)
    {
        var v1 = (uint)(value1?.GetHashCode() ?? 0);
        var v2 = (uint)(value2?.GetHashCode() ?? 0);
        var v3 = (uint)(value3?.GetHashCode() ?? 0);
        var v4 = (uint)(value4?.GetHashCode() ?? 0);
        var v5 = (uint)(value5?.GetHashCode() ?? 0);
        var v6 = (uint)(value6?.GetHashCode() ?? 0);
        var v7 = (uint)(value7?.GetHashCode() ?? 0);
        var v8 = (uint)(value8?.GetHashCode() ?? 0);

        Initialize(out var v1b, out var v2b, out var v3b, out var v4b);

        v1b = Round(v1b, v1);
        v2b = Round(v2b, v2);
        v3b = Round(v3b, v3);
        v4b = Round(v4b, v4);

        // With eight values each lane takes a second round, so value5 through value8 follow value1
        // through value4 in the same lanes.
        v1b = Round(v1b, v5);
        v2b = Round(v2b, v6);
        v3b = Round(v3b, v7);
        v4b = Round(v4b, v8);

        var hash = MixState(v1b, v2b, v3b, v4b);
        hash += 32;

        return (int)MixFinal(hash);
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static void Initialize(out uint v1, out uint v2, out uint v3, out uint v4)
    {
        // The four lanes start from different offsets of the seed, so equal inputs in different
        // lanes give different states.
        v1 = _seed + PRIME1 + PRIME2;
        v2 = _seed + PRIME2;
        v3 = _seed;
        v4 = _seed - PRIME1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint Round(uint hash, uint input1)
    {
        // Multiplies the input, adds it to the lane, rotates by 13 and multiplies again. For input
        // zero this still changes the lane, because of the rotation and multiply.
        return RotateLeft(hash + input1 * PRIME2, ROUND_ROTATION) * PRIME1;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint QueueRound(uint hash, uint queuedValue)
    {
        // Folds one leftover value into the single accumulator with a different prime and a
        // rotation of 17.
        return RotateLeft(hash + queuedValue * PRIME3, QUEUE_ROUND_ROTATION) * PRIME4;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint MixState(uint v1, uint v2, uint v3, uint v4)
    {
        // Rotates each lane by a different amount (1, 7, 12 and 18) before adding them, so lanes
        // holding equal values do not cancel.
        return RotateLeft(v1, 1) + RotateLeft(v2, 7) + RotateLeft(v3, 12) + RotateLeft(v4, 18);
    }

    private static uint MixEmptyState()
    {
        // The starting accumulator for fewer than four values. It depends only on the seed.
        return _seed + PRIME5;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint MixFinal(uint hash)
    {
        // Alternating shifts and multiplies spread every input bit across the whole result before
        // it is cast to int.
        hash ^= hash >> 15;
        hash *= PRIME2;
        hash ^= hash >> 13;
        hash *= PRIME3;
        hash ^= hash >> 16;
        return hash;
    }

    [MethodImpl(MethodImplOptions.AggressiveInlining)]
    private static uint RotateLeft(uint value, int offset)
    {
        // The offset must lie between 1 and 31. Every caller here passes a constant in that range.
        return (value << offset) | (value >> (32 - offset));
    }
}
