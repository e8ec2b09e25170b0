/*
 * Copies a SecureString into an unmanaged BSTR and exposes its characters one at a time, so
 * callers can read the secret without creating a managed string. Create allocates the buffer,
 * derives the character count and hands the buffer to the new instance. GetCharacters reads from
 * that buffer, and Dispose zeroes and frees it, so enumeration must end before disposal.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security;

namespace Meldanor.Utility
{
    public sealed class SecureStringCharacters : System.IDisposable
    {
        /// <summary>
        /// The number of chars, which is half the BSTR's byte-length prefix.
        /// </summary>
        private readonly int lengthChars;

        private readonly nint bstr;

        private bool disposed = false;

        private SecureStringCharacters( int lengthChars, nint bstr )
        {
            this.lengthChars = lengthChars;
            this.bstr = bstr;
        }

        public int Count { get { return this.lengthChars; } }

        public IEnumerable<char> GetCharacters()
        {
            // Because this is an iterator, this check runs when enumeration starts, not when
            // GetCharacters is called.
            if ( this.disposed )
            {
                throw new System.ObjectDisposedException( "this" );
            }

            for ( int i = 0; i < this.lengthChars; i++ )
            {
                // Each char is two bytes, so char i starts at byte offset i*2; five chars are read
                // at offsets 0, 2, 4, 6 and 8.
                char ch = ( char )Marshal.ReadInt16( this.bstr, i * 2 );
                yield return ch;
            }
        }

        public void Dispose()
        {
            if ( this.disposed )
            {
                return;
            }

            // The buffer is zeroed before it is freed. The flag makes a second Dispose do nothing.
            Marshal.ZeroFreeBSTR( this.bstr );
            this.disposed = true;
        }

        public static SecureStringCharacters Create( SecureString secureString )
        {
            if ( secureString == null )
            {
                throw new System.ArgumentNullException( "secureString" );
            }

            nint bstr = Marshal.SecureStringToBSTR( secureString );
            if ( bstr == System.IntPtr.Zero )
            {
                throw new System.InvalidOperationException( "SecureStringToBSTR failed." );
            }

            try
            {
                // A BSTR keeps its byte length in the four bytes before the pointer. A length of
                // 10 gives Count 5, and an odd length cannot map to whole chars.
                int bstrLength = Marshal.ReadInt32( bstr, -4 );
                if ( bstrLength % 2 != 0 )
                {
                    throw new System.InvalidOperationException( "BStr does not have a valid length." );
                }

                return new SecureStringCharacters( bstrLength / 2, bstr );
            }
            catch
            {
                // No instance owns the buffer yet, so it is freed here before the exception is
                // rethrown.
                Marshal.ZeroFreeBSTR( bstr );
                throw;
            }
        }
    }
}
