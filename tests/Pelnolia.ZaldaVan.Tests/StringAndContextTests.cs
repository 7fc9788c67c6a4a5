/*
 * Checks the lenient integer parsing of VPStringHelper and how VPAccessorDataContext packs and
 * splits a data source context.
 */
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Xunit;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.Tests
{
    public class StringAndContextTests
    {
        /// <summary>
        /// 0x and #x mark hex, a leading 0 marks octal (017 = 8 + 7 = 15), surrounding spaces and a
        /// leading underscore are skipped, and an empty string gives 0.
        /// </summary>
        [Theory]
        [InlineData("0x1F", 31)]
        [InlineData("#xff", 255)]
        [InlineData("017", 15)]
        [InlineData(" 123 ", 123)]
        [InlineData("_42", 42)]
        [InlineData("", 0)]
        public void AnyStringToInt_ReadsHexOctalAndDecimal(string text, int expected)
        {
            Assert.Equal(expected, VPStringHelper.AnyStringToInt(text));
        }

        [Fact]
        public void DataContext_PacksBaseInHighWordAndSubInLowWord()
        {
            uint context = MakeContext(EVPDataSourceBaseContext.Component, EVPDataSourceSubContext.ConfigurationAttribut);

            // The base context Component sits in the high word 0x0003, the sub context in the low
            // word 0x0102.
            Assert.Equal(0x00030102u, context);
            Assert.Equal(EVPDataSourceBaseContext.Component, GetBaseContext(context));
            Assert.Equal(EVPDataSourceSubContext.ConfigurationAttribut, GetSubContext(context));
            // Masking with SubContextBase keeps only part of the sub context, reducing
            // ConfigurationAttribut to Configuration.
            Assert.Equal(EVPDataSourceSubContext.Configuration, GetSubContextPart(context, EVPContextMaskWord.SubContextBase));
        }
    }
}
