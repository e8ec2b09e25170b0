/*
 * Copies a SecureString into an unmanaged BSTR, exposes its length and its UTF-16 code units one
 * at a time, and wipes and frees that copy on Dispose. Create is the only way to get an instance.
 * It reads the length once and hands ownership of the buffer to the object. GetCharacters reads
 * straight from that buffer, so enumerate it before calling Dispose.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace Meldanor.Utility
{
    /// <summary>
    /// Provides enumerator access to the characters in a <see cref="SecureString"/> and
    /// function to securely delete memory cache for secure data.
    /// </summary>
    public sealed class SecureStringCharacters : IDisposable
    {
        /// <summary>
        /// Number of UTF-16 code units, which is the BSTR byte length halved.
        /// </summary>
        private readonly int lengthChars;
        /// <summary>
        /// Unmanaged buffer owned by this instance; it is released only by Dispose, or by Create if
        /// setup fails.
        /// </summary>
        private readonly IntPtr bstr;
        private bool disposed;

        private SecureStringCharacters(int lengthChars, IntPtr bstr)
        {
            this.lengthChars = lengthChars;
            this.bstr = bstr;
        }

        /// <summary>
        /// Gets the number of characters in the <see cref="SecureString"/>.
        /// </summary>
        public int Count
        {
            get { return lengthChars; }
        }

        /// <summary>
        /// Gets an enumerator that enumerates all the characters in the <see cref="SecureString"/>.
        /// </summary>
        /// <returns>The character enumerator.</returns>
        public IEnumerable<char> GetCharacters()
        {
            // Because this method is an iterator, the check runs at the first MoveNext, not when
            // GetCharacters is called.
            if (disposed)
            {
                throw new ObjectDisposedException("this");
            }

            for (int i = 0; i < lengthChars; i++)
            {
                // Each char takes two bytes, so unit i sits at byte offset i*2; a surrogate pair
                // comes out as two chars.
                char ch = (char)Marshal.ReadInt16(bstr, i * 2);
                yield return ch;
            }
        }

        /// <summary>
        /// Delete secure string memory buffer.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls return early so the buffer is never freed twice.
            if (disposed)
            {
                return;
            }

            Marshal.ZeroFreeBSTR(bstr);
            disposed = true;
        }

        /// <summary>
        /// Initialize <see cref="SecureStringCharacters"/>.
        /// </summary>
        /// <param name="secureString">The <see cref="SecureString"/> for which to get access to the characters and length.</param>
        /// <returns>Instance object.</returns>
        public static SecureStringCharacters Create(SecureString secureString)
        {
            if (secureString == null)
            {
                throw new ArgumentNullException("secureString");
            }

            IntPtr bstr = Marshal.SecureStringToBSTR(secureString);
            if (bstr == IntPtr.Zero)
            {
                throw new InvalidOperationException("SecureStringToBSTR failed.");
            }

            try
            {
                // A BSTR stores its byte length, without the terminator, in the four bytes before
                // the pointer; for "abc" this is 6, giving Count 3.
                int lengthBytes = Marshal.ReadInt32(bstr, -4);
                if ((lengthBytes % 2) != 0)
                {
                    throw new InvalidOperationException("BStr does not have a valid length.");
                }

                return new SecureStringCharacters(lengthBytes / 2, bstr);
            }
            catch
            {
                // Any failure after allocation wipes and frees the copy before rethrowing, so no
                // plaintext is left behind.
                Marshal.ZeroFreeBSTR(bstr);
                throw;
            }
        }
    }
}
