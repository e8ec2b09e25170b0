/*
 * Writes and reads 16-, 32- and 64-bit integers in big-endian order, most significant byte first,
 * on top of BinaryWriter and BinaryReader. The writers split the value by shifting and masking,
 * then emit the bytes one at a time from the highest down. The readers let BinaryReader read in
 * its little-endian order and then reverse the bytes, so each write and its matching read
 * round-trip. Every method throws ArgumentNullException for a null writer or reader.
 */
using System;
using System.IO;

namespace Meldanor.Utility {
	public static class BigEndianBinaryIOExtensions {
		public static void WriteBigEndian(this BinaryWriter writer, short value) {
			if (writer == null) {
				throw new ArgumentNullException(nameof(writer));
			}
			// For 0x1234 this gives b0 = 0x12 and b1 = 0x34. For -2 (0xFFFE), the arithmetic shift
			// gives -1, and masking keeps 0xFF, then 0xFE.
			byte b0 = (byte)((value >> 8) & 0xFF);
			byte b1 = (byte)(value & 0xFF);
			writer.Write(b0);
			writer.Write(b1);
		}

		/// <summary>
		/// Marked non-CLS-compliant because the parameter is unsigned; the compiler checks this
		/// only when the assembly claims CLS compliance.
		/// </summary>
		[CLSCompliant(false)]
		public static void WriteBigEndian(this BinaryWriter writer, ushort value) {
			if (writer == null) {
				throw new ArgumentNullException(nameof(writer));
			}
			byte b0 = (byte)((value >> 8) & 0xFF);
			byte b1 = (byte)(value & 0xFF);
			writer.Write(b0);
			writer.Write(b1);
		}

		public static void WriteBigEndian(this BinaryWriter writer, int value) {
			if (writer == null) {
				throw new ArgumentNullException(nameof(writer));
			}
			// The & 0xFF after each shift drops the sign bits that the arithmetic >> copies in, so
			// negative values still give exactly four bytes.
			byte b0 = (byte)((value >> 24) & 0xFF);
			byte b1 = (byte)((value >> 16) & 0xFF);
			byte b2 = (byte)((value >> 8) & 0xFF);
			byte b3 = (byte)(value & 0xFF);
			writer.Write(b0);
			writer.Write(b1);
			writer.Write(b2);
			writer.Write(b3);
		}

		[CLSCompliant(false)]
		public static void WriteBigEndian(this BinaryWriter writer, uint value) {
			if (writer == null) {
				throw new ArgumentNullException(nameof(writer));
			}
			byte b0 = (byte)((value >> 24) & 0xFF);
			byte b1 = (byte)((value >> 16) & 0xFF);
			byte b2 = (byte)((value >> 8) & 0xFF);
			byte b3 = (byte)(value & 0xFF);
			writer.Write(b0);
			writer.Write(b1);
			writer.Write(b2);
			writer.Write(b3);
		}

		public static void WriteBigEndian(this BinaryWriter writer, long value) {
			if (writer == null) {
				throw new ArgumentNullException(nameof(writer));
			}
			// A shift of 0 leaves the low byte in place; the bytes go out from b0 to b7, highest
			// first.
			byte b0 = (byte)((value >> 56) & 0xFF);
			byte b1 = (byte)((value >> 48) & 0xFF);
			byte b2 = (byte)((value >> 40) & 0xFF);
			byte b3 = (byte)((value >> 32) & 0xFF);
			byte b4 = (byte)((value >> 24) & 0xFF);
			byte b5 = (byte)((value >> 16) & 0xFF);
			byte b6 = (byte)((value >> 8) & 0xFF);
			byte b7 = (byte)((value >> 0) & 0xFF);
			writer.Write(b0);
			writer.Write(b1);
			writer.Write(b2);
			writer.Write(b3);
			writer.Write(b4);
			writer.Write(b5);
			writer.Write(b6);
			writer.Write(b7);
		}

		[CLSCompliant(false)]
		public static void WriteBigEndian(this BinaryWriter writer, ulong value) {
			if (writer == null) {
				throw new ArgumentNullException(nameof(writer));
			}
			byte b0 = (byte)((value >> 56) & 0xFF);
			byte b1 = (byte)((value >> 48) & 0xFF);
			byte b2 = (byte)((value >> 40) & 0xFF);
			byte b3 = (byte)((value >> 32) & 0xFF);
			byte b4 = (byte)((value >> 24) & 0xFF);
			byte b5 = (byte)((value >> 16) & 0xFF);
			byte b6 = (byte)((value >> 8) & 0xFF);
			byte b7 = (byte)((value >> 0) & 0xFF);
			writer.Write(b0);
			writer.Write(b1);
			writer.Write(b2);
			writer.Write(b3);
			writer.Write(b4);
			writer.Write(b5);
			writer.Write(b6);
			writer.Write(b7);
		}

		public static short ReadBigEndianInt16(this BinaryReader reader) {
			if (reader == null) {
				throw new ArgumentNullException(nameof(reader));
			}
			// BinaryReader reads little-endian, so stream bytes 0x12 0x34 arrive as 0x3412; the
			// two lines below swap them back into 0x1234. num is sign-extended to int, but the
			// masks keep only the low 16 bits.
			int num = reader.ReadInt16();
			int num1 = (num & 0xFF00) >> 8;
			int num2 = (num & 0xFF) << 8;
			return (short)(num1 | num2);
		}

		[CLSCompliant(false)]
		public static ushort ReadBigEndianUInt16(this BinaryReader reader) {
			if (reader == null) {
				throw new ArgumentNullException(nameof(reader));
			}
			ushort num = reader.ReadUInt16();
			int num1 = (num & 0xFF00) >> 8;
			return (ushort)((num & 0xFF) << 8 | num1);
		}

		public static int ReadBigEndianInt32(this BinaryReader reader) {
			if (reader == null) {
				throw new ArgumentNullException(nameof(reader));
			}
			int num = reader.ReadInt32();
			// Each mask-and-shift pair takes one byte of num down to the low end; mixing int with
			// the larger literal widens to long, so no bits are lost.
			long num1 = (num & 4278190080) >> 24;
			long num2 = (num & 16711680) >> 16;
			long num3 = (num & 65280) >> 8;
			// The bytes are placed back in reverse order, and the cast to int keeps the low 32
			// bits, so a top bit of 1 gives a negative result.
			return (int)((long)(num & 0xFF) << 24 | num3 << 16 | num2 << 8 | num1);
		}

		[CLSCompliant(false)]
		public static uint ReadBigEndianUInt32(this BinaryReader reader) {
			if (reader == null) {
				throw new ArgumentNullException(nameof(reader));
			}
			uint num = reader.ReadUInt32();
			long num1 = (num & 4278190080) >> 24;
			long num2 = (num & 16711680) >> 16;
			long num3 = (num & 65280) >> 8;
			return (uint)((num & 0xFF) << 24 | num3 << 16 | num2 << 8 | num1);
		}

		public static long ReadBigEndianInt64(this BinaryReader reader) {
			if (reader == null) {
				throw new ArgumentNullException(nameof(reader));
			}
			long num = reader.ReadInt64();
			// The top byte is taken with an unsigned shift so that sign bits don't spread into it;
			// the other bytes are masked before they are shifted down.
			long num1 = (long)((ulong)num >> 56);
			long num2 = (num & 71776119061217280) >> 48;
			long num3 = (num & 280375465082880) >> 40;
			long num4 = (num & 1095216660480) >> 32;
			long num5 = (num & 4278190080) >> 24;
			long num6 = (num & 16711680) >> 16;
			long num7 = (num & 65280) >> 8;
			return (num & 0xFF) << 56 | num7 << 48 | num6 << 40 | num5 << 32 | num4 << 24 | num3 << 16 | num2 << 8 |
			       num1;
		}

		[CLSCompliant(false)]
		public static ulong ReadBigEndianUInt64(this BinaryReader reader) {
			if (reader == null) {
				throw new ArgumentNullException(nameof(reader));
			}
			ulong num = reader.ReadUInt64();
			// The ulong is reinterpreted as long for masking, while the top byte uses an unsigned
			// shift on the ulong itself.
			long num1 = (long)(num >> 56);
			long num2 = ((long)num & 71776119061217280) >> 48;
			long num3 = ((long)num & 280375465082880) >> 40;
			long num4 = ((long)num & 1095216660480) >> 32;
			long num5 = ((long)num & 4278190080) >> 24;
			long num6 = ((long)num & 16711680) >> 16;
			long num7 = ((long)num & 65280) >> 8;
			// All eight bytes come back reversed: stream bytes 01 through 08 are read as
			// 0x0807060504030201, and the method returns 0x0102030405060708.
			return (num & 0xFF) << 56 | (ulong)(num7 << 48) | (ulong)(num6 << 40) | (ulong)(num5 << 32) |
			       (ulong)(num4 << 24) | (ulong)(num3 << 16) | (ulong)(num2 << 8) | (ulong)num1;
		}
	}
}
