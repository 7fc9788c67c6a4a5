/*
 * Checks the shipped configuration file, read by the real configuration manager, from two sides:
 * items find their command interfaces through their class, type and category values, and the main
 * window's application command group lists the expected menu identifiers in a fixed order. The
 * test puts this configuration into the process-wide binding manager singleton and restores the
 * previous one in the finally block. The private item class fills only its item data; its other
 * members return fixed defaults.
 */
using System;
using System.IO;
using System.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Xunit;

namespace Pelnolia.ZaldaVan.Tests
{
    /// <summary>
    /// The command interfaces of the shipped configuration Data/ZaldaVan.config.xml, read by the real VPConfigurationManager.
    /// </summary>
    public class CommandConfigurationTests
    {
        [Fact]
        public void ShippedCommandInterfacesAreFoundByTheItemsAttributes()
        {
            // Saved before the swap so the finally block can put it back; otherwise later code in
            // the process would keep reading this configuration.
            var previous = VPBindingManager.Instance.ConfigurationManager;
            // The path is resolved against the test's base directory, so the file must sit in a
            // Data folder next to the test binaries.
            var configuration = new VPConfigurationManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ZaldaVan.config.xml"));
            VPBindingManager.Instance.ConfigurationManager = configuration;
            try
            {
                // Both items share the class "device" but differ in type and category, so the
                // lookups below show which attribute decides the match.
                var cpu = new Item("device", "cpu300Device", "cpuDevice");
                var coupler = new Item("device", "couplerDevice", "slioDevice");

                Assert.Single(cpu.GetApplicationInterfaceByItem("deleteDevice"));
                Assert.Single(new Item("item", "project", "").GetApplicationInterfaceByItem("compileProject"));
                // The cpu gets nothing for busPropertiesSlave while the coupler gets exactly one,
                // so this interface is bound to the coupler's type or category, not to the device
                // class alone.
                Assert.Empty(cpu.GetApplicationInterfaceByItem("busPropertiesSlave"));
                Assert.Single(coupler.GetApplicationInterfaceByItem("busPropertiesSlave"));
                // With an unknown class, even the call without an identifier finds no interface.
                Assert.Empty(new Item("unknown", "project", "").GetApplicationInterfaceByItem());

                // The menu commands of the main window are the identifiers it switches on.
                var menu = configuration[SVPConfigurationConstants.CommandInterfacesId].Content
                    .SelectMany(node => node.GetCommandGroups())
                    .Where(node => node.GetAttributByName("class") == VPCommandManager.ApplicationCommandGroupClass)
                    .SelectMany(node => node.GetApplicationInterfaces())
                    .Select(node => (EZaldaVanCommandIdentifier)int.Parse(node.GetAttributByName(VPCommandFactory.IdentifierAttribute)))
                    .ToArray();
                // Assert.Equal compares the sequences element by element, so the configuration
                // must list these commands in exactly this order; int.Parse in the query throws if
                // an identifier attribute is not an integer.
                Assert.Equal(new[]
                {
                    EZaldaVanCommandIdentifier.New, EZaldaVanCommandIdentifier.Open, EZaldaVanCommandIdentifier.Save,
                    EZaldaVanCommandIdentifier.CloseProject, EZaldaVanCommandIdentifier.Close, EZaldaVanCommandIdentifier.HiddenCommandShowLoginDialog,
                }, menu);
            }
            finally
            {
                // Runs even when an assertion fails, so a failing test does not leave this
                // configuration installed.
                VPBindingManager.Instance.ConfigurationManager = previous;
            }
        }

        /// <summary>
        /// Minimal item for the lookups: owner and sub-items are null, both AddItem overloads
        /// return null and TestAddItem refuses.
        /// </summary>
        private sealed class Item : IVPItem
        {
            public Item(string itemClass, string type, string category)
            {
                // A new Guid per item gives each instance its own data object; the data accessor
                // passed is null.
                ItemData = VPItemDataObjectFactory.Instance.CreateDataObject((IVPDataAccessor)null, Guid.NewGuid());
                // Class, type and category are the three values that the interface lookups above
                // are matched against.
                ItemData.ItemClass.Value = itemClass;
                ItemData.ItemType.Value = type;
                ItemData.ItemCategory.Value = category;
            }

            public IVPItemDataObject ItemData { get; }
            public string Name { get; set; }
            public IVPItem ItemOwner => null;
            public IVPProject OwnerProject { get; set; }
            public VPItemCollection SubItems => null;
            public bool IsObjectChangeNotificationSuspended => false;
            public bool IsProjectChildren => false;
            public bool TestAddItem(IVPItemDataObject data) => false;
            public IVPItem AddItem(IVPItemDataObject data) => null;
            public IVPItem AddItem(IVPItemDataObject data, string name) => null;
            public void Close() { }
        }
    }
}
