/*
 * Static conversions between signed and unsigned bytes, between integers and byte arrays, and from
 * a byte to a bit string. The integer conversions go through Union64, a struct whose fields
 * overlay the same 8 bytes, so bytes come out in machine order, low byte first on little-endian
 * hardware. Shorter integers are widened to long before their low bytes are taken.
 */
using System;
using System.Runtime.InteropServices;

namespace Extensions.Converter
{
	public class ByteConverter
	{
		// byte -128～127
		public static byte SByteToByte( sbyte sb )
		{
			// For negatives, 0xff - ~sb equals 256 + sb, the two's complement pattern: -1 gives
			// 0xFF and -128 gives 0x80.
			return (byte) ( ( sb < 0 ) ? (0xff - (~sb)) : sb );
		}

		public static sbyte ByteToSByte( byte b )
		{
			// Values 128 and up map to b - 256, so 200 gives -56.
			return (sbyte) ( ( b < 128 ) ? b : ( b - 256 ) );
		}

		/// <summary>
		/// IntToByteArrayで下位1ByteになるByteフォーマットに変換する
		/// 変換できない値だった場合は、ArgumentOutOfRangeException をスローする
		/// </summary>
		/// <param name="value">
		/// byte型
		/// </param>
		public static byte IntToByte( int value )
		{
			// Accepts -128 to 255, so both 255 and -1 give 0xFF.
			if( value < -128 || value > 255 ){
				throw new ArgumentOutOfRangeException( "int value" );
			} else if( value < 0 ){
				return ByteConverter.SByteToByte( (sbyte) value );
			} else {
				return (byte) value;
			}
		}

		public static byte[] IntToByteArray( int value )
		{
			return Int32ToByteArray( value );
		}

		public static byte[] Int64ToByteArray( long value )
		{
			Union64 u = new Union64();
			u.Value = value;
			byte[] ret;

			ret = new byte[8];
			ret[0] = u.Byte0;
			ret[1] = u.Byte1;
			ret[2] = u.Byte2;
			ret[3] = u.Byte3;
			ret[4] = u.Byte4;
			ret[5] = u.Byte5;
			ret[6] = u.Byte6;
			ret[7] = u.Byte7;
			return ret;
		}

		public static byte[] Int32ToByteArray( int value )
		{
			Union64 u = new Union64();
			// Assigning the int to the long field sign-extends it, and only the low four bytes are
			// kept, so -2 gives FE FF FF FF.
			u.Value = value;
			byte[] ret;

			ret = new byte[4];
			ret[0] = u.Byte0;
			ret[1] = u.Byte1;
			ret[2] = u.Byte2;
			ret[3] = u.Byte3;

			return ret;
		}

		public static byte[] Int16ToByteArray( int value )
		{
			Union64 u = new Union64();
			// Higher bytes are dropped: 0x12345 gives 45 23.
			u.Value = value;
			byte[] ret;

			ret = new byte[2];
			ret[0] = u.Byte0;
			ret[1] = u.Byte1;

			return ret;
		}

		public static int ByteArrayToInt( params byte[] value )
		{
			return ByteArrayToInt32( value );
		}

		public static int ByteArrayToInt16( params byte[] value )
		{
			Union64 u = new Union64();
			byte[] b = new byte[2];

			// Exactly two bytes are read, and Short0 is signed, so FF FF gives -1.
			for( int i = 0; i < b.Length; i++ ) b[i] = value[i];
			u.Byte0 = b[0];
			u.Byte1 = b[1];

			return u.Short0;
		}

		public static int ByteArrayToInt32( params byte[] value )
		{
			Union64 u = new Union64();
			byte[] b = new byte[4];

			// Fewer than four bytes fill the low end and leave the rest zero; more than four
			// overrun the buffer and throw IndexOutOfRangeException.
			for( int i = 0; i < value.Length; i++ ) b[i] = value[i];
			u.Byte0 = b[0];
			u.Byte1 = b[1];
			u.Byte2 = b[2];
			u.Byte3 = b[3];

			return (int) u.Value;
		}

		public static long ByteArrayToInt64( params byte[] value )
		{
			Union64 u = new Union64();
			byte[] b = new byte[8];

			for( int i = 0; i < value.Length; i++ ) b[i] = value[i];
			u.Byte0 = b[0];
			u.Byte1 = b[1];
			u.Byte2 = b[2];
			u.Byte3 = b[3];
			u.Byte4 = b[4];
			u.Byte5 = b[5];
			u.Byte6 = b[6];
			u.Byte7 = b[7];
			return u.Value;
		}

		public static byte[] InvertArray( byte[] b )
		{
			byte[] ret = new byte[b.Length];
			for( int i = 0; i < b.Length; i++ ) ret[i] = b[b.Length - 1 - i];
			return ret;
		}

		public static string ToBinString( byte data )
		{
			string ret = string.Empty;
			// Bits are prepended from lowest to highest, giving eight digits with the most
			// significant first: 5 gives 00000101.
			for( int i = 0; i < 8; i ++ ) ret = Convert.ToString( (data >> i) & 1 ) + ret;
			return ret;
		}

		[StructLayout( LayoutKind.Explicit )]
		private struct Union64
		{
			[FieldOffset(0)] public long Value;
			[FieldOffset(0)] public int Word0;
			[FieldOffset(4)] public int Word1;
			[FieldOffset(0)] public Int16 Short0;
			[FieldOffset(2)] public Int16 Short1;
			[FieldOffset(4)] public Int16 Short2;
			[FieldOffset(6)] public Int16 Short3;
			[FieldOffset(0)] public byte Byte0;
			[FieldOffset(1)] public byte Byte1;
			[FieldOffset(2)] public byte Byte2;
			[FieldOffset(3)] public byte Byte3;
			[FieldOffset(4)] public byte Byte4;
			[FieldOffset(5)] public byte Byte5;
			[FieldOffset(6)] public byte Byte6;
			[FieldOffset(7)] public byte Byte7;
		}
	}
}
