/*
 * Parses a template into a tree of nodes and renders it back to text with values supplied by a
 * callback. Read walks the input once. Plain text becomes Text nodes and a delimited name becomes
 * a Placeholder. Tags opening with '?' or '!' start IfSet or IfNotSet nodes, whose children are
 * read recursively until an empty closing tag '/'. Write and WriteAsync traverse the tree
 * depth-first and ask getValue for each placeholder and condition name at render time, so one
 * parsed tree can be rendered many times against different values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Meldanor.Utility
{
    [DebuggerDisplay ("{" + nameof (NodeType) + "} - " + nameof (Text) + ": {" + nameof (Text) + "}")]
    public class PlaceholderNode
    {
        public string Text { get; }
        public PlaceholderNodeType NodeType { get; }
        /// <summary>
        /// Empty for Text and Placeholder nodes; holds the body for Container, IfSet and IfNotSet
        /// nodes. The private constructor rejects null, so this is never null.
        /// </summary>
        public IReadOnlyList<PlaceholderNode> Children { get; }

        /// <summary>
        /// Container nodes carry null Text; rendering a container only walks its children.
        /// </summary>
        public static PlaceholderNode NewContainerNode (IReadOnlyList<PlaceholderNode> rootNodeContent)
            => new PlaceholderNode (null, PlaceholderNodeType.Container, rootNodeContent);    
        public static PlaceholderNode NewTextNode (string text) 
            => new PlaceholderNode (text, PlaceholderNodeType.Text, Array.Empty<PlaceholderNode>());
        public static PlaceholderNode NewPlaceholderNode (string text) 
            => new PlaceholderNode (text, PlaceholderNodeType.Placeholder, Array.Empty<PlaceholderNode>());
        public static PlaceholderNode NewIfSetNode (string? text, IReadOnlyList<PlaceholderNode> content)
            => new PlaceholderNode (text, PlaceholderNodeType.IfSet, content);
        public static PlaceholderNode NewIfNotSetNode (string? text, IReadOnlyList<PlaceholderNode> content)
            => new PlaceholderNode (text, PlaceholderNodeType.IfNotSet, content);

        /// <summary>
        /// The kind of a tag is decided by the first character after the start delimiter.
        /// </summary>
        private enum TagType
        {
            Placeholder,
            OpenIf,
            OpenIfNot,
            Close
        }

        private PlaceholderNode (string? text, PlaceholderNodeType type, IReadOnlyList<PlaceholderNode> children)
        {
            Text = text;
            NodeType = type;
            Children = children ?? throw new ArgumentNullException (nameof (children));
        }
        
        /// <summary>
        /// Wraps the string in a StringReader that is disposed once parsing ends.
        /// </summary>
        public static PlaceholderNode Read (string text, char startDelimiter, char endDelimiter)
        {
            using var reader = new StringReader (text);
            return Read (reader, startDelimiter, endDelimiter);
        }

        /// <summary>
        /// Parses the whole reader as top-level content. A single top-level node is returned as is
        /// rather than wrapped, so "{name}" yields a Placeholder node directly. Zero or several
        /// nodes are wrapped in a Container; empty input therefore gives a Container with no
        /// children.
        /// </summary>
        public static PlaceholderNode Read (TextReader reader, char startDelimiter, char endDelimiter)
        {
            if (reader == null)
                throw new ArgumentNullException (nameof (reader));
            var children = ReadNodeContent (reader, startDelimiter, endDelimiter, false);
            return children.Count == 1? children[0] : NewContainerNode (children);
        }

        /// <summary>
        /// Consumes the characters after the start delimiter up to and including the end delimiter,
        /// and returns the tag's name and kind. Only the very first character is examined as a
        /// marker: "{?x}" gives OpenIf with name "x", while "{x?}" gives Placeholder "x?". If input
        /// ends before an end delimiter, whatever was read so far is returned as the tag.
        /// </summary>
        private static (string text, TagType tagType) ReadTag (TextReader reader, char currentChar, char startDelimiter, char endDelimiter)
        {
            // The caller passes the start delimiter it has just read; the reader is already
            // positioned past it.
            if (currentChar != startDelimiter)
                throw new ArgumentException ("Did not read the start of a tag.", nameof (currentChar));
            
            var tag = new StringBuilder ();
            var tagType = TagType.Placeholder;

            int n;
            char c;
            bool firstCharRead = true;
            while ((n = reader.Read ()) != -1)
            {
                c = (char)n;
                if (c == endDelimiter)
                    break;
                if (firstCharRead)
                {
                    if (c == '?')
                        tagType = TagType.OpenIf;
                    else if (c == '!')
                        tagType = TagType.OpenIfNot;
                    else if (c == '/')
                        tagType = TagType.Close;
                    else
                    {
                        tagType = TagType.Placeholder;
                        tag.Append (c);
                    }
                    firstCharRead = false;
                }
                else
                    tag.Append (c);
            }

            // A close tag must consist of the marker alone, so "{/}" is accepted and "{/name}"
            // throws.
            if (tagType == TagType.Close && tag.Length > 0)
                throw new FormatException ("Non-empty closing tag encountered.");

            return (tag.ToString (), tagType);
        }
        
        /// <summary>
        /// Reads sibling nodes until end of input or, when nested, until a closing tag, gathering
        /// each run of plain text into one Text node. Nested calls read IfSet/IfNotSet bodies and
        /// consume their own closing tag, so the outer loop resumes right after it. With '{' and
        /// '}', "Hi {?n}dear {n}{/}!" gives Text "Hi ", then IfSet n holding [Text "dear ",
        /// Placeholder n], then Text "!". A nested call that reaches end of input returns what it
        /// has collected.
        /// </summary>
        private static List<PlaceholderNode> ReadNodeContent (TextReader reader, char startDelimiter, char endDelimiter, bool nested)
        {
            var children = new List<PlaceholderNode>();
            var textNode = new StringBuilder ();

            int n;
            char c;
            while ((n = reader.Read ()) != -1)
            {
                c = (char)n;
                if (c != startDelimiter)
                {
                    textNode.Append (c);
                    continue;
                }

                // Pending text is flushed before the tag is read, so text and tags keep their
                // input order among the children.
                if (textNode.Length > 0)
                {
                    children.Add (NewTextNode (textNode.ToString ()));
                    textNode.Length = 0;
                }

                var (tag, tagType) = ReadTag (reader, c, startDelimiter, endDelimiter);
                if (tagType == TagType.Close)
                {
                    // At the top level there is no open conditional for a close tag to end.
                    if (!nested)
                        throw new FormatException ("Closing tag encountered without a matching opening tag.");
                    return children;
                }

                if (tagType == TagType.Placeholder)
                    children.Add (NewPlaceholderNode (tag));
                else if (tagType == TagType.OpenIf)
                {
                    // The recursive call returns after reading this conditional's closing tag,
                    // which leaves the reader just past it.
                    var elseContent = ReadNodeContent (reader, startDelimiter, endDelimiter, true);
                    children.Add (NewIfSetNode (tag, elseContent));
                }
                else if (tagType == TagType.OpenIfNot)
                {
                    var elseContent = ReadNodeContent (reader, startDelimiter, endDelimiter, true);
                    children.Add (NewIfNotSetNode (tag, elseContent));
                }
                else
                    throw new InvalidOperationException ($"Unexpected tag type: {tagType}");
            }

            // Flushes any text after the last tag once input ends.
            if (textNode.Length > 0)
            {
                children.Add (NewTextNode (textNode.ToString ()));
                textNode.Length = 0;
            }
            return children;
        }
        
        /// <summary>
        /// Renders into a StringWriter that uses the invariant culture and returns the collected
        /// text.
        /// </summary>
        public string Write (Func<string, string?> getValue)
        {
            using var writer = new StringWriter (CultureInfo.InvariantCulture);
            Write (writer, getValue);
            return writer.ToString ();
        }
        
        /// <summary>
        /// Renders this node and, depending on its kind, its children. getValue is called once for
        /// each Placeholder and once for each IfSet/IfNotSet node that is reached; names inside a
        /// skipped conditional are never looked up. A null placeholder value writes nothing, as
        /// TextWriter.Write(string) does with null.
        /// </summary>
        public void Write (TextWriter writer, Func<string, string?> getValue)
        {
            if (writer == null)
                throw new ArgumentNullException (nameof (writer));
            if (getValue == null)
                throw new ArgumentNullException (nameof (getValue));

            switch (NodeType)
            {
                case PlaceholderNodeType.Text:
                    writer.Write (Text);
                    break;
                case PlaceholderNodeType.Placeholder:
                {
                    var value = getValue (Text);
                    writer.Write (value);
                    break;
                }
                case PlaceholderNodeType.Container:
                {
                    foreach (var child in Children)
                        child.Write (writer, getValue);
                    break;
                }
                case PlaceholderNodeType.IfSet:
                {
                    // The condition depends only on whether IsSet reports the looked-up value as
                    // set; the value itself is not written.
                    var hasIfValue = getValue (Text).IsSet ();
                    if (hasIfValue)
                    {
                        foreach (var child in Children)
                            child.Write (writer, getValue);
                    }
                    break;
                }
                case PlaceholderNodeType.IfNotSet:
                {
                    var hasIfValue = getValue (Text).IsSet ();
                    if (!hasIfValue)
                    {
                        foreach (var child in Children)
                            child.Write (writer, getValue);
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Mirrors Write case for case, so both produce the same text. Each child's write is
        /// awaited before the next one starts, which keeps output order. getValue itself stays
        /// synchronous, and ConfigureAwait(false) avoids resuming on a captured context.
        /// </summary>
        public async Task WriteAsync (TextWriter writer, Func<string, string?> getValue)
        {
            if (writer == null)
                throw new ArgumentNullException (nameof (writer));
            if (getValue == null)
                throw new ArgumentNullException (nameof (getValue));
            
            switch (NodeType)
            {
                case PlaceholderNodeType.Text:
                    await writer.WriteAsync (Text).ConfigureAwait (false);
                    break;
                case PlaceholderNodeType.Placeholder:
                {
                    var value = getValue (Text);
                    await writer.WriteAsync (value).ConfigureAwait (false);
                    break;
                }
                case PlaceholderNodeType.Container:
                {
                    foreach (var child in Children)
                        await child.WriteAsync (writer, getValue).ConfigureAwait (false);
                    break;
                }
                case PlaceholderNodeType.IfSet:
                {
                    var hasIfValue = getValue (Text).IsSet ();
                    if (hasIfValue)
                    {
                        foreach (var child in Children)
                            await child.WriteAsync (writer, getValue).ConfigureAwait (false);
                    }
                    break;
                }
                case PlaceholderNodeType.IfNotSet:
                {
                    var hasIfValue = getValue (Text).IsSet ();
                    if (!hasIfValue)
                    {
                        foreach (var child in Children)
                            await child.WriteAsync (writer, getValue).ConfigureAwait (false);
                    }
                    break;
                }
            }
        }
    }
}
