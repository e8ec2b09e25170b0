using System;
using System.Text;

namespace Meldanor.Utility
{
    /// <summary>
    /// A zero-allocation enumerator of the chunks that make up a <see cref="StringBuilder"/>, iterated from chunk 0 to <paramref name="tail"/>.
    /// See doc on <see cref="StringBuilderChunksExtensions.GetChunks2"/> for details.
    /// </summary>
    public ref struct StringBuilderChunkEnumerator2
    {
        private readonly StringBuilder[] allChunks;
        private readonly StringBuilder tail;
        private readonly int chunkCount;

        private StringBuilder current;
        private int index;

        internal StringBuilderChunkEnumerator2(StringBuilder tail)
        {
            this.tail = tail ?? throw new ArgumentNullException(nameof(tail));
            this.current = null;

            this.chunkCount = StringBuilderChunksExtensions.GetChunkCount(tail);
            if (chunkCount > 8)
            {
                // We'll use an in-memory chunk index, which is just an array whose i'th element references the i'th chunk.
                // The point of creating this index is to visit the chunks back-to-front (which is how they are stored internally)
                // while returning them front-to-back without using recursion and without allocating on the heap (such as by returning an IEnumerable)
                this.allChunks = StringBuilderChunksExtensions.GetChunkReferences(tail, chunkCount);
                this.index = -1;
            }
            else
            {
                // No in-memory chunk index, so we'll follow the prev chunk linked-list from the tail.
                this.allChunks = null;

                // index counts the chunks from the front, as with the in-memory index;
                // the distance from the tail is derived from it on each step.
                this.index = -1;
            }
        }

        public StringBuilderChunk Current
        {
            get
            {
                if (this.current == null)
                {
                    throw new InvalidOperationException("No chunk is current.");
                }

                return this.current.ToStringBuilderChunk();
            }
        }

        public bool MoveNext()
        {
            if (object.ReferenceEquals(this.current, this.tail))
            {
                // the tail is the last chunk to be visited,
                // hence reaching it means iteration is complete.
                return false;
            }

            if (this.chunkCount == 0)
            {
                // is isn't clear whether StringBuilder cannot have a 0-length chunk list,
                // but if it can, then MoveNext() would be expected to return false.
                return false;
            }

            if (this.index >= (this.chunkCount - 1))
            {
                // this denotes that we've completed a full iteration of the links list, and there are no more chunks to visit
                return false;
            }


            // proceed to iterate.
            unchecked
            {
                this.index++;
            }


            if (this.allChunks != null)
            {
                // we have an index of chunks ordered by distance from front (start).
                this.current = this.allChunks[this.index];
            }
            else
            {
                // we don't have an index, so we'll walk the link list to find the next chunk.
                int distanceFromTail = this.chunkCount - 1 - this.index;

                if (distanceFromTail < 0)
                {
                    // this would mean that we've visited more chunks that actually exist.
                    // this should never happen, but we include it as defensive programming.
                    throw new InvalidOperationException("This should never happen.");
                }

                StringBuilder theChunkWeSeek = GetPrevChunkByDistanceFromTail(this.tail, distanceFromTail: (uint)distanceFromTail);
                this.current = theChunkWeSeek;
            }

            return true;
        }

        private static StringBuilder GetPrevChunkByDistanceFromTail(StringBuilder tail, uint distanceFromTail)
        {
            StringBuilder currentlyVisited = tail;

            uint chunkIndex = 0;
            while (true)
            {
                if (chunkIndex == distanceFromTail)
                {
                    // we've found the chunk we're seeking -- `distanceFromTail` steps back from `tail`.
                    return currentlyVisited;
                }

                StringBuilder prevChunk = currentlyVisited.GetPrevChunk();

                if (prevChunk is null)
                {
                    // should never happen
                    throw new InvalidOperationException("Expected to follow {0} non-null StringBuilder.m_ChunkPrevious references, but a null reference was encountered after {1} iterations.".Fmt(distanceFromTail, chunkIndex));
                }

                currentlyVisited = prevChunk;
                chunkIndex++;
            }
        }
    }
}
