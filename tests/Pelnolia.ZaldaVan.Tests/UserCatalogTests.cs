/*
 * Runs the user management and the catalog manager against the test databases reached through
 * Db.Management and Db.Connector. Some tests go through startup machine steps, which place the
 * managers in VPBindingManager.Instance; others build VPUserManagement or VPCatalogManager on
 * Db.Management directly, and a catalog manager runs InitializeCatalogs before any lookup. The
 * asserts pin login and permission results, the persistence of an added user, and the groups,
 * items, filters and device templates the catalog data provides.
 */
using System;
using System.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.Usermanagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Xunit;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.Tests
{
    /// <summary>
    /// The user management and the catalog manager of the start-up over the databases of .ci/db-setup.sh.
    /// </summary>
    [Collection("Database")]
    public class UserCatalogTests
    {
        [Fact]
        public void Admin_LogsInWithItsPassword_AndHasTheRightsOfItsRoleAndProfile()
        {
            Assert.NotNull(Db.Management); // binds the configuration and data management of the tests
            var machine = new VPFrameworkStartupMachine();
            // The user management manager step runs before the user management step whose instance
            // the checks below use.
            machine.InitializeUserManagementManager();
            machine.InitializeUserManagement();
            var users = VPBindingManager.Instance.UserManagement;

            Assert.True(machine.IsUsermanagementInitialize);
            // A failed login leaves no current user, and without one a permission check is
            // refused.
            Assert.False(users.Login("admin", "wrong"));
            Assert.Null(users.CurrentUser);
            Assert.False(users.CheckPermission(EVPUserRightPermissionIdents.AllowProjectOpen));
            Assert.True(users.Login("admin", "admin"));
            Assert.Equal("Administrator", users.CurrentUser.FullName);
            // The admin's role and profile grant creating roles and editing the topology but not
            // downloading.
            Assert.True(users.CheckPermission(EVPUserRightPermissionIdents.AllowRolesCreate));
            Assert.True(users.CheckPermission(EVPUserRightPermissionIdents.AllowTopologyEdit));
            Assert.False(users.CheckPermission(EVPUserRightPermissionIdents.AllowDownload));
        }

        [Fact]
        public void AddedUser_IsReadBack_AndRefusedOnceItsPasswordExpired()
        {
            var users = new VPUserManagement(Db.Management);
            Assert.True(users.Init(Db.Connector));
            var user = users.CreateObjectInstance<IVPUser>();
            // A GUID in the name keeps each run from colliding with users stored by earlier runs
            // in the same database.
            user.Name = "user " + Guid.NewGuid();
            user.Password = "secret";
            user.PasswordExpire = true;
            // With PasswordExpire set and the date a day in the past, the password counts as
            // expired.
            user.PasswordExpirationDate = DateTime.Now.AddDays(-1);
            // Single also asserts that the database holds exactly one security account.
            user.UserSecurityAccount = users.SecurityAccounts.Single();
            users.AddUser(user);

            // A second instance reads the user from the database, so the checks below cover what
            // AddUser stored, not the in-memory object.
            var reloaded = new VPUserManagement(Db.Management);
            Assert.True(reloaded.Init(Db.Connector));
            var read = reloaded.GetUser(user.Name);
            Assert.Equal(user.Id, read.Id);
            Assert.Equal("Administrator", read.UserSecurityAccount.Name);
            // The right password is refused while the expiration date lies in the past.
            Assert.False(reloaded.Login(read, "secret"));
            read.PasswordExpirationDate = DateTime.Now.AddDays(1);
            // With the date moved a day ahead, a password differing only in case is still refused;
            // only the exact one succeeds.
            Assert.False(reloaded.Login(read, "Secret"));
            Assert.True(reloaded.Login(read, "secret"));
        }

        [Fact]
        public void Catalog_LoadsItsGroupsAndItems_AndFiltersThem()
        {
            Assert.NotNull(Db.Management); // binds the configuration and data management of the tests
            new VPFrameworkStartupMachine().InitializeCatalogManager();
            var manager = VPBindingManager.Instance.CatalogManager;

            // Exactly one catalog is loaded, and it is also the active one.
            var catalog = (VPCatalog)Assert.Single(manager.Catalogs);
            Assert.Same(catalog, manager.ActiveCatalog);
            Assert.Equal("Hardware", catalog.Caption);
            Assert.Equal(new[] { "SYSTEM 300", "SLIO", "SYSTEM 200V" }, catalog.Groups.Select(group => group.DataElement.Name));
            Assert.Equal(new[] { "IM 053PN", "DI 8xDC24V", "DO 8xDC24V 0.5A", "AI 4x12Bit 0(4)...20mA", "CPU 015PN" },
                         catalog.CatalogItems[1].SubItems.Select(item => item.TreeCaption));
            // The second sub item of the first catalog item is expected to be the IM 361 entry.
            var im361 = catalog.CatalogItems[0].SubItems[1];
            Assert.Equal("6ES7 361-3CA01-0AA0", im361.OrderNumber);
            Assert.Equal(EVPDataSourceBaseContext.ComponentTemplate, im361.SubDataContext);
            // Templates are split into single-PLC and single-periphery lists, each in the order
            // shown.
            Assert.Equal(new[] { "CPU 315-2 PN/DP", "CPU 015PN", "CPU 214PG" }, manager.TemplateItemsSinglePLC.Select(item => item.Templatename));
            Assert.Equal(new[] { "IM 053PN", "IM 253DP" }, manager.TemplateItemsSinglePeriphery.Select(item => item.Templatename));

            catalog.FilterOptions = VPCatalogItemFilterCreator.CreateFilter(new VPCatalogFilterOptionComponent
            {
                CatalogItemFilterOptions = { new VPCatalogItemFilterOption { FilterId = new[] { VPCatalogItemFilterIds.Filter300 } } },
            });
            // Setting FilterOptions alone does not narrow the list; all 9 items stay until
            // IsFilterActive is set.
            Assert.Equal(9, catalog.FilteredCatalogItems.Count);
            catalog.IsFilterActive = true;
            Assert.Equal(new[] { "CPU 315-2 PN/DP", "IM 361" }, catalog.FilteredCatalogItems.Select(item => item.TreeCaption));
            // The search value narrows the already filtered list further, leaving only IM 361.
            catalog.SearchValue = "im";
            Assert.Equal("IM 361", Assert.Single(catalog.FilteredCatalogItems).TreeCaption);
            Assert.True(manager.HasVisibleCatalogItems);
        }

        [DataObjectFact]
        public void Templates_AreFoundByOrderNumberAndId()
        {
            var manager = new VPCatalogManager(Db.Management);
            // InitializeCatalogs loads the data the template lookups below search.
            manager.InitializeCatalogs();

            var im361 = manager.GetComponentTemplateByOrder("6ES7 361-3CA01-0AA0");
            Assert.Equal("IM 361", im361.ItemType.Value);
            Assert.Equal("IM361", im361.ItemGroup.Value);
            Assert.IsAssignableFrom<IVPCatalogItem>(im361.OwnerItem);
            // The same order number with "SLIO" as second argument finds no template.
            Assert.Null(manager.GetComponentTemplateByOrder("6ES7 361-3CA01-0AA0", "SLIO"));
            // A device template built from the coupler guid carries the coupler's order number,
            // its template name and four sub objects.
            var coupler = manager.CreateDeviceTemplate(manager.Slio053_1Dp00Guid);
            Assert.Equal("053-1PN00", coupler.Definitions.GetValue("orderNo", "value"));
            Assert.Equal(4, coupler.SubObjects.Count);
            Assert.Equal("IM 053PN", coupler.Definitions.GetValue("templ_name", "value"));
            var cpu = manager.CreateDeviceTemplate(manager.Cpu315_2Ag12DpmGuid);
            Assert.Equal("cpuDevice", cpu.ItemCategory.Value);
            Assert.Equal("CPU 315-2 PN/DP", cpu.Definitions.GetValue("templ_name", "value"));
        }

        [Fact]
        public void Im361_CarriesTheGroupIM361_AndIsFiledUnderTheSystem300()
        {
            var manager = new VPCatalogManager(Db.Management);
            manager.InitializeCatalogs();

            // The folder is picked by its data group "SYSTEM300", written without the space its
            // caption "SYSTEM 300" has.
            var system300 = Assert.Single(manager.Catalogs.SelectMany(catalog => catalog.CatalogItems), folder => folder.DataElement.Group == "SYSTEM300");
            var im361 = (VPCatalogItem)Assert.Single(system300.SubItems, item => item.OrderNumber == "6ES7 361-3CA01-0AA0");
            Assert.Equal("IM361", im361.Template.Group);
        }

        // The attributes that the creators of the devices and of their CPU or coupler components read (class/category/base type/type).
        [Theory]
        [InlineData("SLIO", "CPU 015PN", "device/cpuDevice/cpuSlio/cpuSlioDevice")]
        [InlineData("SYSTEM 200V", "CPU 214PG", "device/cpuDevice/cpu200/cpu200Device")]
        [InlineData("SYSTEM 200V", "IM 253DP", "device/couplerDevice/system200Device/coupler200Device")]
        public void DeviceTemplate_IsFiledInItsGroup_ForItsCreator(string group, string name, string kind)
        {
            var manager = new VPCatalogManager(Db.Management);
            manager.InitializeCatalogs();

            var folder = Assert.Single(manager.Catalogs.SelectMany(catalog => catalog.CatalogItems), item => item.TreeCaption == group);
            var template = ((VPCatalogItem)Assert.Single(folder.SubItems, item => item.TreeCaption == name)).Template;
            // Class, category, base type and type are joined with slashes, so one string holds all
            // four attributes the creators read.
            Assert.Equal(kind, $"{template.Class}/{template.Category}/{template.Basetype}/{template.Type}");
        }

        [DataObjectTheory]
        [InlineData("CPU 015PN", "device/cpuDevice/cpuSlio/cpuSlioDevice", "component/componentCPU/componentCPU/CPU 015PN")]
        [InlineData("CPU 214PG", "device/cpuDevice/cpu200/cpu200Device", "component/componentCPU/componentCPU/CPU 214PG")]
        [InlineData("IM 253DP", "device/couplerDevice/system200Device/coupler200Device", "component/component200V/componentIM/componentCoupler")]
        public void DeviceTemplate_LoadsWithItsCpuOrCoupler_ForTheirCreators(string name, string kind, string componentKind)
        {
            var manager = new VPCatalogManager(Db.Management);
            manager.InitializeCatalogs();

            // This overload takes the template name instead of a guid.
            var device = manager.CreateDeviceTemplate(name);
            // Each of these device templates holds exactly one sub object, its CPU or coupler
            // component.
            var component = Assert.Single(device.SubObjects);
            Assert.Equal(kind, $"{device.ItemClass.Value}/{device.ItemCategory.Value}/{device.ItemBaseType.Value}/{device.ItemType.Value}");
            Assert.Equal(componentKind, $"{component.ItemClass.Value}/{component.ItemCategory.Value}/{component.ItemBaseType.Value}/{component.ItemType.Value}");
            // The component repeats the device's order number.
            Assert.Equal(device.Definitions.GetValue("orderNo", "value"), component.Definitions.GetValue("orderNo", "value"));
            Assert.Equal(name, device.Definitions.GetValue("templ_name", "value"));
        }
    }
}
