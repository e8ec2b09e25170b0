/*
 * Computes how many bytes an integer takes in two varint formats. The plain format stores 7
 * payload bits per byte. The signed format stores the sign and 6 magnitude bits in the first byte,
 * then 7 bits per byte, as Write7BitEncodedSignedInt64 writes it.
 */
using System;

namespace Meldanor.Utility {
	public static class BinaryVarInt {
		public static int GetVarInt32Length( int value ) {
			if( value >= 0 ) {
				return GetVarUInt32Length( (uint)value );
			} else {
				// A negative Int32 treated as unsigned has its top bit set, so all 32 bits need
				// ceil(32/7) = 5 bytes.
				return 5;
			}
		}

		[CLSCompliant( false )]
		public static int GetVarUInt32Length( uint value ) {
			// Each threshold is 2^(7n)-1: 127 fits in 7 bits, 0x3FFF in 14 bits, 0x1FFFFF in 21
			// bits.
			if( value <= 127 ) return 1;
			if( value <= 0x3FFF ) return 2;
			if( value <= 0x001FFFFF ) return 3;
			if( value <= 0x0FFFFFFF ) return 4;
			return 5;
		}

		public static int GetVarInt64Length( long value ) {
			if( value >= 0 )
			{
				return GetVarUInt64Length( (ulong)value );
			}
			else
			{
				// A negative Int64 reinterpreted as unsigned uses bit 63, so 64 bits need
				// ceil(64/7) = 10 bytes.
				return 10;
			}
		}

		[CLSCompliant( false )]
		public static int GetVarUInt64Length( ulong value ) {
			if( value <= 0x0000_0000_0000_007FUL ) return 1;
			if( value <= 0x0000_0000_0000_3FFFUL ) return 2;
			if( value <= 0x0000_0000_001F_FFFFUL ) return 3;
			if( value <= 0x0000_0000_0FFF_FFFFUL ) return 4;
			if( value <= 0x0000_0007_FFFF_FFFFUL ) return 5;
			if( value <= 0x0000_03FF_FFFF_FFFFUL ) return 6;
			if( value <= 0x0001_FFFF_FFFF_FFFFUL ) return 7;
			if( value <= 0x00FF_FFFF_FFFF_FFFFUL ) return 8;
			if( value <= 0x7FFF_FFFF_FFFF_FFFFUL ) return 9;
			return 10;
		}

		public static int GetSignedVarInt64Length( long value ) {
			if( value >= 0 ) {
				return GetPositiveSignedVarInt64Length( value );
			} else {
				return GetNegativeSignedVarInt64Length( value );
			}
		}

		private static int GetPositiveSignedVarInt64Length( long value ) {
			if( value < 0 ) throw new ArgumentOutOfRangeException( nameof( value ), value, "Value must be >= 0." );

			// The first byte holds only 6 magnitude bits, so values below 64 take 1 byte. After
			// that each byte adds 7 bits: 0x1FFF is 2^13-1, 0xFFFFF is 2^20-1.
			if( value <  0x0000_0000_0000_0040L ) return 1;
			if( value <= 0x0000_0000_0000_1FFFL ) return 2;
			if( value <= 0x0000_0000_000F_FFFFL ) return 3;
			if( value <= 0x0000_0000_07FF_FFFFL ) return 4;
			if( value <= 0x0000_0003_FFFF_FFFFL ) return 5;
			if( value <= 0x0000_01FF_FFFF_FFFFL ) return 6;
			if( value <= 0x0000_FFFF_FFFF_FFFFL ) return 7;
			if( value <= 0x007F_FFFF_FFFF_FFFFL ) return 8;
			if( value <= 0x3FFF_FFFF_FFFF_FFFFL ) return 9;
			return 10;
		}

		private static int GetNegativeSignedVarInt64Length( long value ) {
			if( value >= 0 ) throw new ArgumentOutOfRangeException( nameof(value), value, "Value must be < 0." );

			// These use the same magnitude limits as the positive case, mirrored. For example, -63
			// takes 1 byte, but -64 has magnitude 64 and takes 2.
			if( value > -0x0000_0000_0000_0040L ) return 1;
			if( value > -0x0000_0000_0000_2000L ) return 2;
			if( value > -0x0000_0000_0010_0000L ) return 3;
			if( value > -0x0000_0000_0800_0000L ) return 4;
			if( value > -0x0000_0004_0000_0000L ) return 5;
			if( value > -0x0000_0200_0000_0000L ) return 6;
			if( value > -0x0001_0000_0000_0000L ) return 7;
			if( value > -0x0080_0000_0000_0000L ) return 8;
			if( value > -0x4000_0000_0000_0000L ) return 9;
			return 10;
		}
	}
}
