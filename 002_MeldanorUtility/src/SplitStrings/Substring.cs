/*
 * Splits text into pieces that are stored as a parent string plus a start and a length, so no
 * characters are copied until ToString is called or the piece is enumerated. Two pieces are equal
 * when their parent text and range match. They sort by parent text first, then by Start, then by
 * End. Equals(IEnumerable<char>) instead compares only the characters the piece covers. The
 * default value has a null parent, and the enumerators use it to mean "no current piece".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Meldanor.Utility.SplitStrings
{
    /// <summary>
    /// Represents a part of a string.
    /// </summary>
    public struct Substring : IEquatable<Substring>, IComparable<Substring>, IEnumerable<char>
    {
        /// <summary>
        /// Initializes a new <see cref="Substring"/> instance specifying the parent string, start and length.
        /// </summary>
        /// <param name="parent">The string which the substring will be considered part of.</param>
        /// <param name="start">The start position of the substring.</param>
        /// <param name="length">The length of the substring in characters.</param>
        internal Substring(string parent, int start, int length)
        {
            // Only the parent is checked here, so callers must keep start and length inside
            // parent; an out-of-range pair shows up only when ToString or enumeration reads the
            // parent.
            if (parent == null)
                throw new ArgumentNullException("parent");

            this.parent = parent;
            this.Start = start;
            this.Length = length;
        }

        /// <summary>
        /// The start index in the parent string that this substring is equivalent to.
        /// </summary>
        public int Start { get; }

        /// <summary>
        /// The length of the substring.
        /// </summary>
        public int Length { get; }

        /// <summary>
        /// The end index in the parent string that this substring is equivalent to.
        /// </summary>
        public int End { get { return Start + Length; } }

        /// <summary>
        /// Null only in default(Substring), because the constructor rejects null, which lets
        /// default serve as a distinct "no piece" value.
        /// </summary>
        private readonly string parent;

        /// <summary>
        /// Converts the <see cref="Substring"/> instance into a .NET <see cref="string"/> instance.
        /// </summary>
        /// <returns>A <see cref="string"/> instance equivalent to the <see cref="Substring"/> instance.</returns>
        public override string ToString()
        {
            Debug.Assert(parent != null);

            // The characters are copied only at this point; for example parent "a,b" with Start 2
            // and Length 1 gives "b".
            return parent.Substring(Start, Length);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="Substring"/>.
        /// </summary>
        /// <returns>An <see cref="IEnumerator{T}"/> that can be used to iterate through the <see cref="Substring"/>.</returns>
        public IEnumerator<char> GetEnumerator()
        {
            // Reads the parent lazily from Start up to End, exclusive, so a piece of length zero
            // yields nothing.
            for (int i = Start; i < End; i++)
            {
                yield return parent[i];
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Compares this <see cref="Substring"/> to another <see cref="Substring"/>, returning true if they represent the same part of the same string.
        /// </summary>
        /// <param name="other">A <see cref="Substring"/> to compare against.</param>
        /// <returns>true if other references the same part of the same string as this; otherwise false.</returns>
        public bool Equals(Substring other)
        {
            // String == compares text, not references, so pieces over two different string objects
            // with the same text and range are equal.
            return parent == other.parent &&
                Start == other.Start &&
                Length == other.Length;
        }

        /// <summary>
        /// Gets the hash code for this instance.
        /// </summary>
        /// <returns>Hash code for this instance.</returns>
        public override int GetHashCode()
        {
            int hash = 27;

            // This is only designed to provide a hash code for them to call
            // when we pass them into a dictionary that will hash everything
            // passed as a key. it was not designed to by used as the actual
            // key for anyhting.
            unchecked
            {
                // Unchecked lets the multiply-and-add chain wrap on overflow instead of throwing;
                // End adds nothing new because it is Start plus Length.
                hash = (13 * hash) + this.parent.GetHashCode();
                hash = (13 * hash) + this.Start;
                hash = (13 * hash) + this.Length;
                hash = (13 * hash) + this.End;
            }

            return hash;
        }

        /// <summary>
        /// Compares this <see cref="Substring"/> instance to another.
        /// </summary>
        /// <param name="other">The <see cref="Substring"/> to compare this instance to.</param>
        /// <returns>An integer indicating the relative sort order of the two <see cref="Substring"/>s.</returns>
        public int CompareTo(Substring other)
        {
            // The parameterless form uses culture-sensitive ordering of the parent text.
            return CompareTo(other, StringComparison.CurrentCulture);
        }

        public int CompareTo(Substring other, StringComparison comparison)
        {
            // The order is parent text, then Start, then End; equal Start and End imply equal
            // Length. For example, with the same parent, (Start 2, Length 3) sorts before (Start
            // 2, Length 5) because End 5 is less than 7.
            int result = string.Compare(this.parent, other.parent, comparison);

            if (result != 0)
                return result;

            result = this.Start.CompareTo(other.Start);

            if (result != 0)
                return result;

            return this.End.CompareTo(other.End);
        }

        /// <summary>
        /// Returns a value indicating whether this instance is equal to a specified object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>true if this instance equals the obj parameter; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Only a boxed Substring can match; a string or any other object returns false even
            // when its characters are the same.
            if (!(obj is Substring))
                return false;

            Substring other = (Substring)obj;
            return this.Equals(other);
        }

        /// <summary>
        /// Compares this <see cref="Substring"/> instance, treated as a sequence of characters, to another sequence, returning true if they are the same.
        /// </summary>
        /// <param name="other">An <see cref="IEnumerable{T}"/> cast instance to that which that will be compared to this <see cref="Substring"/>.</param>
        /// <returns>true if the sequences are identical; otherwise, false.</returns>
        public bool Equals(IEnumerable<char> other)
        {
            // Compares characters one by one, so the piece "b" of "a,b" equals the string "b",
            // because a string argument binds to this overload.
            return this.SequenceEqual(other);
        }

        /// <summary>
        /// Same rule as Equals(Substring): the parent text and the range must both match.
        /// </summary>
        public static bool operator ==(Substring left, Substring right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(Substring left, Substring right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Orders with the current culture, like the parameterless CompareTo.
        /// </summary>
        public static bool operator <(Substring left, Substring right)
        {
            return left.CompareTo(right, StringComparison.CurrentCulture) == -1;
        }

        public static bool operator >(Substring left, Substring right)
        {
            return left.CompareTo(right, StringComparison.CurrentCulture) == +1;
        }
    }
}
