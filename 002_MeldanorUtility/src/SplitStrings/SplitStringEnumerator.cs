/*
 * Walks a string and yields each run of characters between delimiters as a Substring that points
 * into it. MoveNext resumes from a saved start index and asks the abstract SplitOn whether each
 * character is a delimiter. The end of the string is treated as a final delimiter, and empty runs
 * are kept or skipped according to IncludeEmpty. The nested classes supply the delimiter rule: one
 * character, a set of characters, or whitespace. Current is valid only after MoveNext returns
 * true, and Reset sets the scan back to the beginning.
 */
using System;
using System.Collections.Generic;

namespace Meldanor.Utility.SplitStrings
{
    /// <summary>
    /// An <see cref="IEnumerator{T}"/> of <see cref="Substring"/> that can be used to split a string into substrings.
    /// </summary>
    internal abstract class SplitStringEnumerator : IEnumerator<Substring>
    {
        /// <summary>
        /// Index where the next piece begins; after the last piece it passes String.Length, so
        /// later MoveNext calls return false at once.
        /// </summary>
        private int start;

        private Substring current;

        protected bool IncludeEmpty { get; }

        protected string String { get; }

        protected SplitStringEnumerator(string parent, bool includeEmpty)
        {
            String = parent;
            IncludeEmpty = includeEmpty;
        }

        public Substring Current
        {
            get
            {
                // Every real piece, even an empty one, has a non-null parent and so never equals
                // default; this test therefore only catches "before first" and "after end".
                if (current== default(Substring))
                {
                    throw new InvalidOperationException("There is no Current substring. Either MoveNext() has not been called yet, " +
                        "or MoveNext() was called after it reached the end of the string.");
                }

                return current;
            }
        }

        object System.Collections.IEnumerator.Current { get { return Current; } }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            /* nothing :) */
        }

        public bool MoveNext()
        {
            // The <= visits the position one past the last character, so text after the last
            // delimiter is still yielded.
            for (int i = start; i <= String.Length; i++)
            {
                // With "a,,b" split on ',' and IncludeEmpty false, this gives "a" (0,1), skips the
                // empty run at index 2, and gives "b" (3,1) when i reaches 4. With IncludeEmpty
                // true, an empty piece (2,0) comes between them.
                if (i == String.Length || SplitOn(String[i]))
                {
                    int length = i - start;

                    // Skipping an empty run still moves start past its delimiter, so the loop goes
                    // on without returning.
                    if (length == 0 && !IncludeEmpty)
                    {
                        start = i + 1;
                    }
                    else
                    {
                        current = new Substring(String, start, length);

                        start = i + 1;

                        return true;
                    }
                }
            }

            // Clearing current makes Current throw once the end is reached.
            current = default(Substring);
            return false;
        }

        public void Reset()
        {
            start = 0;
            current = default(Substring);
        }

        protected abstract bool SplitOn(char currentCharacter);

        internal sealed class CharSplitEnumerator : SplitStringEnumerator
        {
            private readonly char c;

            public CharSplitEnumerator(string value, char c, bool includeEmpty) : base(value, includeEmpty)
            {
                this.c = c;
            }

            protected override bool SplitOn(char currentCharacter)
            {
                return currentCharacter == c;
            }
        }

        internal sealed class HashSetSplitEnumerator : SplitStringEnumerator
        {
            private readonly HashSet<char> chars;

            public HashSetSplitEnumerator(string value, IEnumerable<char> chars, bool includeEmpty) : base(value, includeEmpty)
            {
                // Copies the characters into a set, so duplicates collapse; an empty sequence
                // never splits, and the whole string comes back as one piece.
                this.chars = new HashSet<char>();
                foreach (char c in chars)
                {
                    this.chars.Add(c);
                }
            }

            protected override bool SplitOn(char currentCharacter)
            {
                return chars.Contains(currentCharacter);
            }
        }

        internal sealed class WhitespaceSplitEnumerator : SplitStringEnumerator
        {
            public WhitespaceSplitEnumerator(string value, bool includeEmpty) : base(value, includeEmpty)
            {
            }

            protected override bool SplitOn(char currentCharacter)
            {
                // Every whitespace character is a delimiter, so a run like two spaces gives an
                // empty piece when IncludeEmpty is true.
                return char.IsWhiteSpace(currentCharacter);
            }
        }
    }
}
