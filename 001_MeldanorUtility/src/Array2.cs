/*
 * Typed wrappers over Array.Copy. The constraint that TSource derives from TDest lets the compiler
 * check that elements can be assigned. Null arrays are rejected with ArgumentNullException before
 * any copy starts.
 */
using System;

namespace Meldanor.Utility
{
    public static class Array2
    {
        /// <summary>
        /// Like <see cref="Array.Copy(System.Array,int,System.Array,int,int)"/>
        /// </summary>
        public static void Copy<TSource, TDest>(TSource[] source, TDest[] destination, int destOffset) where TSource : TDest
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (destination == null) throw new ArgumentNullException(nameof(destination));

            // Copies the whole source, so destination needs at least destOffset + source.Length
            // slots; Array.Copy throws when it has fewer.
            Array.Copy(source, 0, destination, destOffset, source.Length);
        }

        public static void Copy<TSource, TDest>(TSource[] source, int sourceOffset, int count, TDest[] destination, int destOffset) where TSource : TDest
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (destination == null) throw new ArgumentNullException(nameof(destination));

            Array.Copy(source, sourceOffset, destination, destOffset, count);
        }
    }
}
