/*
 * Writes part of a string to a TextWriter one character at a time, after the range is checked
 * against the string by the shared validator.
 */
using System;
using System.IO;

namespace Meldanor.Utility
{
    public static class TextWriterExtensions
    {
        public static void Write(this TextWriter writer, string? value, int startIndex, int count)
        {
            if (writer == null)
                throw new ArgumentNullException(nameof(writer));
            // A null value writes nothing and skips range validation, whatever startIndex and
            // count are.
            if (value is null)
                return;
            Validate.ROCollectionTArguments(new StringListAdapter(value), nameof(value), startIndex, nameof(startIndex), count, nameof(count), allowEmpty: true);
            // With startIndex 2 and count 3, value[2], value[3] and value[4] are written.
            var endIndex = startIndex + count;
            for (var i = startIndex; i < endIndex; i++)
            {
                var c = value[i];
                writer.Write(c);
            }
        }
    }
}
