/*
 * Fails if two members of the command identifier enum share a numeric value.
 */
using System;
using System.Linq;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Xunit;

namespace Pelnolia.ZaldaVan.Tests
{
    public class CommandIdentifierTests
    {
        [Fact]
        public void CommandIdentifiers_AreUnique()
        {
            var values = Enum.GetValues(typeof(EZaldaVanCommandIdentifier)).Cast<int>().ToList();

            // Enum.GetValues yields one entry per member name, so two names with the same value
            // shrink the Distinct count below the full count.
            Assert.Equal(values.Count, values.Distinct().Count());
            Assert.NotEqual(EZaldaVanCommandIdentifier.InstallNewGsdFile, EZaldaVanCommandIdentifier.InstallNewGsdmlFile);
        }
    }
}
