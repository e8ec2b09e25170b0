using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;

namespace Meldanor.Utility;

[SuppressMessage("ReSharper", "PartialTypeWithSinglePart", Justification = "Future use")]
public static partial class Uri2
{
    public static bool TryCreateAbsolute(string? input, [NotNullWhen(true)] out Uri? absoluteUri)
    {
        if (string.IsNullOrWhiteSpace(input)) {
            absoluteUri = null;
            return false;
        }

        return Uri.TryCreate(input, UriKind.Absolute, out absoluteUri);
    }
}

[SuppressMessage("ReSharper", "PartialTypeWithSinglePart", Justification = "Future use")]
public static partial class UriExtensions
{
    /// <summary>
    /// Gets the query parameters from the specified URI.
    /// </summary>
    /// <param name="uri">The base address with a query string that contains parameters.</param>
    /// <returns>
    /// A <see cref="NameValueCollection"/> of the parameters that were parsed from the query
    /// string of the URI.
    /// </returns>
    public static NameValueCollection GetQueryParameters(this Uri uri) {
        if (uri == null)
            throw new ArgumentNullException(nameof(uri));

        return Parse.QueryString(uri.Query);
    }

    /// <summary>
    /// Gets the <see cref="Uri.PathAndQuery"/> combined with <see cref="Uri.Fragment"/>.
    /// </summary>
    /// <param name="uri">The uri.</param>    
    public static string GetAbsolutePathQueryAndFragment(this Uri uri)
    {
        if (uri == null)
            throw new ArgumentNullException(nameof(uri));

        if (!uri.IsAbsoluteUri)
            throw new ArgumentException("URI must be an Absolute URI.", nameof(uri));

        if (string.IsNullOrWhiteSpace(uri.Fragment) || uri.Fragment == "#")
            return uri.PathAndQuery;

        return uri.PathAndQuery + uri.Fragment;
    }
}
