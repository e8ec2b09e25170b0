/*
 * Holds one piece of a builder's character buffer as an array reference plus offset and length,
 * and hands it out as spans, memory, array segments or a string. A default value, which has no
 * array, is handled apart: ToString returns null and both Deconstruct overloads throw. Equality
 * compares the array by reference, not by content.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;

namespace Meldanor.Utility;

[DebuggerDisplay( "StringBuilder Chunk[{" + nameof( Offset ) + "}] with length: {" + nameof( Length ) + "} chars" )]
public readonly struct StringBuilderChunk
    : IEquatable<StringBuilderChunk>
{
    public StringBuilderChunk( char[] buffer, int offset, int length )
    {
        Buffer = buffer;
        Offset = offset;
        Length = length;
    }

    public char[] Buffer { get; }
    public int Offset { get; }
    public int Length { get; }

    /// <summary>
    /// Exclusive end: an Offset of 10 and a Length of 5 give 15, the first index past the chunk.
    /// </summary>
    public int EndOffsetExcl
        => (Offset + Length);

    public Span<char> ToSpan()
        => new Span<char>( Buffer, 0, Length );

    public ReadOnlySpan<char> ToReadOnlySpan()
        => new ReadOnlySpan<char>( Buffer, 0, Length );

    public ArraySegment<char> ToArraySegment()
        => new ArraySegment<char>( Buffer, 0, Length );

    public ReadOnlyMemory<char> ToReadOnlyMemory()
        => new ReadOnlyMemory<char>( Buffer, 0, Length );

    public override string ToString()
    {
        // A default chunk yields null rather than an empty string, so callers can tell the two
        // apart.
        if (IsDefault)
            return null;

        if (Length == 0)
            return string.Empty;

        return new string( Buffer, 0, Length );
    }

    /// <summary>
    /// Throws on a default chunk rather than handing out a null array.
    /// </summary>
    public void Deconstruct( out char[] chars, out int length )
    {
        if (IsDefault)
            throw new InvalidOperationException( $"This StringBuilderChunk value is default." );

        chars = Buffer;
        length = Length;
    }

    public void Deconstruct( out char[] chars, out int offset, out int length )
    {
        if (IsDefault)
            throw new InvalidOperationException( $"This StringBuilderChunk value is default." );

        chars = Buffer;
        offset = Offset;
        length = Length;
    }
    #region IsDefault, Equals(), ==, !=, GetHashCode()

    public bool IsDefault
        => Buffer == null;

    public override bool Equals( object obj )
        => (obj is StringBuilderChunk sbc) && Equals( sbc );

    /// <summary>
    /// Buffer is compared by reference, so chunks over different arrays holding identical text are
    /// unequal.
    /// </summary>
    public bool Equals( [AllowNull] StringBuilderChunk other )
        => IsDefault == other.IsDefault
           && Buffer == other.Buffer
           && Offset == other.Offset
           && Length == other.Length;

    public static bool operator ==( StringBuilderChunk left, StringBuilderChunk right )
        => left.Equals( right );

    public static bool operator !=( StringBuilderChunk left, StringBuilderChunk right )
        => !left.Equals( right );

    /// <summary>
    /// Combines the same fields that Equals compares, so equal chunks always hash alike.
    /// </summary>
    public override int GetHashCode()
        => HashCode.Combine( Buffer, Offset, Length );

    #endregion
}
