/*
 * Checks, with xUnit, how factory-made content values become big-endian bytes and come back
 * through ConvertTo. MakeSqlBinaryStream shows the bytes as a 0x-prefixed hex string. Other tests
 * cover inferring the type from an sbyte, DATETIME held as a second count, reading unsigned values
 * as ints or enums, setting values from text, and ConvertStringToBinary.
 */
using System;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPObjects.VPData.Values;
using Xunit;
using static Pelnolia.ZaldaVan.VPManagement.VPDataConvertFunction;

namespace Pelnolia.ZaldaVan.Tests
{
    public class ValueConversionTests
    {
        /// <summary>
        /// -2 as INT16 is two's complement 0xFFFE, and 1.5f is IEEE 754 0x3FC00000; "Ab" gives each
        /// UTF-16 char low byte first (41 00, 62 00), so strings are not byte-swapped.
        /// </summary>
        [Theory]
        [InlineData((short)-2, EVPValueType.INT16, "0xFFFE")]
        [InlineData((sbyte)-5, EVPValueType.INT8, "0xFB")]
        [InlineData(0x01020304u, EVPValueType.DWORD, "0x01020304")]
        [InlineData(1.5f, EVPValueType.FLOAT, "0x3FC00000")]
        [InlineData("Ab", EVPValueType.STRING, "0x41006200")]
        public void ContentValue_ConvertsToBigEndianBinaryAndBack(object value, EVPValueType type, string sqlBinary)
        {
            var content = VPContentValueFactory.Instance.CreateContentValue(value, type);

            var binary = ConvertToBinary(content).ToArray();

            Assert.Equal(sqlBinary, MakeSqlBinaryStream(binary));
            // ConvertTo must return the input's own boxed type, since Assert.Equal on objects
            // fails if a short comes back as an int.
            Assert.Equal(value, ConvertTo(content.ValueType, binary));
        }

        [Fact]
        public void SByte_IsTakenAsInt8()
        {
            // No type is passed, so the factory must infer INT8 from the sbyte; -3 then becomes
            // the single byte 0xFD.
            var content = VPContentValueFactory.Instance.CreateContentValue((sbyte)-3);

            Assert.Equal(EVPValueType.INT8, content.ValueType);
            Assert.Equal("0xFD", MakeSqlBinaryStream(ConvertToBinary(content).ToArray()));
        }

        [Fact]
        public void DateTime_IsStoredAsSecondsSince1984()
        {
            // 86400 seconds is exactly one day, so the value reads one day past the 1984 start,
            // and its bytes are 0x00015180.
            var content = VPContentValueFactory.Instance.CreateContentValue(86400, EVPValueType.DATETIME);

            Assert.Equal(new DateTime(1984, 1, 2, 0, 0, 0, DateTimeKind.Utc), content.GetValueAsType<DateTime>().ToUniversalTime());
            Assert.Equal(86400, content.GetValueAsType<int>());
            Assert.Equal("0x00015180", MakeSqlBinaryStream(ConvertToBinary(content).ToArray()));
        }

        [Fact]
        public void ContentValue_OfAnUnsignedType_IsCreatedFromAnInt_AndReadAsAnEnum()
        {
            var content = VPContentValueFactory.Instance.CreateContentValue(5, EVPValueType.DWORD);

            // The int 5 is kept as 5u for DWORD, and since DayOfWeek.Friday is 5, the same number
            // reads as that member.
            Assert.Equal(5u, content.Value);
            Assert.Equal(DayOfWeek.Friday, content.GetValueAsType<DayOfWeek>());
        }

        [Fact]
        public void ContentValue_SetToAText_TakesItsValue_AndKeepsTheOldWhenTheTextCantBeConverted()
        {
            var content = VPContentValueFactory.Instance.CreateContentValue(5, EVPValueType.INT32);
            var guid = VPContentValueFactory.Instance.CreateContentValue(Guid.Empty);
            var id = Guid.NewGuid();

            // "12" parses and replaces 5, then "abc" fails and leaves 12; the Guid follows the
            // same rule.
            content.Value = "12";
            content.Value = "abc";
            guid.Value = id.ToString();
            guid.Value = "abc";

            Assert.Equal(12, content.Value);
            Assert.Equal(id, guid.Value);
        }

        [Theory]
        [InlineData("false", false)]
        [InlineData("true", true)]
        public void BitText_IsReadBackAsItsValue(string text, bool bit)
        {
            // Text goes to BIT bytes and back, so both "true" and "false" must survive the round
            // trip.
            Assert.Equal(bit, ConvertTo(EVPValueType.BIT, ConvertStringToBinary(EVPValueType.BIT, text).ToArray()));
        }

        [Theory]
        [InlineData(EVPValueType.INT16, "-2", "0xFFFE")]
        [InlineData(EVPValueType.FLOAT, "-1.5", "0xBFC00000")]
        [InlineData(EVPValueType.DOUBLE, "-0.5", "0xBFE0000000000000")]
        public void ConvertStringToBinary_KeepsTheSign(EVPValueType type, string text, string sqlBinary)
        {
            // Negative text must set the sign bit: -1.5 as FLOAT differs from 1.5's 0x3FC00000
            // only in the top bit.
            Assert.Equal(sqlBinary, MakeSqlBinaryStream(ConvertStringToBinary(type, text)));
        }
    }
}
