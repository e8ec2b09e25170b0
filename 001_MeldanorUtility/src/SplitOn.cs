namespace Meldanor.Utility
{
    /// <summary>Where SplitTerms2 splits terms outside quotes.</summary>
    public enum SplitOn
    {
        WhiteSpace,
        Commas,
        WhiteSpaceAndCommas
    }

    /// <summary>How a quote is written inside a quoted term.</summary>
    public enum EscapeQuotes
    {
        /// <summary>A doubled quote (<c>""</c>).</summary>
        DoubleDoubleQuotes,
        /// <summary>A backslash before the quote (<c>\"</c>).</summary>
        Backslash
    }
}
