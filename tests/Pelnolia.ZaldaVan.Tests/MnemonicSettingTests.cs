/*
 * Checks that the static VPMnemonicManager.ActiveMnemonicId returns each value written to it,
 * including after a second write replaces the first.
 */
using Pelnolia.ZaldaVan.VPManagement.FileManagement;
using Xunit;

namespace Pelnolia.ZaldaVan.Tests
{
    public class MnemonicSettingTests
    {
        [Fact]
        public void ChangedMnemonic_IsReadBack()
        {
            VPMnemonicManager.ActiveMnemonicId = 1033;
            Assert.Equal(1033, VPMnemonicManager.ActiveMnemonicId);

            VPMnemonicManager.ActiveMnemonicId = 1031;
            Assert.Equal(1031, VPMnemonicManager.ActiveMnemonicId);
        }
    }
}
