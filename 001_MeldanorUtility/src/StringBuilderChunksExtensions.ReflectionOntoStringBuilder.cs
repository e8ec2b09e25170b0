using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Meldanor.Utility
{
    /// <summary>
    /// Functions to extract the chunks from within a <see cref="StringBuilder"/> instance.
    /// It's not officially documented and doesn't come this way out-of-the-box in the 4.8.1 code, where I can understand
    /// why someone wouldn't want the chunks of an "unfinished" + mutable <see cref="StringBuilder"/> to be exposed,
    /// but perhaps in the next version of .NET it'll be a public method, since it has huge efficiency advantages.
    /// 
    /// Details at https://stackoverflow.com/q/62684635;
    /// in a nutshell, There are one or more chunks per StringBuilder, these are chunks are reference-typed (so they're
    /// a linked-list represented as a "tail" node with a reference to its "Prev"),
    /// and each chunk with an internal "char[]" to hold the string chars.
    /// See the docs on two methods of this class: <see cref="StringBuilderChunksExtensions.GetChunkReferences(StringBuilder)"/> and
    /// <see cref="StringBuilderChunksExtensions.GetChunks2"/>.
    /// </summary>
    public static class StringBuilderChunksExtensions
    {
        private static readonly StringBuilderFields? _sbGetters;

        /// <summary>When true, the app is able to use <see cref="GetChunkReferences(StringBuilder)"/> and all related methods, else it cannot.</summary>
        public static bool CanGetChunks => _sbGetters != null;

        public static StringBuilderChunk[] GetChunks2(this StringBuilder sb)
        {
            if (_sbGetters is null)
            {
                throw new InvalidOperationException($"Cannot use GetChunks2 when StringBuilder's internals were not successfully reflected.");
            }

            if (sb is null) { throw new ArgumentNullException(nameof(sb)); }

            var refs = GetChunkReferences(sb);
            var output = new StringBuilderChunk[refs.Length];

            for (int i = 0; i < refs.Length; i++)
            {
                var stringBuilderChunk = refs[i];

                var chunk = new StringBuilderChunk(
                    buffer: _sbGetters.getChunkChars(stringBuilderChunk),
                    offset: _sbGetters.getChunkOffset(stringBuilderChunk),
                    length: _sbGetters.getChunkLength(stringBuilderChunk)
                );
                output[i] = chunk;
            }

            return output;
        }

        /// <summary>Walk the entire linked list from the tail back to the front and count the chunks.</summary>
        public static int GetChunkCount(this StringBuilder sb)
        {
            if (_sbGetters is null)
            {
                throw new InvalidOperationException($"Cannot use GetChunkCount when StringBuilder's internals were not successfully reflected.");
            }

            if (sb is null) { throw new ArgumentNullException(nameof(sb)); }
            int count = 0;

            var current = sb;
            while (current is not null)
            {
                count++;
                current = _sbGetters.getChunkPrevious(current);
            }

            return count;
        }

#if DEBUG
        /// <returns>The <see cref="StringBuilder"/> chunks <b>ordered from front to end.</b></returns>
#endif
        public static StringBuilder[] GetChunkReferences(StringBuilder sb)
        {
            if (_sbGetters is null)
            {
                throw new InvalidOperationException($"Cannot use {nameof(GetChunkReferences)} when StringBuilder's internals were not successfully reflected. Check {nameof(CanGetChunks)} before using this method.");
            }

            if (sb is null) { throw new ArgumentNullException(nameof(sb)); }

            int chunkCount = GetChunkCount(sb);
            return GetChunkReferences(sb, chunkCount);
        }

#if DEBUG
        /// <returns>The <see cref="StringBuilder"/> chunks <b>ordered from front to end.</b></returns>
#endif
        internal static StringBuilder[] GetChunkReferences(StringBuilder tail, int countChunks)
        {
            if (_sbGetters is null)
            {
                throw new InvalidOperationException($"Cannot use {nameof(GetChunkReferences)} when StringBuilder's internals were not successfully reflected. Check {nameof(CanGetChunks)} before using this method.");
            }

            if (tail is null) { throw new ArgumentNullException(nameof(tail)); }

            if (countChunks == 0) { return Array.Empty<StringBuilder>(); }
            var result = new StringBuilder[countChunks];

            // `tail` is the initial position of 'curr' which accumulates StringBuilder chunk references
            var currentChunkRef = tail;
            for (int i = countChunks - 1; i >= 0; i--)
            {
                // the above line is what causes us to return the chunks ordered from front to end
                result[i] = currentChunkRef;
                currentChunkRef = _sbGetters.getChunkPrevious(currentChunkRef);
            }

            return result;
        }

        /// <summary>This is a zero-memory-alloc enumerator of the internal <see cref="StringBuilder"/> chunks, 
        /// which we extract with the reflection accessor methods and pack in value-type wrappers on the stack.
        /// Beware that the chunks are ordered from "back-to-front" due to the memory-optimized internal 
        /// diagram of <see cref="StringBuilder"/>, so you'll want to reverse before using them.</summary>
        [DoesNotAllocate]
        public static StringBuilderChunkReverseEnumerable GetChunksBackToFront(this StringBuilder sb)
        {
            if (_sbGetters is null)
            {
                throw new InvalidOperationException($"Cannot use {nameof(GetChunksBackToFront)} when StringBuilder's internals were not successfully reflected. Check {nameof(CanGetChunks)} before using this method.");
            }

            if (sb is null) { throw new ArgumentNullException(nameof(sb)); }

            return new(sb);
        }

        /// <summary>
        /// Jumps back exactly one step via the <see cref="StringBuilder"/> private chunk link-list.
        /// </summary>
        internal static StringBuilder? GetPrevChunk(this StringBuilder sb) => _sbGetters!.getChunkPrevious(sb);

        /// <summary>
        /// Reads the private fields of the <paramref name="chunkSB"/> and packs them into a convenient wrapper object that exposes the unsafe chunk from it.
        /// </summary>
        internal static StringBuilderChunk ToStringBuilderChunk(this StringBuilder chunkSB)
        {
            if (_sbGetters is null)
            {
                throw new InvalidOperationException($"Cannot use {nameof(ToStringBuilderChunk)} when StringBuilder's internals were not successfully reflected. Check {nameof(CanGetChunks)} before using this method.");
            }

            if (chunkSB is null)
            {
                throw new ArgumentNullException(nameof(chunkSB));
            }

            var chunk = new StringBuilderChunk(
                buffer: _sbGetters.getChunkChars(chunkSB),
                offset: _sbGetters.getChunkOffset(chunkSB),
                length: _sbGetters.getChunkLength(chunkSB)
            );

            return chunk;
        }

        static StringBuilderChunksExtensions()
        {
            // reflect the StringBuilder class and find the internal chunk fields.
            _sbGetters = StringBuilderFields.TryCreateStringBuilderFieldGetters(out var fields) ? fields : null;
        }
    }

    #region supporting classes

    /// <summary>
    /// Holds delegates that read the private chunk fields of a <see cref="StringBuilder"/>.
    /// </summary>
    internal sealed class StringBuilderFields
    {
        internal readonly Func<StringBuilder, char[]> getChunkChars;
        internal readonly Func<StringBuilder, int> getChunkLength;
        internal readonly Func<StringBuilder, int> getChunkOffset;
        internal readonly Func<StringBuilder, StringBuilder?> getChunkPrevious;

        public static bool TryCreateStringBuilderFieldGetters([NotNullWhen(true)] out StringBuilderFields? fields)
        {
            var fis = typeof(StringBuilder).GetFields(BindingFlags.NonPublic | BindingFlags.Instance);

            var fiCharacters = fis.FirstOrDefault(fi => fi.Name.EndsWithIns("ChunkChars"));

            var fiLength = fis.FirstOrDefault(fi => fi.Name.EndsWithIns("ChunkLength"));
            var fiOffset = fis.FirstOrDefault(fi => fi.Name.EndsWithIns("ChunkOffset"));
            var fiPrev = fis.FirstOrDefault(fi => fi.Name.EndsWithIns("ChunkPrevious"));

            if (fiCharacters is null || fiLength is null || fiOffset is null || fiPrev is null)
            {
                fields = null;
                return false;
            }

            var getChunkChars = fiCharacters.CreateFieldGetter<StringBuilder, char[]>();
            var getChunkLength = fiLength.CreateFieldGetter<StringBuilder, int>();
            var getChunkOffset = fiOffset.CreateFieldGetter<StringBuilder, int>();
            var getChunkPrevious = fiPrev.CreateFieldGetter<StringBuilder, StringBuilder?>();

            try
            {
                // test each delegate to ensure they work
                var sb = new StringBuilder();
                sb.Append("foobar");
                var chars = getChunkChars(sb);
                var length = getChunkLength(sb);
                var offset = getChunkOffset(sb);
                var previous = getChunkPrevious(sb);

                if (chars is not null && length > 0 && offset == 0 && previous == null)
                {
                    // all getters are functioning.
                    fields = new StringBuilderFields(getChunkChars, getChunkLength, getChunkOffset, getChunkPrevious);
                    return true;
                }
                else
                {
                    fields = null;
                    return false;
                }
            }
            catch (System.InvalidProgramException)
            {
                fields = null;
                return false;
            }
        }

        private StringBuilderFields(
            Func<StringBuilder, char[]> getChunkChars,
            Func<StringBuilder, int> getChunkLength,
            Func<StringBuilder, int> getChunkOffset,
            Func<StringBuilder, StringBuilder?> getChunkPrevious
        )
        {
            this.getChunkChars = getChunkChars ?? throw new ArgumentNullException(nameof(getChunkChars));
            this.getChunkLength = getChunkLength ?? throw new ArgumentNullException(nameof(getChunkLength));
            this.getChunkOffset = getChunkOffset ?? throw new ArgumentNullException(nameof(getChunkOffset));
            this.getChunkPrevious = getChunkPrevious ?? throw new ArgumentNullException(nameof(getChunkPrevious));
        }
    }

    #endregion
}
