/*
 * Extension methods that fill placeholders in a format string: each reads the string into nodes
 * with PlaceholderNode.Read and calls Write on the result with getValue; the shorter overload uses
 * '<' and '>' as delimiters.
 */
using System;

namespace Meldanor.Utility
{
  public static class StringPlaceholderNodesFormatter
  {
    public static string FormatPlaceholderNodes(
      this string format,
      Func<string, string> getValue)
    {
      var nodeWriteResult = PlaceholderNode.Read(format, '<', '>');
      return nodeWriteResult.Write(getValue);
    }

    public static string FormatPlaceholderNodes(
      this string format,
      char startDelimiter,
      char endDelimiter,
      Func<string, string> getValue)
    {
      var nodeWriteResult = PlaceholderNode.Read(format, startDelimiter, endDelimiter);
      return nodeWriteResult.Write(getValue);
    }
  }
}
