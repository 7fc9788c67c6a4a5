/*
 * Tests the file serialization of the default solution in four formats, and the extension methods
 * that encrypt strings and zip XML. Each theory row writes to a uniquely named temp file, checks
 * whether the text is readable, reads the file back, compares the trees with Db.Describe and
 * deletes the file in finally.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Serialize;
using Xunit;
using static Pelnolia.ZaldaVan.VPManagement.Datamanagement.Serialize.VPDataObjectSerializeProvider;

namespace Pelnolia.ZaldaVan.Tests
{
    [Collection("Database")]
    public class DataSerializeTests
    {
        [DataObjectTheory]
        [InlineData(EVPOptions.Xml)]
        [InlineData(EVPOptions.XmlEncryption)]
        [InlineData(EVPOptions.Zip)]
        [InlineData(EVPOptions.ZipEncryption)]
        public void Tree_WrittenToAFile_IsReadBackEqual(EVPOptions option)
        {
            var solution = Db.DefaultSolution();
            // The Guid keeps repeated or parallel runs from sharing a file, and the extension is
            // the option's name.
            var file = Path.Combine(Path.GetTempPath(), $"zaldavan-{Guid.NewGuid()}.{option}");
            try
            {
                Assert.True(Instance.WriteToFileSystem(solution, file, option));
                // Only plain Xml leaves the text "defaultsolution" readable in the file; the
                // encrypted and zipped forms must not contain it.
                Assert.Equal(option == EVPOptions.Xml, File.ReadAllText(file).Contains("defaultsolution"));

                Assert.Equal(Db.Describe(solution), Db.Describe(Instance.ReadFromFileSystem(file, option)));
            }
            finally
            {
                // File.Delete does not throw when the file was never created, so a failed write
                // does not hide the original failure.
                File.Delete(file);
            }
        }

        [Fact]
        public void Extension_EncryptsAndZips()
        {
            var encrypted = "defaultsolution".Encrypt();

            Assert.True(encrypted.IsSourceEncrypted());
            Assert.False("defaultsolution".IsSourceEncrypted());
            Assert.Equal("defaultsolution", encrypted.Decrypt());

            var xml = new XElement("device", new XAttribute("name", "CPU 315-2 PN/DP"));
            // The round trip is compared as text, so the element name and the attribute value must
            // both survive zipping.
            Assert.Equal(xml.ToString(), xml.ZipObjectData().UnzipObjectData().ToString());
        }
    }
}
