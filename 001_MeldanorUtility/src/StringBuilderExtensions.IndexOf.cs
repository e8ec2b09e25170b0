using System.Text;

namespace Meldanor.Utility;

public static partial class StringBuilderExtensions
{
	/// <summary>
	/// Absolute index of the first <paramref name="c"/> in the range
	/// [<paramref name="endIdxExcl"/> - <paramref name="count"/>, <paramref name="endIdxExcl"/>), walking the
	/// builder's chunks; <c>-1</c> when it is not there.
	/// </summary>
	private static int RecursiveIndexOf(StringBuilder haystack, char c, int depth, int endIdxExcl, int count, int offset)
	{
		var startIndex = endIdxExcl - count;
		foreach (var chunk in haystack.GetChunks())
		{
			var chunkStart = offset;
			var chunkEnd = offset + chunk.Length;
			offset = chunkEnd;
			if (chunkEnd <= startIndex)
				continue;
			if (chunkStart >= endIdxExcl)
				break;

			var from = startIndex > chunkStart ? startIndex - chunkStart : 0;
			var to = endIdxExcl < chunkEnd ? endIdxExcl - chunkStart : chunk.Length;
			var idx = chunk.Span.Slice(from, to - from).IndexOf(c);
			if (idx >= 0)
				return chunkStart + from + idx;
		}
		return -1;
	}
}
