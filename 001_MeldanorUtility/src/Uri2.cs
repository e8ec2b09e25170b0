using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility;

public static partial class Uri2
{
    /// <summary>
    /// Converts the string form of the specified parameter into its equivalent plain text.
    /// <c>"str+with+plus%20AndPercent%20"</c> is converted to <c>"str with plus AndPercent "</c>.
    /// </summary>
    /// <param name="urlEncoded">The text that represents the parameter.</param>
    /// <remarks>
    /// This method Converts "+" to spaces ("%20") as in e.g. headers.
    /// <para>
    /// When percent alone is present where it is not an escape then it does not
    /// throw an exception.
    /// </para>
    /// </remarks>
    public static string DecodeParameterText(string urlEncoded)
    {
        if (urlEncoded == null)
            throw new ArgumentNullException(nameof(urlEncoded));

        return Uri.UnescapeDataString(urlEncoded.ReplaceOrd("+", "%20"));
    }

    /// <summary>
    /// Converts the string form of the specified parameter its equivalent URL-encoding.
    /// <c>"str with plus%20AndPercent "</c> is converted to <c>"str+with+plus%2520AndPercent%2520"</c>.
    /// </summary>
    /// <param name="plainText">The text that represents the parameter.</param>
    /// <remarks>This method Converts spaces ("%20") to "+" as in e.g. headers.</remarks>
    public static string EncodeParameterText(string? plainText)
    {
        if (plainText == null)
            throw new ArgumentNullException(nameof(plainText));

        return Uri.EscapeDataString(plainText).ReplaceOrd("%20", "+");
    }
}
