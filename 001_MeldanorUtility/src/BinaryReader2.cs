/*
 * Extends BinaryReader with readers for length-prefixed strings and byte arrays, defaulting to
 * UTF-8 without a BOM. ReadRawString decodes a known byte count in chunks of at most 128 bytes. It
 * uses buffers taken from RentedArray and one Decoder for the whole string, so a multi-byte
 * character split across two chunks still decodes correctly. The Pascal readers only read the
 * length prefix and hand the byte count to ReadRawString.
 */
using System;
using System.IO;
using System.Text;

namespace Meldanor.Utility {
	public class BinaryReader2 : BinaryReader {
		private readonly Encoding encoding;
		private const int RAW_STRING_BUFFER_BYTE_COUNT = 128;

		/// <summary>
		/// The encoding is also kept in a field so ReadRawString can create its own decoders that
		/// match the base reader's encoding.
		/// </summary>
		public BinaryReader2( Stream input, Encoding encoding, bool leaveOpen ) : base( input, encoding, leaveOpen ) {
			this.encoding = encoding ?? throw new ArgumentNullException( nameof( encoding ) );
		}

		public BinaryReader2( Stream input, bool leaveOpen ) : this( input, Encoding2.Utf8NoBom, leaveOpen ) {
		}

		public BinaryReader2( Byte[] buffer ) : this( buffer, Encoding2.Utf8NoBom ) {
		}

		/// <summary>
		/// A null buffer passes count 0 so the length lookup does not throw; MemoryStream then
		/// rejects the null buffer itself.
		/// </summary>
		public BinaryReader2( Byte[] buffer, Encoding encoding ) : this( buffer, 0, buffer == null ? 0 : buffer.Length, encoding ) {
		}

		/// <summary>
		/// The stream is read-only, and leaveOpen is false, so disposing the reader also disposes
		/// the MemoryStream.
		/// </summary>
		public BinaryReader2( Byte[] buffer, int index, int count, Encoding encoding ) : this( new MemoryStream( buffer, index, count, writable: false, publiclyVisible: true ), encoding, leaveOpen: false ) {
		}

		internal Int32 Read7BitEncodedInt32() {
			return Read7BitEncodedInt();
		}

		internal UInt32 Read7BitEncodedUInt32() {
			// This reinterprets the bits without range checking: a stored -1 comes back as
			// 4294967295.
			return unchecked( (UInt32)Read7BitEncodedInt() );
		}

		internal new Int64 Read7BitEncodedInt64() {
			// Hides the base member. It reads the unsigned 64-bit varint through the extension
			// method and reinterprets its bits as signed.
			return unchecked( (Int64)this.Read7BitEncodedUInt64() );
		}

		public string ReadNonNullPascal8String() {
			// The prefix is a byte count, not a character count, so the limit is 0 to 255 encoded
			// bytes.
			byte len = ReadByte();
			if( len == 0 ) return string.Empty;
			return ReadRawString( len );
		}

		public string ReadNonNullPascal16String() {
			ushort len = ReadUInt16();
			if( len == 0 ) return string.Empty;
			return ReadRawString( len );
		}

		public string ReadNonNullPascal32String() {
			// A negative prefix reaches ReadRawString, which throws ArgumentOutOfRangeException.
			int len = ReadInt32();
			if( len == 0 ) return string.Empty;
			return ReadRawString( len );
		}

		public string ReadRawString( int length ) {
			if( length < 0 ) throw new ArgumentOutOfRangeException( nameof( length ), length, "Value cannot be less than zero." );
			if( length == 0 ) return string.Empty;

			// The char buffer is sized for the worst case of 128 bytes, so one GetChars call on a
			// full chunk always fits.
			int charBufferSize = encoding.GetMaxCharCount( RAW_STRING_BUFFER_BYTE_COUNT );

			using( RentedArray.Rent( RAW_STRING_BUFFER_BYTE_COUNT, out Byte[] byteBuffer ) )
			using( RentedArray.Rent( charBufferSize, out Char[] charBuffer ) ) {
				return ReadRawStringImpl( length, charBuffer, byteBuffer );
			}
		}

		private string ReadRawStringImpl( int length, Char[] charBuffer, Byte[] byteBuffer ) {
			int totalBytesSoFar = 0;
			Decoder decoder = encoding.GetDecoder();
			StringBuilder sb = null;

			do { // `BaseStream.Read(...)` returns 0 if we've reached EOF, so this won't get stuck in an infinite loop.
				// Asks for at most 128 bytes, or fewer for what remains. For length 300 a full
				// read takes 128, 128, then 44. Read may return fewer bytes than asked; the loop
				// simply continues.
				int totalBytesRead = BaseStream.Read( byteBuffer, offset: 0, count: ( length - totalBytesSoFar ) > RAW_STRING_BUFFER_BYTE_COUNT ? RAW_STRING_BUFFER_BYTE_COUNT : length - totalBytesSoFar );
				if( totalBytesRead == 0 ) throw new IOException( "Encountered end-of-file" );

				// Only the final chunk flushes the decoder. Earlier chunks leave any partial
				// multi-byte sequence buffered for the next call.
				bool isLastChunk = totalBytesSoFar + totalBytesRead == length;
				int charsRead = decoder.GetChars( byteBuffer, byteIndex: 0, totalBytesRead, charBuffer, charIndex: 0, flush: isLastChunk );

				// Fast path:
				if( totalBytesSoFar == 0 && isLastChunk ) {
					return new string( charBuffer, 0, charsRead );
				}

				if( sb == null ) {
					sb = new StringBuilder( length );
				}

				sb.Append( charBuffer, 0, charsRead );

				totalBytesSoFar += totalBytesRead;
			} while( totalBytesSoFar < length );

			return sb == null ? string.Empty : sb.ToString();
		}

		public Byte[] ReadNonNullVarLengthPrefixedBytes() {
			// BinaryReader.ReadBytes returns fewer bytes than len if the stream ends first, so
			// callers get a short array rather than an exception.
			int len = this.Read7BitEncodedInt();
			if( len == 0 ) return Array.Empty<Byte>(); // In this case it's faster to call `Array.Empty` instead of just using the BinaryReader function

			return ReadBytes( len );
		}

		public Byte[] ReadNullVarLengthPrefixedBytes() {
			// A leading Boolean flag encodes presence: false means null and nothing else follows.
			bool isNull = !ReadBoolean();

			if( isNull ) return null;

			return ReadNonNullVarLengthPrefixedBytes();
		}

	}
}
