/*
 * Exercises the MC7 block helpers, VPBinary and BitHelper on hand-built buffers. MakeBlock lays
 * the code timestamp days and the code length into a zeroed 36-byte stream, so each comparison
 * test varies only those fields and compares a receiver block (offline) with another block's raw
 * stream (online).
 */
using System;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Xunit;

namespace Pelnolia.ZaldaVan.Tests
{
    public class Mc7BinaryTests
    {
        private class Block : IVPBinaryContentOwner
        {
            public byte[] Stream { get; set; }
        }

        private static Block MakeBlock(ushort codeDays, byte lengthHigh, byte lengthLow)
        {
            // Bytes 20-21 hold the days and 34-35 the length, high byte first; e.g. codeDays
            // 0x0102 gives stream[20]=0x01 and stream[21]=0x02.
            var stream = new byte[36];
            stream[20] = (byte)(codeDays >> 8);
            stream[21] = (byte)codeDays;
            stream[34] = lengthHigh;
            stream[35] = lengthLow;
            return new Block { Stream = stream };
        }

        [Fact]
        public void ParseMc7TimeStamp_ReadsMillisecondsAndDaysSince1984()
        {
            // Bytes 0-3 give 0x000003E8 = 1000 ms and bytes 4-5 give 2 days, so counted from
            // 1984-01-01 the stamp is 1984-01-03 00:00:01.
            var buffer = new byte[] { 0x00, 0x00, 0x03, 0xE8, 0x00, 0x02 };

            var stamp = VPMc7BinaryExtension.ParseMc7TimeStamp(buffer, 0, VPBaseDateTimestamps.S7TimestampBase84Instance);

            Assert.Equal(new DateTime(1984, 1, 3, 0, 0, 1), stamp);
        }

        [Theory]
        [InlineData(1, 2, EVPCompareResult.LessThen)]
        [InlineData(3, 2, EVPCompareResult.GreaterThen)]
        [InlineData(2, 2, EVPCompareResult.Equal)]
        public void CompareCodeTimeStamp_ComparesOfflineWithOnline(int offlineDays, int onlineDays, EVPCompareResult expected)
        {
            var online = MakeBlock((ushort)onlineDays, 0, 0).Stream;

            Assert.Equal(expected, MakeBlock((ushort)offlineDays, 0, 0).CompareCodeTimeStamp(online));
        }

        [Fact]
        public void CodeLength_IsReadBigEndian()
        {
            var online = MakeBlock(0, 0x02, 0x01).Stream;

            // Offline length 0x0102 = 258 is below online 0x0201 = 513; a little-endian read would
            // swap them and give GreaterThen.
            Assert.Equal(EVPCompareResult.LessThen, MakeBlock(0, 0x01, 0x02).CodeUnitCheckOnOfflineCodeLength(online));
            // A block whose Stream was never set yields NonCompare.
            Assert.Equal(EVPCompareResult.NonCompare, new Block().CompareHeaderTimeStamp(online));
        }

        [Fact]
        public void VPBinary_AppendsBigEndianAndReversed()
        {
            var binary = new VPBinary();
            binary.AppendTwoBytes(0x1234);
            binary.AppendFourBytesRev(0x01020304);

            Assert.Equal(new byte[] { 0x12, 0x34, 0x04, 0x03, 0x02, 0x01 }, binary.Bytes);
            Assert.Equal(0x1234, binary.ReadUInt16(0));
        }

        [Fact]
        public void VPBinary_InsertsAtThePositionAndIgnoresATooShortArray()
        {
            var binary = new VPBinary { Bytes = new byte[4] };
            // The two bytes overwrite positions 1 and 2 and the array keeps its length of 4; two
            // bytes at position 3 would not fit, so that call leaves the array unchanged.
            binary.InsertBytes(1, new byte[] { 0xAA, 0xBB });
            binary.InsertTwoBytes(3, 0x1234);

            Assert.Equal(new byte[] { 0x00, 0xAA, 0xBB, 0x00 }, binary.Bytes);
        }

        [Fact]
        public void BitHelper_SetBitsCopiesBitsToOffset()
        {
            // The two bits 10 replace bits 3..2 of 1011_0101, which were 01, giving 1011_1001.
            Assert.Equal(0b1011_1001, BitHelper.SetBits(0b10, 2, 2, 0b1011_0101));
        }
    }
}
