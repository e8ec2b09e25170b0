using System;
using System.Text;

namespace Meldanor.Utility;

public static class StringBuilderFastAppendExtensions
{
    private const int _NextChunk = -1;
    private const int _NoMoreChunks = -2;

    /// <summary>
    /// <para> Fast and safe(r) StringBuilder.Append(StringBuilder) method. </para>
    /// <para> Appends the whole content of another SB to this one.</para>
    /// </summary>
    /// <param name="dest">The destination StringBuilder. There is no difference between an optimized and unoptimized dest SB (can/can't get "chunks").</param>
    /// <param name="value">The value (optimized or unoptimized) to append. (If value can't get "chunks", we will use .ToString()).</param>
    /// <remarks>NOTE: This extension uses non-public members of the source StringBuilder. If something can't be done, it will fall back to safer and slower code.</remarks>
    /// <exception cref="ArgumentNullException">dest</exception>
    /// <exception cref="ArgumentNullException">value</exception>
    [return: ReturnsThis]
    public static StringBuilder Append(this StringBuilder dest, StringBuilder value)
    {
        if (dest is null) throw new ArgumentNullException(nameof(dest));
        if (value is null) throw new ArgumentNullException(nameof(value));

        return Append(dest, value, 0, value.Length);
    }

    /// <summary>
    /// <para> Fast and safe(r) StringBuilder.Append(StringBuilder, int, int) method. </para>
    /// <para> Appends another substring of another SB to this one. Like `String.SubString(int, int)` and [Span{char}.Slice(int, int)](https://learn.microsoft.com/en-us/dotnet/api/system.span-1.slice)</para>
    /// </summary>
    /// <param name="builder">The destination StringBuilder.</param>
    /// <param name="value">The StringBuilder to append.</param>
    /// <param name="startIndex">The index of the source SB where we should take the substring from.</param>
    /// <param name="count">The length of the source SB substring.</param>
    /// <returns>The same SB passed in.</returns>
    /// <remarks>NOTE: This extension uses non-public members of the source StringBuilder. If something can't be done, it will fall back to safer and slower code.</remarks>
    /// <exception cref="ArgumentNullException">
    /// builder
    /// or
    /// value
    /// </exception>
    /// <exception cref="ArgumentOutOfRangeException">count - Value cannot be less than zero.</exception>
    [return: ReturnsThis]
    public static StringBuilder Append(this StringBuilder builder, StringBuilder value, int startIndex, int count)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));
        if (value is null) throw new ArgumentNullException(nameof(value));

        if (count == 0) return builder;
        if (count < 0) throw new ArgumentOutOfRangeException(nameof(count), count, "Value cannot be less than zero.");
        if (startIndex > value.Length) throw new ArgumentOutOfRangeException(nameof(startIndex), startIndex, "`startIndex` argument value exceeds the length of the `other` StringBuilder.");
        if (count > (value.Length - startIndex)) throw new ArgumentOutOfRangeException(nameof(count), count, "Combined `startIndex` and `count` argument value exceeds the length of the `other` StringBuilder.");

        if (StringBuilderChunksExtensions.CanGetChunks)
        {
            if (startIndex == 0 && count == value.Length)
            {
                AppendFastAll_V2(builder, value);
                return builder;
            }
            AppendFastSubstring(builder, value, startIndex, count);
        }
        else
        {
            AppendSafe(builder, value, startIndex, count);
        }

        return builder;
    }

    /// <summary>
    /// Appends the slow.
    /// </summary>
    /// <param name="dest">The dest.</param>
    /// <param name="src">The src.</param>
    /// <param name="startIndex">The start index.</param>
    /// <param name="count">The length.</param>
    private static void AppendSlow(StringBuilder dest, StringBuilder src, int startIndex, int count)
    {
        for (int i = startIndex; i < (startIndex + count); i++)
        {
            dest.Append(src[i]);
        }
    }

    /// <summary>
    /// Appends the safe.
    /// </summary>
    /// <param name="dest">The dest.</param>
    /// <param name="src">The src.</param>
    /// <param name="startIndex">The start index.</param>
    /// <param name="count">The number of chars to copy.</param>
    static void AppendSafe(StringBuilder dest, StringBuilder src, int startIndex, int count)
    {
        // NOTE: Can be much faster by giving StringBuilder new Chunks, no string copies... but we do some string copies here
        if (src.Length < 4 * 1024)
        {
            // Append a string as one single string chunk.
            if (startIndex == 0 && count == src.Length)
            {
                string str = src.ToString();
                dest.Append(str);
                return;
            }

            string substring = src.ToString(startIndex, count);
            dest.Append(substring);
            return;
        }


        if (src.Length < 10 * 1024)
        {
            var buffer = new char[count];
            src.CopyTo(startIndex, buffer, 0, count);
            dest.Append(buffer, 0, buffer.Length);
            return;
        }


        var bufferArr = new char[4 * 1024];
        int j = startIndex;
        int end = startIndex + count;
        for (; j < end;)
        {
            int charsToCopy = Math.Min(bufferArr.Length, end - j);
            src.CopyTo(j, bufferArr, 0, charsToCopy);
            dest.Append(bufferArr, 0, charsToCopy);
            j += charsToCopy;
        }
    }

    /// <summary>
    /// Appends the fast all v2.
    /// </summary>
    /// <param name="dest">The dest.</param>
    /// <param name="srcChunkSB">The source chunk sb.</param>
    static void AppendFastAll_V2(StringBuilder dest, StringBuilder srcChunkSB)
    {
        AppendFastAll_V2_Recursive(dest, srcChunkSB, 0);
    }

    /// <summary>
    /// Exhausts any recursion and appends (fast-copies) the sources StringBuilder chunks, in the correct order, to the destination StringBuilder.
    /// </summary>
    /// <param name="dest">The dest.</param>
    /// <param name="srcChunkSB">The source chunk sb.</param>
    /// <param name="distance">The distance.</param>
    static void AppendFastAll_V2_Recursive(StringBuilder dest, StringBuilder srcChunkSB, int distance)
    {
        var prevChunkSB = srcChunkSB.GetPrevChunk();

        if (prevChunkSB is null)
        {
            // TAIL
            StringBuilderChunk chunk = srcChunkSB.ToStringBuilderChunk();
            dest.Append(chunk.Buffer, 0, chunk.Length);
            return;
        }

        // HEAD...
        AppendFastAll_V2_Recursive(dest, prevChunkSB, distance + 1);

        // next..
        var currentChunk = srcChunkSB.ToStringBuilderChunk();
        dest.Append(currentChunk.Buffer, 0, currentChunk.Length);
    }

    /// <summary>
    /// Appends the substring of a StringBuilder, only copying characters of the source StringBuilder (no new string creation).
    /// </summary>
    /// <param name="dest">The dest.</param>
    /// <param name="src">The source.</param>
    /// <param name="startIndex">The absolute start index.</param>
    /// <param name="count">The length.</param>
    static void AppendFastSubstring(StringBuilder dest, StringBuilder src, int startIndex, int count)
    {
        // We need the chunk offset to calculate the relative indexes in GetChunkRelativeIndexes(...)
        foreach ((char[] chars, int chunkOffset, int chunkLength) in src.GetChunks2())
        {
            GetChunkRelativeIndexes(chunkOffset, chunkLength, startIndex, count, out int idx, out int length);
            if (idx == _NoMoreChunks) break;
            if (idx == _NextChunk) continue;

            dest.Append(chars, idx, length);
        }
    }

    /// <summary>
    /// Translates an absolute start index and length into values relative to another Chunk.
    /// StartIndex = -1 If there are no chunk indexes available in the chunk.
    /// StartIndex = -2 If the next-chunks should not be processed.
    /// </summary>
    /// <param name="chunkOffset">The chunk offset index.</param>
    /// <param name="chunkLength">The length of the chunk.</param>
    /// <param name="absoluteStartIndex">The absolute start index.</param>
    /// <param name="count">The absolute length.</param>
    /// <param name="chunkRelativeStartIndex">The start index relative to chunk.</param>
    /// <param name="substringCountInChunk">The length of the substring contained in the chunk.</param>
    static void GetChunkRelativeIndexes(int chunkOffset, int chunkLength, int absoluteStartIndex, int count, out int chunkRelativeStartIndex, out int substringCountInChunk)
    {
        // sbAbsIdx: -infinity  -7 -6 -5 -4 -3 -2 -1 0 1 2 3 4 5 6 7 .... +infinity

        // chunkOffset: -5
        // chunkLength: 10  [xxxxxxxxxxxx]
        // xIdx:         .. .. -2 -1  0  1  2  3  4 5 6 7 8 9 ..
        // relStartIdx: -s.. -s.. -s -n  0  1  2  3  4 5 6 7 8 9 ..
        // count: 3

        int relativeStartIndexX = absoluteStartIndex - chunkOffset;


        if (relativeStartIndexX < 0)
        {
            // Edge Case: We will not exceed this ٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭ 
            //   [xxxxxxxxxxxx]
            // .. .. ..
            // -s.. -s.. -s -n
            //    ^          ^

            // Edge Case: We only have partially the access to chunk ٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭
            //   [xxxxxxxxxxxx]
            //   ..    -3  -2  -1
            // -s..             -s  ..  -n
            //    ^ count ^

            // Edge Case: We only have full access to chunk ٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭
            //   [xxxxxxxxxxxx]
            //  ..      -2 -1 0 1 2 ..
            // -s.. -s -s  -n 0 1 2 .. -s
            //        n = 2
            //        count = 3    ^ count^


            int relativeEndIndex = relativeStartIndexX + count;
            int sbAbsEndIndex = count - -relativeStartIndexX;

            if (relativeEndIndex < 0)
            {
                chunkRelativeStartIndex = _NoMoreChunks;
                substringCountInChunk = 0;
                return;
            }

            if (sbAbsEndIndex <= chunkLength)
            {
                chunkRelativeStartIndex = 0;
                substringCountInChunk = sbAbsEndIndex;
                return;
            }

            chunkRelativeStartIndex = 0;
            substringCountInChunk = chunkLength;
            return;
        }


        if (relativeStartIndexX >= 0 && relativeStartIndexX < chunkLength)
        {
            //  xxxxxxxxxxxx 
            // ..   0  1  2  .. n
            int relativeEndIndexInChunk = relativeStartIndexX + count;

            // Edge Case: Exceeds absolute buffer limit, so "end behind end"
            if (relativeEndIndexInChunk < 0)
            {
                throw new InvalidOperationException("Illegal relativeEndIndexX");
            }

            // Edge Case: We will not exceed this  ٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭
            //   [xxxxxxxxxxxx]
            //   ..  0  1  ..  
            //         n   x=2
            // Edge Case: We only have partially the access to chunk ٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭
            //   [xxxxxxxxxxxx]
            //   ..  0  1     n  ..
            //    ^      count    ^
            if (relativeEndIndexInChunk < chunkLength)
            {
                chunkRelativeStartIndex = relativeStartIndexX;
                substringCountInChunk = relativeEndIndexInChunk - relativeStartIndexX;
                return; // x2 + c
            }

            // Edge Case: We only have full access to chunk ٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭٭
            //   [xxxxxxxxxxxx]
            //   ..   0  1  2  ..               
            //        ^ count  ^

            chunkRelativeStartIndex = relativeStartIndexX;
            substringCountInChunk = chunkLength - relativeStartIndexX;
            return;
        }

        // We skip this chunk, because we can't use ANY values.
        chunkRelativeStartIndex = _NextChunk;
        substringCountInChunk = 0;
        return;
    }
}

public ref struct StringBuilderChunkReverseEnumerator
{
    private readonly StringBuilder tail;
    private StringBuilder current;
    private readonly int chunkCount;
    private int distance;

    /// <summary>
    /// Initializes a new instance of the <see cref="StringBuilderChunkReverseEnumerator"/> struct.
    /// </summary>
    /// <param name="tail">The tail.</param>

    internal StringBuilderChunkReverseEnumerator(StringBuilder tail)
    {
        this.tail = tail ?? throw new ArgumentNullException(nameof(tail));
        current = null;
        chunkCount = tail.GetChunkCount();
        distance = -1;
    }

    /// <summary>
    /// Gets the current.
    /// </summary>
    public StringBuilderChunk Current
    {
        get
        {
            if (current is null) throw new InvalidOperationException("No chunk is current.");
            return current.ToStringBuilderChunk();
        }
    }

    /// <summary>
    /// Moves the next.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="InvalidOperationException">No chunk is current.</exception>
    public bool MoveNext()
    {
        if (chunkCount == 0 || distance >= (chunkCount - 1)) return false;

        if (distance == -1)
        {
            current = tail;
            distance = 0;
            return true;
        }
        else if (distance >= 0)
        {
            distance++;

            if (current is null) throw new InvalidOperationException("No chunk is current.");
            current = current.GetPrevChunk();
            if (current is null) return false;

            return true;
        }

        throw new InvalidOperationException("This branch will never be taken.");
    }
}
