using System;
using System.IO;

namespace Meldanor.Utility {
	public static class VarIntBinaryIOExtensions {
		[CLSCompliant( false )]
		public static void Write7BitEncodedUInt64(this BinaryWriter w, UInt64 value) {
			if( w == null ) throw new ArgumentNullException( "w" );

			UInt64 remainingBits = value;

			while( remainingBits >= 0x80UL ) {
				byte nextByte = (byte)( remainingBits | 0x80UL );
				w.Write( nextByte );

				remainingBits >>= 7;
			}

			w.Write( (byte)remainingBits );
		}

		/// <summary>
		/// Reads the next 64-bit UInt that was encoded with <see cref="Write7BitEncodedUInt64(BinaryWriter,UInt64)"/>.
		/// </summary>
		[CLSCompliant( false )]
		public static UInt64 Read7BitEncodedUInt64(this BinaryReader r) {
			if( r == null ) throw new ArgumentNullException( "r" );

			UInt64 result = 0UL;

			int shift = 0;
			UInt64 b;
			do {
				if( shift >= 70 ) throw new FormatException( "Expected to read no more than 10 bytes, but encountered 11 or more bytes with high MSBs." );

				b = r.ReadByte();
				result |= ( b & 0x7FUL ) << shift;

				shift += 7;
			} while( ( b & 0x80UL ) != 0 ); // the MSB of each byte we read, except the last one, is a flag that indicates whether to read more bytes or not

			return result;
		}

		public static void Write7BitEncodedSignedInt64(this BinaryWriter w, Int64 value) {
			if( w == null ) throw new ArgumentNullException( "w" );

			UInt64 magnitude = unchecked( (UInt64)( value < 0 ? -value : value ) );

			byte first6bits = (byte)( magnitude & 0b_0011_1111UL );

			if( magnitude >= 64 ) { // 64 == 0x40
				magnitude >>= 6;
				byte next;
				if( value < 0 ) { // 0xC0 == 1100 0000
					next = (byte)( first6bits | 0b_1100_0000 );
				} else {
					next = (byte)( first6bits | 0b_1000_0000 );
				}
				w.Write( next );

				while( magnitude >= 0x80UL ) {
					byte nextByte = (byte)( magnitude | 0x80UL );
					w.Write( nextByte );

					magnitude >>= 7;
				}

				w.Write( (byte)magnitude );
				return;
			}

			// Edge case -- the magnitude is less than 64, so it fits in just the first byte:
			if( value < 0 ) {
				byte first = (byte)( first6bits | 0b_0100_0000 );
				w.Write( first );
			} else {
				byte first = (byte)( first6bits | 0b_0000_0000 );
				w.Write( first );
			}
		}

		/// <summary>
		/// Reads the next signed 64-bit integer that was encoded with <see cref="Write7BitEncodedSignedInt64"/>.
		/// </summary>
		public static long Read7BitEncodedSignedInt64(this BinaryReader r) {
			if( r == null ) throw new ArgumentNullException( "r" );

			byte firstByte = r.ReadByte();
			bool isNegative = ( firstByte & 0b_0100_0000 ) == 0b_0100_0000;
			UInt64 magnitude = (UInt64)( firstByte & 0b_0011_1111 );

			bool firstByteContinues = ( firstByte & 0b_1000_0000 ) == 0b_1000_0000;
			if( !firstByteContinues ) {
				return isNegative ? -(long)magnitude : (long)magnitude;
			}

			int byteCount = 1;

			int shift = 6;
			UInt64 b;
			do {
				if( byteCount >= 11 ) throw new FormatException( "Expected to read no more than 11 bytes, but encountered 12 or more bytes with high MSBs." );

				b = r.ReadByte();
				UInt64 thisSevenBits = ( b & 0x7FUL ) << shift;
				magnitude |= thisSevenBits;

				shift += 7;
				byteCount++;
			} while( ( b & 0x80UL ) == 0x80UL ); // the MSB of each byte we read, except the last one, is a flag that indicates whether to read more bytes or not

			return isNegative ? -(long)magnitude : (long)magnitude;
		}
	}
}
