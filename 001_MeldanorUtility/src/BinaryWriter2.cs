/*
 * Extends BinaryWriter with writers for raw, C-style, Pascal-prefixed and nullable strings,
 * encoding with UTF-8 without a BOM unless told otherwise. Raw string bytes are encoded into a
 * buffer from RentedArray and written straight to OutStream, with no length prefix. Each Pascal
 * writer computes the exact encoded byte count first, rejects it if it exceeds the prefix width,
 * writes the prefix, and then writes the raw bytes. The thin Write* wrappers give named entry
 * points over the base Write overloads.
 */
using System;
using System.IO;
using System.Text;

namespace Meldanor.Utility {
	public class BinaryWriter2 : BinaryWriter {
		private readonly Encoding encoding;

		public BinaryWriter2( Stream output, bool leaveOpen ) : this( output, Encoding2.Utf8NoBom, leaveOpen ) {
		}

		/// <summary>
		/// The encoding is kept so the raw-string methods encode with the same encoding as the base
		/// writer.
		/// </summary>
		public BinaryWriter2( Stream output, Encoding encoding, bool leaveOpen ) : base( output, encoding, leaveOpen ) {
			this.encoding = encoding ?? throw new ArgumentNullException( nameof( encoding ) );
		}

		public BinaryWriter2( byte[] buffer ) : this( buffer, Encoding2.Utf8NoBom ) {
		}

		public BinaryWriter2( byte[] buffer, Encoding encoding ) : this( buffer, 0, buffer == null ? 0 : buffer.Length, encoding ) {
		}

		/// <summary>
		/// This MemoryStream wraps a fixed slice of the caller's buffer and cannot grow, so writing
		/// past count bytes throws.
		/// </summary>
		public BinaryWriter2( byte[] buffer, int index, int count, Encoding encoding ) : this( new MemoryStream( buffer, index, count, writable: true, publiclyVisible: true ), encoding, leaveOpen: false ) {
		}

		public Encoding Encoding => this.encoding;

		internal void Write7BitEncodedInt32( Int32 value ) {
			this.Write7BitEncodedInt( value );
		}

		internal void Write7BitEncodedUInt32( UInt32 value ) {
			// Bits are reinterpreted so values above Int32.MaxValue survive; Read7BitEncodedUInt32
			// in BinaryReader2 reverses it.
			this.Write7BitEncodedInt( unchecked( (Int32)value ) );
		}

		internal new void Write7BitEncodedInt64( Int64 value ) {
			// Negative values become large unsigned values, so they always take 10 bytes.
			this.Write7BitEncodedUInt64( unchecked( (UInt64)value ) );
		}

		public void WriteRawString( string value ) {
			if( value == null ) throw new ArgumentNullException( nameof( value ) );

			// For a whole string the exact byte count is cheap, so the buffer is sized exactly.
			int maxByteCount = this.encoding.GetByteCount( value );
			this.WriteRawString( value, 0, value.Length, maxByteCount );
		}

		public void WriteRawString( string value, int startIndex, int charCount ) {
			if( value == null ) throw new ArgumentNullException( nameof( value ) );

			// For a slice, the upper bound from GetMaxByteCount avoids building a substring just
			// to count its bytes.
			int maxByteCount = this.encoding.GetMaxByteCount( charCount );
			this.WriteRawString( value, startIndex, charCount, maxByteCount );
		}

		private void WriteRawString( string value, int startIndex, int charCount, int bufferLength ) {
			using( RentedArray.RentBytes( bufferLength, out Byte[] buffer ) ) {
				Int32 actualNByteCount = this.encoding.GetBytes( value, startIndex, charCount, buffer, byteIndex: 0 );
				// The buffer may be larger than needed, so only the bytes GetBytes actually
				// produced are written.
				this.OutStream.Write( buffer, 0, actualNByteCount );
			}
		}

		public void WriteNonNullCString( string value, bool validateInput = true ) {
			if( value == null ) throw new ArgumentNullException( nameof( value ) );

			// An embedded '\0' would end the string early when read back, so validation rejects
			// it. Passing false skips the check.
			if( validateInput ) {
				for( Int32 i = 0; i < value.Length; i++ ) {
					if( value[i] == '\0' ) throw new ArgumentException( $"Encountered a null character at index {i:d} inside the provided string value.", nameof( value ) );
				}
			}

			this.WriteRawString( value );
			// The terminator goes through the writer's encoding; in UTF-8 that is a single zero
			// byte.
			this.WriteChar( '\0' );
		}

		/// <summary>
		/// The error-level Obsolete attribute makes any call fail to compile, pointing callers to
		/// the explicit method name.
		/// </summary>
		[Obsolete( "(Not obsolete, this method is a name hint. Use WriteNullableVarLengthPrefixedString instead.", error: true )]
		public void WriteNullableString( string value ) {
			throw new NotSupportedException();
		}

		public void WriteNullableVarLengthPrefixedString( string value ) {
			// A Boolean presence flag comes first: false alone means null, true is followed by the
			// prefixed string.
			if( value == null ) {
				this.WriteBoolean( false );
			} else {
				this.WriteBoolean( true );
				this.WriteNonNullVarLengthPrefixedString( value );
			}
		}

		public void WriteNonNullPascal8String( string str ) {
			if( str == null ) throw new ArgumentNullException( nameof( str ) );

			Int32 byteCount = this.encoding.GetByteCount( str );

			// The limit counts encoded bytes, not characters. For example, 200 'é' characters are
			// 400 UTF-8 bytes and are rejected.
			if( byteCount > Byte.MaxValue ) throw new ArgumentException( "String length cannot exceed 255 bytes, but the provided string is {0:N0} bytes long.".Fmt( byteCount ), nameof( str ) );

			this.WriteByte( (Byte)byteCount );
			this.WriteRawString( str );
		}

		public void WriteNonNullPascal16String( string str ) {
			if( str == null ) throw new ArgumentNullException( nameof( str ) );

			Int32 byteCount = this.encoding.GetByteCount( str );

			if( byteCount > UInt16.MaxValue ) throw new ArgumentException( "String length cannot exceed 65,535 bytes, but the provided string is {0:N0} bytes long.".Fmt( byteCount ), nameof( str ) );

			this.WriteUInt16( (UInt16)byteCount );
			this.WriteRawString( str );
		}

		public void WriteNonNullPascal32String( string str ) {
			if( str == null ) throw new ArgumentNullException( nameof( str ) );

			Int32 byteCount = this.encoding.GetByteCount( str );

			if( byteCount > Int32.MaxValue ) throw new ArgumentException( "String length cannot exceed {0:N0} bytes, but the provided string is {1:N0} bytes long.".Fmt( Int32.MaxValue, byteCount ), nameof( str ) );

			this.WriteInt32( byteCount );
			this.WriteRawString( str );
		}

		public void WriteChar( char value ) {
			this.Write( value );
		}

		public void WriteBoolean( bool value ) {
			this.Write( value );
		}

		public void WriteByte( byte value ) {
			this.Write( value );
		}

		public void WriteUInt16( ushort value ) {
			this.Write( value );
		}

		public void WriteInt32( int value ) {
			this.Write( value );
		}

		public void WriteNonNullVarLengthPrefixedString( string value ) {
			if( value == null ) throw new ArgumentNullException( nameof( value ) );

			// BinaryWriter.Write(string) writes a 7-bit varint byte count followed by the encoded
			// bytes.
			this.Write( value );
		}
	}
}
