/*
 * LineSeparator stores a separator as either one char or a string, folding one-character strings
 * into the char form, and flags whether a constructor ran so the default value can mean the
 * runtime newline. Deconstruct resolves any of these into the effective string or char, plus
 * whether that string is CRLF. StringBuilderChunkReverseEnumerable only holds a builder and hands
 * it to StringBuilderChunkReverseEnumerator, which gives foreach its enumerator; its equality is
 * by builder identity.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Text;
using Meldanor.Utility;

namespace Meldanor.Utility;

public readonly struct LineSeparator : IEquatable<LineSeparator>
{
    readonly string? stringValue;

    /// <summary>
    /// Meaningful only when stringValue is null; otherwise it stays at its default.
    /// </summary>
    readonly char charValue;

    /// <summary>
    /// See <see cref="IsDefault"/>.
    /// </summary>
    readonly bool isConstructed;

    /// <summary>
    /// Goes through FromString, so converting a null string gives an empty separator instead of
    /// throwing.
    /// </summary>
    public static implicit operator LineSeparator(String customString) =>
        FromString(customString);

    public static implicit operator LineSeparator(Char customChar) =>
        FromChar(customChar);

    /// <summary>
    /// The default differs from new LineSeparator('\0') only by isConstructed, which Equals also
    /// compares, so the two are never equal.
    /// </summary>
    public static LineSeparator UseEnvironmentNewLine =>
        default;

    public static LineSeparator AlwaysCRLF =>
        new LineSeparator("\r\n");

    public static LineSeparator AlwaysCR =>
        new LineSeparator('\r');

    public static LineSeparator AlwaysLF =>
        new LineSeparator('\n');

    /// <summary>
    /// The empty string has length zero, so it is kept in stringValue rather than folded into a
    /// char.
    /// </summary>
    public static LineSeparator EmptyString =>
        new LineSeparator(String.Empty);

    #pragma warning disable SA1515 // Single-line comment should be preceded by blank line

    /// <summary>
    /// Null is mapped to empty here, whereas the constructor throws ArgumentNullException for null.
    /// </summary>
    public static LineSeparator FromString(String customString) =>
        new LineSeparator(customString ?? String.Empty);

    #pragma warning restore SA1515 // Single-line comment should be preceded by blank line

    public static LineSeparator FromChar(Char customChar) =>
        new LineSeparator(customChar);

    #pragma warning disable CA1062 // Validate arguments of public methods

    public LineSeparator(String stringValue)
    {
        if (stringValue == null) throw new ArgumentNullException(nameof(stringValue));

        // Folding one-character strings makes equal separators compare equal; for example,
        // FromString("\n") yields charValue '\n' and equals AlwaysLF.
        if (stringValue.Length == 1)
        {
            this.stringValue = null!;
            this.charValue = stringValue[0];
        }
        else
        {
            this.stringValue = stringValue;
            this.charValue = default;
        }

        // Set for every input, including the empty string, so EmptyString never counts as
        // IsDefault.
        this.isConstructed = true;
    }

    public LineSeparator(Char charValue)
    {
        this.stringValue = null!;
        this.charValue = charValue;
        this.isConstructed = true;
    }

    /// <summary>
    /// Indicates that this is the default (no constructor was used) of
    /// this <see langword="struct"/>, which means "use the environment newline".
    /// </summary>
    internal bool IsDefault =>
        this.stringValue == null &&
        this.charValue == default(Char) &&
        !this.isConstructed;

    /// <summary>
    /// Obtains the one effective <see cref="String"/> for this
    /// <see cref="LineSeparator"/>. For example, if the use-environment configuration
    /// was used, then <paramref name="effectiveStringValue"/> is assigned the one currently
    /// chosen by the .NET runtime.
    /// </summary>
    internal void Deconstruct(
        out String? effectiveStringValue,
        out Boolean stringIsCrLf,
        out Char effectiveCharValue)
    {
        // The runtime newline is folded the same way as constructed values. For example, "\r\n"
        // gives a string with stringIsCrLf true, and "\n" gives only the char.
        if (IsDefault)
        {
            var newLine = Environment.NewLine;

            if (newLine.Length == 1)
            {
                effectiveStringValue = null;
                stringIsCrLf = false;
                effectiveCharValue = newLine[0];
            }
            else
            {
                effectiveStringValue = newLine;
                stringIsCrLf = EqualsCRLF(newLine);
                effectiveCharValue = default;
            }
        }
        else if (this.stringValue != null)
        {
            effectiveStringValue = this.stringValue;
            effectiveCharValue = default;
            stringIsCrLf = EqualsCRLF(effectiveStringValue);
        }
        else
        {
            effectiveStringValue = null;
            effectiveCharValue = this.charValue; // Fine in any case.
            stringIsCrLf = false;
        }
    }

    /// <summary>
    /// Tolerates null and returns true only for exactly the two characters CR then LF.
    /// </summary>
    static Boolean EqualsCRLF(String? value) =>
        value is not null &&
        value.Length == 2 &&
        value[0] == '\r' &&
        value[1] == '\n';

    #pragma warning restore CA1062 // Validate arguments of public methods

    public override Boolean Equals(Object? obj) =>
        obj is LineSeparator other && this.Equals(other);

    public Boolean Equals([System.Diagnostics.CodeAnalysis.AllowNull] LineSeparator other) =>
        this.stringValue == other.stringValue &&
        this.charValue == other.charValue &&
        this.isConstructed == other.isConstructed;

    public static Boolean operator ==(LineSeparator left, LineSeparator right) =>
        left.Equals(right);

    public static Boolean operator !=(LineSeparator left, LineSeparator right) =>
        !(left == right);

    /// <summary>
    /// Hashes the same three fields that Equals compares, so equal values hash alike.
    /// </summary>
    public override Int32 GetHashCode() => HashCode.Combine(this.stringValue, this.charValue, this.isConstructed);
}

public readonly struct StringBuilderChunkReverseEnumerable : IEquatable<StringBuilderChunkReverseEnumerable>
{
    /// <summary>
    /// Stored as given, with no null check.
    /// </summary>
    readonly StringBuilder tail;

    public StringBuilderChunkReverseEnumerable(StringBuilder tail)
    {
        this.tail = tail;
    }

    public StringBuilderChunkReverseEnumerator GetEnumerator() =>
        new StringBuilderChunkReverseEnumerator(this.tail);

    public override Boolean Equals(Object? obj) =>
        obj is StringBuilderChunkReverseEnumerable other && this.Equals(other);

    /// <summary>
    /// StringBuilder does not override GetHashCode, so this hashes the builder's identity, which
    /// agrees with the ReferenceEquals test in Equals.
    /// </summary>
    public override Int32 GetHashCode() => this.tail.GetHashCode();

    public static Boolean operator ==(StringBuilderChunkReverseEnumerable left, StringBuilderChunkReverseEnumerable right) =>
        left.Equals(right);

    public static Boolean operator !=(StringBuilderChunkReverseEnumerable left, StringBuilderChunkReverseEnumerable right) =>
        !left.Equals(right);

    /// <summary>
    /// Two enumerables are equal only when they wrap the same builder instance; builders with equal
    /// text still differ.
    /// </summary>
    public Boolean Equals([System.Diagnostics.CodeAnalysis.AllowNull] StringBuilderChunkReverseEnumerable other) =>
        ReferenceEquals(other.tail, this.tail);
}
