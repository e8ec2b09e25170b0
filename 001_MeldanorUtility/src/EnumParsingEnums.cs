using System;

namespace Meldanor.Utility
{
    /// <summary>The texts of an enum member that <see cref="EnumParser"/> may match, and the integer fallback.</summary>
    [Flags]
    public enum EnumTextSources
    {
        None         = 0,
        Name         = 1,
        Serialized   = 2,
        Description  = 4,
        DisplayName  = 8,
        DisplayDesc  = 16,
        DisplayShort = 32,
        ParseInteger = 64,
        All          = Name | Serialized | Description | DisplayName | DisplayDesc | DisplayShort | ParseInteger
    }

    /// <summary>Why parsing text into an enum value succeeded or failed.</summary>
    internal enum EnumParseFailureReason
    {
        NoSourceSpecified,
        NullOrEmptyArgument,
        OKCaseSensitive,
        OKCaseInsensitive,
        OKInteger,
        IsAmbiguous,
        NotFound
    }

    /// <summary>What to do when two enum members share the same text.</summary>
    public enum DuplicateNameHandling
    {
        Throw,
        Drop
    }
}
