using System;
using System.Globalization;
using System.Text;

namespace Meldanor.Utility;

public static class StringBuilderAppendFormatExtensions
{
    #region With arguments

    /// <summary>
    /// Appends a formatted line using CurrentCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="args">The arguments used by the formatting string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatLineCurrent(this StringBuilder builder, string format, params object[] args)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.CurrentCulture, format, args ?? Array.Empty<object>())
            .AppendLine();
    }

    /// <summary>
    /// Appends a formatted line using CurrentCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatLineCurrent(this StringBuilder builder, string format, object arg0)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.CurrentCulture, format, arg0)
            .AppendLine();
    }

    /// <summary>
    /// Appends a formatted line using CurrentCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <param name="arg1">The second argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatLineCurrent(this StringBuilder builder, string format, object arg0, object arg1)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1)
            .AppendLine();
    }

    /// <summary>
    /// Appends a formatted line using CurrentCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string which must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <param name="arg1">The second argument used by the format string.</param>
    /// <param name="arg2">The third argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatLineCurrent(this StringBuilder builder, string format, object arg0, object arg1, object arg2)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1, arg2)
            .AppendLine();
    }

    /// <summary>
    /// Appends a formatted string using CurrentCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="args">The arguments used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatCurrent(this StringBuilder builder, string format, params object[] args)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.CurrentCulture, format, args ?? Array.Empty<object>());
    }

    /// <summary>
    /// Appends a formatted string using CurrentCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatCurrent(this StringBuilder builder, string format, object arg0)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.CurrentCulture, format, arg0);
    }

    /// <summary>
    /// Appends a formatted string using CurrentCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <param name="arg1">The second argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatCurrent(this StringBuilder builder, string format, object arg0, object arg1)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1);
    }

    /// <summary>
    /// Appends a formatted string using CurrentCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <param name="arg1">The second argument used by the format string.</param>
    /// <param name="arg2">The third argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatCurrent(this StringBuilder builder, string format, object arg0, object arg1, object arg2)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.CurrentCulture, format, arg0, arg1, arg2);
    }

    /// <summary>
    /// Appends a formatted line using InvariantCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="args">The arguments used by the formatting string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatLineInvariant(this StringBuilder builder, string format, params object[] args)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.InvariantCulture, format, args ?? Array.Empty<object>())
            .AppendLine();
    }

    /// <summary>
    /// Appends a formatted line using InvariantCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatLineInvariant(this StringBuilder builder, string format, object arg0)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.InvariantCulture, format, arg0)
            .AppendLine();
    }

    /// <summary>
    /// Appends a formatted line using InvariantCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <param name="arg1">The second argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatLineInvariant(this StringBuilder builder, string format, object arg0, object arg1)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.InvariantCulture, format, arg0, arg1)
            .AppendLine();
    }

    /// <summary>
    /// Appends a formatted line using InvariantCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string which must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <param name="arg1">The second argument used by the format string.</param>
    /// <param name="arg2">The third argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatLineInvariant(this StringBuilder builder, string format, object arg0, object arg1, object arg2)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.InvariantCulture, format, arg0, arg1, arg2)
            .AppendLine();
    }

    /// <summary>
    /// Appends a formatted string using InvariantCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="args">The arguments used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatInvariant(this StringBuilder builder, string format, params object[] args)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.InvariantCulture, format, args ?? Array.Empty<object>());
    }

    /// <summary>
    /// Appends a formatted string using InvariantCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatInvariant(this StringBuilder builder, string format, object arg0)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.InvariantCulture, format, arg0);
    }

    /// <summary>
    /// Appends a formatted string using InvariantCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <param name="arg1">The second argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatInvariant(this StringBuilder builder, string format, object arg0, object arg1)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.InvariantCulture, format, arg0, arg1);
    }

    /// <summary>
    /// Appends a formatted string using InvariantCulture.
    /// </summary>
    /// <param name="builder">The StringBuilder.</param>
    /// <param name="format">The format string. Must not be null.</param>
    /// <param name="arg0">The first argument used by the format string.</param>
    /// <param name="arg1">The second argument used by the format string.</param>
    /// <param name="arg2">The third argument used by the format string.</param>
    /// <returns>The input StringBuilder.</returns>
    [return: ReturnsThis]
    public static StringBuilder AppendFormatInvariant(this StringBuilder builder, string format, object arg0, object arg1, object arg2)
    {
        if (builder is null) throw new ArgumentNullException(nameof(builder));

        return builder
            .AppendFormat(CultureInfo.InvariantCulture, format, arg0, arg1, arg2);
    }
    #endregion
}
