/*
 * Checks the byte converter's little-endian packing of 16-, 32- and 64-bit integers, its mapping
 * between signed and unsigned bytes with range checks, and the message event arguments'
 * Information text.
 */
using System;
using Extensions.Converter;
using Extensions.Events;
using Xunit;

namespace Extensions.Tests {
	public class ConverterTests {
		[Fact]
		public void IntegersToAndFromLittleEndianBytes() {
			// The least significant byte comes first, so 0x01020304 becomes 4,3,2,1.
			Assert.Equal(new byte[] { 4, 3, 2, 1 }, ByteConverter.IntToByteArray(0x01020304));
			Assert.Equal(new byte[] { 0xFE, 0xFF }, ByteConverter.Int16ToByteArray(-2));
			Assert.Equal(new byte[] { 8, 7, 6, 5, 4, 3, 2, 1 }, ByteConverter.Int64ToByteArray(0x0102030405060708));
			Assert.Equal(0x01020304, ByteConverter.ByteArrayToInt(4, 3, 2, 1));
			// Only the first two bytes are read, so the trailing 9 is ignored.
			Assert.Equal(0x0102, ByteConverter.ByteArrayToInt16(2, 1, 9));
			Assert.Equal(-2, ByteConverter.ByteArrayToInt16(0xFE, 0xFF));
			Assert.Equal(0x0102030405060708, ByteConverter.ByteArrayToInt64(8, 7, 6, 5, 4, 3, 2, 1));
			Assert.Equal(new byte[] { 3, 2, 1 }, ByteConverter.InvertArray(new byte[] { 1, 2, 3 }));
			// The binary text is padded to eight digits.
			Assert.Equal("00000101", ByteConverter.ToBinString(5));
		}

		[Fact]
		public void SignedBytes() {
			Assert.Equal(255, ByteConverter.SByteToByte(-1));
			// IntToByte accepts -128 through 255 and maps negatives by adding 256, so -128 gives
			// 128; 256 and -129 throw.
			Assert.Equal(128, ByteConverter.IntToByte(-128));
			Assert.Equal(255, ByteConverter.IntToByte(255));
			Assert.Equal(-2, ByteConverter.ByteToSByte(0xFE));
			Assert.Equal(5, ByteConverter.ByteToSByte(5));
			Assert.Throws<ArgumentOutOfRangeException>(() => ByteConverter.IntToByte(256));
			Assert.Throws<ArgumentOutOfRangeException>(() => ByteConverter.IntToByte(-129));
		}

		[Fact]
		public void MessageEventArgs() {
			// Information is the first message string, and it is string.Empty, not null, when no
			// strings are given.
			TMessageEventArgs e = new TMessageEventArgs(TMessageEventArgs.MessageTypes.Error, "first", "second");
			Assert.Equal("first", e.Information);
			Assert.Equal(string.Empty, new TMessageEventArgs(TMessageEventArgs.MessageTypes.Warning).Information);
			Assert.Equal(string.Empty, new TMessageEventArgs().Information);
		}
	}
}
