/*
 * Parses a template into a tree of nodes and renders the tree by looking values up through a
 * caller-supplied function. Tags sit between the start and end delimiters: a bare name is a
 * placeholder, a leading '?' or '!' opens a block shown only when the name's value is set or not
 * set, and an empty '/' tag closes the innermost open block. Read drives ReadNodeContent, which
 * splits literal text from tags via ReadTag and recurses once per opened block. Write and
 * WriteAsync then walk the finished tree depth-first in source order.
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
	[DebuggerDisplay(@"{NodeType} - Text: {Text}")]
	public class PlaceholderNode
	{
		/// <summary>
		/// Holds the literal text for Text nodes and the lookup key for Placeholder, IfSet and
		/// IfNotSet nodes; it is null for a Container.
		/// </summary>
		public string Text { get; }

		public PlaceholderNodeType NodeType { get; }

		/// <summary>
		/// Null for Text and Placeholder nodes; Write only enumerates it for Container, IfSet and
		/// IfNotSet.
		/// </summary>
		public IReadOnlyList<PlaceholderNode> Children { get; }

		private PlaceholderNode(string text, PlaceholderNodeType type, List<PlaceholderNode> children)
		{
			this.Text = text;
			this.NodeType = type;
			this.Children = children;
		}

		#region Read

		public static PlaceholderNode Read(string text, char startDelimiter, char endDelimiter)
		{
			using (var reader = new StringReader(text))
				return Read(reader, startDelimiter, endDelimiter);
		}

		/// <summary>
		/// A single top-level node is returned unwrapped, so with braces "{name}" gives a
		/// Placeholder node, while "Hi {name}" gives a Container of Text "Hi " and Placeholder
		/// "name". Empty input gives an empty Container.
		/// </summary>
		public static PlaceholderNode Read(TextReader reader, char startDelimiter, char endDelimiter)
		{
			List<PlaceholderNode> children = ReadNodeContent(reader, startDelimiter, endDelimiter);
			if (children.Count == 1)
				return children[0];

			// This is a container.
			return new PlaceholderNode(null, PlaceholderNodeType.Container, children);
		}

		/// <summary>
		/// Called after the start delimiter was consumed, and reads through the end delimiter, or
		/// to end of input if none comes. Only the first character is checked for a control sign,
		/// so "{?user}" gives ("user", OpenIf), "{/}" gives ("", Close) and "{x?}" gives ("x?",
		/// Placeholder).
		/// </summary>
		private static Tuple<string, TagType> ReadTag(TextReader reader, char currentChar, char startDelimiter, char endDelimiter)
		{
			if (currentChar != startDelimiter)
				throw new ArgumentException("Did not read the start of a tag.", nameof(currentChar));

			var builder = new StringBuilder();
			TagType type = TagType.Placeholder;

			bool expectingControlChar = true;
			int num;
			while ((num = reader.Read()) != -1)
			{
				char c = (char)num;
				if (c == endDelimiter)
					break;

				if (expectingControlChar)
				{
					if (c == '?')
						type = TagType.OpenIf;
					else if (c == '!')
						type = TagType.OpenIfNot;
					else if (c == '/')
						type = TagType.Close;
					else
					{
						type = TagType.Placeholder;
						builder.Append(c);
					}
					expectingControlChar = false;
				}
				else
					builder.Append(c);
			}

			// A closer such as "{/x}" is rejected; closers carry no name and always end the
			// innermost open block.
			if (type == TagType.Close && builder.Length > 0)
				throw new FormatException("Non-empty closing tag encountered.");

			return Tuple.Create(builder.ToString(), type);
		}

		private static List<PlaceholderNode> ReadNodeContent(TextReader reader, char startDelimiter, char endDelimiter)
		{
			return ReadNodeContent(reader, startDelimiter, endDelimiter, false);
		}

		/// <summary>
		/// nested is true only inside a block, where a close tag returns this level's children to
		/// the caller; at top level a close tag is a format error. Input ending inside a block
		/// returns what was read so far.
		/// </summary>
		private static List<PlaceholderNode> ReadNodeContent(TextReader reader, char startDelimiter, char endDelimiter, bool nested)
		{
			var children = new List<PlaceholderNode>();

			var builder = new StringBuilder();
			int num;
			while ((num = reader.Read()) != -1)
			{
				char c = (char)num;

				if (c == startDelimiter)
				{
					// Finish the text.
					if (builder.Length > 0)
					{
						children.Add(new PlaceholderNode(builder.ToString(), PlaceholderNodeType.Text, null));
						builder.Length = 0; // Like "= new StringBuilder()" but reuses allocated space.
					}

					// Read the placeholder.
					Tuple<string, TagType> tag = ReadTag(reader, c, startDelimiter, endDelimiter);
					if (tag.Item2 == TagType.Close)
					{
						if (!nested)
							throw new FormatException("Closing tag encountered without a matching opening tag.");
						return children;
					}
					if (tag.Item2 == TagType.Placeholder)
						children.Add(new PlaceholderNode(tag.Item1, PlaceholderNodeType.Placeholder, null));
					else
					{
						// Only OpenIf and OpenIfNot reach this branch, because Placeholder and
						// Close were handled above.
						PlaceholderNodeType type = tag.Item2 == TagType.OpenIf
							? PlaceholderNodeType.IfSet
							: tag.Item2 == TagType.OpenIfNot
								? PlaceholderNodeType.IfNotSet
								: throw new InvalidOperationException();

						// The recursive call consumes the reader through the matching close tag,
						// so this loop resumes right after the block.
						List<PlaceholderNode> ifChildren = ReadNodeContent(reader, startDelimiter, endDelimiter, true);

						children.Add(new PlaceholderNode(tag.Item1, type, ifChildren));
					}
				}
				else
					builder.Append(c);

			}

			// Finish the text.
			if (builder.Length > 0)
			{
				children.Add(new PlaceholderNode(builder.ToString(), PlaceholderNodeType.Text, null));
				builder.Length = 0;
			}

			return children;
		}

		#endregion

		/// <summary>
		/// Renders into a StringWriter that uses the invariant culture and returns the collected
		/// text.
		/// </summary>
		public string Write(Func<string, string> getValue)
		{
			using (var writer = new StringWriter(CultureInfo.InvariantCulture))
			{
				this.Write(writer, getValue);
				return writer.ToString();
			}
		}

		/// <summary>
		/// getValue is called once for each Placeholder, IfSet and IfNotSet node reached. A null
		/// value writes nothing for a placeholder and counts as not set for the blocks, while an
		/// empty string counts as set. Children of a block whose test fails are skipped, so their
		/// keys are never looked up.
		/// </summary>
		public void Write(TextWriter writer, Func<string, string> getValue)
		{
			if (writer == null)
				throw new ArgumentNullException(nameof(writer));
			if (getValue == null)
				throw new ArgumentNullException(nameof(getValue));

			switch (this.NodeType)
			{
				case PlaceholderNodeType.Text:
					writer.Write(this.Text);
					break;
				case PlaceholderNodeType.Placeholder:
					string text = getValue(this.Text);
					writer.Write(text);
					break;
				case PlaceholderNodeType.Container:
					foreach (PlaceholderNode child in this.Children)
						child.Write(writer, getValue);
					break;
				case PlaceholderNodeType.IfSet:
					if (getValue(this.Text) != null)
					{
						foreach (PlaceholderNode child in this.Children)
							child.Write(writer, getValue);
					}
					break;
				case PlaceholderNodeType.IfNotSet:
					if (getValue(this.Text) == null)
					{
						foreach (PlaceholderNode child in this.Children)
							child.Write(writer, getValue);
					}
					break;
			}
		}

		/// <summary>
		/// Same rules and order as Write, awaiting each child before the next;
		/// ConfigureAwait(false) lets continuations run without the caller's synchronization
		/// context.
		/// </summary>
		public async Task WriteAsync(TextWriter writer, Func<string, string> getValue)
		{
			if (writer == null)
				throw new ArgumentNullException(nameof(writer));
			if (getValue == null)
				throw new ArgumentNullException(nameof(getValue));

			switch (this.NodeType)
			{
				case PlaceholderNodeType.Text:
					await writer.WriteAsync(this.Text).ConfigureAwait(false);
					break;
				case PlaceholderNodeType.Placeholder:
					string text = getValue(this.Text);
					await writer.WriteAsync(text).ConfigureAwait(false);
					break;
				case PlaceholderNodeType.Container:
					foreach (PlaceholderNode child in this.Children)
						await child.WriteAsync(writer, getValue).ConfigureAwait(false);
					break;
				case PlaceholderNodeType.IfSet:
					if (getValue(this.Text) != null)
					{
						foreach (PlaceholderNode child in this.Children)
							await child.WriteAsync(writer, getValue).ConfigureAwait(false);
					}
					break;
				case PlaceholderNodeType.IfNotSet:
					if (getValue(this.Text) == null)
					{
						foreach (PlaceholderNode child in this.Children)
							await child.WriteAsync(writer, getValue).ConfigureAwait(false);
					}
					break;
			}
		}

		private enum TagType
		{
			Placeholder = 0,
			OpenIf,
			OpenIfNot,
			Close
		}
	}
}
