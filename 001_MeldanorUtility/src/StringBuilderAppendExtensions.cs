using System;
using System.Text;

namespace Meldanor.Utility;

public static class StringBuilderAppendExtensions
{
    /// <summary>
    /// Appends a trimmed string (whitespace removed), preceded by the separator unless the builder is empty or already ends with it.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="separator">The string to insert between.</param>
    /// <param name="value">The value to append.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendJoin(this StringBuilder builder, string separator, string value)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));
        if (string.IsNullOrWhiteSpace(value)) return builder;

        if (builder.Length == 0 || builder.EndsWith(separator, false))
        {
            builder.AppendTrimmed(value);
        }
        else
        {
            builder.Append(separator);
            builder.AppendTrimmed(value);
        }
        return builder;
    }

    /// <summary>
    /// Appends a trimmed string (whitespace removed).
    /// </summary>
    /// <remarks>
    /// This overload does not allocate.
    /// </remarks>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="value">The value to append.</param>
    /// <returns>The input StringBuilder.</returns>
    [DoesNotAllocate]
    [return: ReturnsThis]
    public static StringBuilder AppendTrimmed(this StringBuilder builder, string value)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));
        if (string.IsNullOrWhiteSpace(value)) return builder;

        int start = 0;
        int end = 0;

        for (int i = 0; i < value.Length; i++)
        {
            if (!char.IsWhiteSpace(value[i]))
                break;

            start++;
        }

        for (int i = value.Length - 1; i >= 0; i--)
        {
            if (!char.IsWhiteSpace(value[i]))
                break;

            end++;
        }

        if (start == 0 && end == 0)
        {
            builder.Append(value);
        }
        else
        {
            int index = value.Length - (start + end);
            builder.Append(value, start, index);
        }

        return builder;
    }

}
