/*
 * Integration tests that read the catalog, project and user databases through one shared
 * connection. The Db helper opens that connection lazily, from the configuration file next to the
 * test binaries. Each read of Db.Management points the VPBindingManager singleton at this
 * connection, so code that looks up that singleton gets the same configuration and data
 * management. Tests that build item data objects use DataObjectFact or DataObjectTheory, which
 * skip them when the language manager type fails to load. Whole trees are compared through
 * Describe, whose text does not depend on the order in which sub-objects were loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Serialize;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Xunit;
using static Pelnolia.ZaldaVan.VPManagement.VPAccessorDataContext;

namespace Pelnolia.ZaldaVan.Tests
{
    /// <summary>
    /// The data management of the program, connected to the PostgreSQL databases that .ci/db-setup.sh sets up.
    /// </summary>
    internal static class Db
    {
        /// <summary>
        /// The tuple is built once, on the first read of Value, and every later read returns the
        /// same configuration, management and connector id. Lazy's default mode is thread-safe, so
        /// parallel first reads still connect only once. An exception thrown while connecting is
        /// cached and rethrown on every later read.
        /// </summary>
        private static readonly Lazy<(VPConfigurationManager Configuration, VPDataManagement Management, Guid Connector)> Connection =
            new Lazy<(VPConfigurationManager, VPDataManagement, Guid)>(() =>
            {
                // The path is resolved under the Data folder of the test assembly's base
                // directory, so the config file must be copied to the build output.
                var configuration = new VPConfigurationManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ZaldaVan.config.xml"));
                var management = new VPDataManagement();
                // Only the first "connection" node of the framework configuration is used, and
                // First throws when there is none.
                return (configuration, management, management.Connect(configuration.FrameworkConfiguration.GetNodesByName("connection").First(), true));
            });

        /// <summary>
        /// Each read goes through Bind, so the binding singleton is set again every time a test
        /// reaches the data management.
        /// </summary>
        public static VPDataManagement Management => Bind().Management;

        /// <summary>
        /// Connector reads the Lazy directly and does not bind. The calls in these tests pass
        /// Db.Management before Db.Connector, and C# evaluates arguments left to right, so binding
        /// still happens first.
        /// </summary>
        public static Guid Connector => Connection.Value.Connector;

        /// <summary>
        /// Bind assigns the same two instances on every call and returns the cached tuple, so
        /// calling it repeatedly does not reconnect.
        /// </summary>
        private static (VPConfigurationManager Configuration, VPDataManagement Management, Guid Connector) Bind()
        {
            VPBindingManager.Instance.ConfigurationManager = Connection.Value.Configuration;
            VPBindingManager.Instance.DataManagement = Connection.Value.Management;
            return Connection.Value;
        }

        /// <summary>
        /// Why the data objects can't be loaded here: VPItemDataContent.SetData takes description texts from
        /// ZaldaVanLanguageManager, whose base class implements IVPCommandExecuter with PresentationCore types in its
        /// signatures, so under Mono the class fails to load. Null where it loads.
        /// </summary>
        public static readonly string DataObjectsUnavailable = LanguageManagerLoadError();

        /// <summary>
        /// RunClassConstructor forces the language manager's static constructor to run. The type is
        /// looked up by its assembly-qualified name with throwOnError set to true, so a type that
        /// is missing or cannot load raises an exception instead of giving null.
        /// </summary>
        private static string LanguageManagerLoadError()
        {
            try
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(
                    Type.GetType("Pelnolia.ZaldaVan.VPManagement.Language.ZaldaVanLanguageManager, Pelnolia.ZaldaVan", true).TypeHandle);
                // A null result means no skip reason, and xUnit runs a test whose Skip is null.
                return null;
            }
            catch (Exception ex) when (ex is TypeLoadException || ex is BadImageFormatException)
            {
                // Only TypeLoadException and BadImageFormatException are turned into this text.
                // Any other exception escapes the static field initializer, and Db as a whole then
                // fails to initialize.
                return "ZaldaVanLanguageManager (used by VPItemDataContent.SetData) does not load here: " + ex.Message;
            }
        }

        /// <summary>
        /// The default solution of the catalog with its whole tree.
        /// </summary>
        public static IVPItemDataObject DefaultSolution() => Management.GetProjectTemplate(Connector);

        /// <summary>
        /// Class, type, name and the values of definitions and configurations of the object and its sub-objects; the sub-objects
        /// in the order of their descriptions (a project from the catalog loads its devices before its items, a saved one after).
        /// </summary>
        public static string Describe(IVPItemDataObject data) =>
            $"{data.ItemClass.Value}/{data.ItemType.Value}/{data.Name}"
            + string.Concat(data.Definitions.Data.OrderBy(d => d.Key).Select(d => $" d:{d.Key}={d.Value.GetValue("value")}"))
            + string.Concat(data.Configurations.Data.OrderBy(c => c.Key).Select(c => $" c:{c.Key}={c.Value.GetValue("value")}"))
            + "(" + string.Join(",", data.SubObjects.Select(Describe).OrderBy(text => text, StringComparer.Ordinal)) + ")";
    }

    /// <summary>
    /// A test that loads data objects; skipped where they can't be loaded (Db.DataObjectsUnavailable).
    /// </summary>
    public sealed class DataObjectFactAttribute : FactAttribute
    {
        /// <summary>
        /// Skip comes from a static field that is evaluated once per process, so all DataObjectFact
        /// tests either run together or are skipped together.
        /// </summary>
        public DataObjectFactAttribute() => Skip = Db.DataObjectsUnavailable;
    }

    /// <summary>
    /// The same rule applies to theories: every data row is skipped when the language manager does
    /// not load.
    /// </summary>
    public sealed class DataObjectTheoryAttribute : TheoryAttribute
    {
        public DataObjectTheoryAttribute() => Skip = Db.DataObjectsUnavailable;
    }

    /// <summary>
    /// Classes in the "Database" collection run one after another rather than in parallel, because
    /// they share the bound singleton and the same database rows.
    /// </summary>
    [Collection("Database")]
    public class DataLayerTests
    {
        [DataObjectFact]
        public void DefaultSolution_LoadsItsTree()
        {
            var solution = Db.DefaultSolution();

            Assert.Equal("projectSolution", solution.ItemType.Value);
            // The expected shape is a solution with one project, which holds one "item" sub-object
            // for the documents folder and one "device" sub-object for the CPU.
            var project = Assert.Single(solution.SubObjects);
            var documents = Assert.Single(project.SubObjects, sub => sub.ItemClass.Value == "item");
            Assert.Equal("documents/elementCollection", $"{documents.ItemType.Value}/{documents.ItemCategory.Value}");
            var cpu = Assert.Single(project.SubObjects, sub => sub.ItemClass.Value == "device");
            Assert.Equal("cpuDevice", cpu.ItemCategory.Value);
            Assert.Equal("6ES7 315-2EH14-0AB0", cpu.Definitions.GetValue("orderNo", "value"));
            Assert.Single(cpu.SubObjects, sub => sub.ItemClass.Value == "element" && sub.Name == "Symbol table");
            // Single throws an exception when the CPU has no component or several, or when that
            // component does not hold exactly one "PN-IO" element. The test then fails on that
            // exception instead of on an assertion.
            var pn = cpu.SubObjects.Single(sub => sub.ItemClass.Value == "component").SubObjects.Single(element => element.Name == "PN-IO");
            Assert.Equal("Port 1", Assert.Single(pn.SubObjects).Name);
            // Ten is the total for the whole tree as counted by CountOfAllChilds.
            Assert.Equal(10, solution.CountOfAllChilds());
        }

        /// <summary>
        /// This is a plain Fact: it reads raw rows through the accessor without building item data
        /// objects, so it also runs where the language manager does not load.
        /// </summary>
        [Fact]
        public void ProjectTemplate_HoldsTheRootOfItsDocuments()
        {
            var catalog = Db.Management.GetAccessor(Db.Connector, EVPBindingType.Catalogmanagement);
            // Context is a mutable setting of the accessor, and each ReadData uses the context set
            // just before it. The project row must therefore be read before the context switches
            // to Item.
            catalog.Context = EVPDataSourceBaseContext.ItemProject;
            IVPDataElement project = null;
            // The callback keeps the last row it is given. If no row matches the argument, project
            // stays null and the read of the children throws.
            catalog.ReadData<IVPDataElement>(row => project = row, new VPDataAccessorReadArguments("Project"));
            catalog.Context = EVPDataSourceBaseContext.Item;
            var children = new List<IVPDataElement>();
            // Children are selected by the project row's DataLink, passed as the parent link.
            catalog.ReadData<IVPDataElement>(children.Add, new VPDataAccessorReadArguments { ParentLink = project.DataLink });

            var folder = Assert.Single(children);
            // the attributes that the creator of VPDocumentFolder reads
            Assert.Equal("item/documents/elementCollection", $"{folder.Class}/{folder.Type}/{folder.Category}");
        }

        [DataObjectFact]
        public void ProjectManager_TemplateMovesToTheProjectBindingAndSaves()
        {
            // The template comes from the catalog. The asserts check that it has moved to the
            // project-management binding as a new, Added object that can be saved and then read
            // back by its DataGuid.
            var template = VPProjectManager.LoadProjectTemplate(Db.Management, Db.Connector);

            Assert.Equal("projectSolution", template.ItemType.Value);
            Assert.Equal(EVPBindingType.Projectmanagement, template.Accessor.DataSource.TypeOfBinding);
            Assert.Equal(EVPItemStatus.Added, template.Status);
            Assert.True(template.Save());
            Assert.NotNull(Db.Management.GetProjectSolutionData(Db.Connector, template.DataGuid));
        }

        [DataObjectFact]
        public void ChangedConfiguration_IsReadBackFromAFreshTree()
        {
            var solution = Db.DefaultSolution();
            // The steps run in this order: PrepareSave, then DataSourceChange to project
            // management, then Save. Only after Save can the solution be read back from the
            // project database.
            VPDataObjectValidation.PrepareSave(solution);
            Assert.True(solution.DataSourceChange(EVPBindingType.Projectmanagement));
            Assert.True(solution.Save());

            // A fresh Guid makes the comment differ from any value left in the database by an
            // earlier run.
            var comment = "changed " + Guid.NewGuid();
            // The CPU comes from a tree reloaded from the project database, not from the in-memory
            // solution. Its Save therefore writes back a Changed object rather than an Added one.
            var cpu = Cpu(Db.Management.GetProjectSolutionData(Db.Connector, solution.DataGuid));
            cpu.Configurations.SetValue("comment", "value", comment);
            Assert.Equal(EVPItemStatus.Changed, cpu.Status);
            Assert.True(cpu.Save());

            var fresh = Db.Management.GetProjectSolutionData(Db.Connector, solution.DataGuid);
            Assert.Equal(comment, Cpu(fresh).Configurations.GetValue("comment", "value"));
            // The expected text is the original description with the new text inserted after every
            // "c:comment=". For example, " c:comment=" becomes " c:comment=changed <guid>", and
            // everything else must match the fresh tree.
            Assert.Equal(Db.Describe(solution).Replace("c:comment=", "c:comment=" + comment), Db.Describe(fresh));
        }

        /// <summary>
        /// Init(-1) runs before the navigation. The path is solution, then its single project, then
        /// the project's single "device" sub-object, and Single throws if the tree has another
        /// shape.
        /// </summary>
        private static IVPItemDataObject Cpu(IVPItemDataObject solution)
        {
            solution.Init(-1);
            return solution.SubObjects.Single().SubObjects.Single(sub => sub.ItemClass.Value == "device");
        }

        [DataObjectFact]
        public void DeviceTemplate_ClonedIntoTheProject_KeepsItsModules()
        {
            var catalog = Db.Management.GetAccessor(Db.Connector, EVPBindingType.Catalogmanagement);
            catalog.Context = EVPDataSourceBaseContext.Template;
            var id = Guid.Empty;
            // The templates are read sorted by "template" and filtered by the name "IM 053PN", and
            // the last one delivered sets id. If none matches, id stays Guid.Empty and is passed
            // to CreateDataObject unchanged.
            catalog.ReadData<IVPDataTemplate>(template => id = template.Id, new VPDataAccessorReadArguments { Sort = "template", Name = "IM 053PN" });
            var coupler = VPItemDataObjectFactory.Instance.CreateDataObject(Db.Management, catalog, id);
            // The coupler goes through Init and PrepareSave before Clone, the same preparation the
            // solution gets before it changes its data source.
            coupler.Init(-1);
            VPDataObjectValidation.PrepareSave(coupler);

            // The clone must get its own DataGuid, no template link (0), the Added status and the
            // Modul context once it moves to the project binding.
            var clone = coupler.Clone();
            Assert.True(clone.DataSourceChange(Db.Connector, EVPBindingType.Projectmanagement));
            Assert.Equal(EVPDataSourceBaseContext.Modul, clone.Accessor.Context);
            Assert.Equal(EVPItemStatus.Added, clone.Status);
            Assert.NotEqual(coupler.DataGuid, clone.DataGuid);
            Assert.Equal(0, clone.DataTemplateLink);
            Assert.True(clone.Save());

            var project = Db.Management.GetAccessor(Db.Connector, EVPBindingType.Projectmanagement);
            project.Context = EVPDataSourceBaseContext.Modul;
            // The device is reloaded from the project binding by the clone's DataGuid, so what is
            // compared below is what was saved, not the object in memory.
            var device = VPItemDataObjectFactory.Instance.CreateDataObject(Db.Management, project, clone.DataGuid);
            device.Init(-1);
            Assert.Equal("053-1PN00", device.Definitions.GetValue("orderNo", "value"));
            Assert.Equal(190, device.SubObjects.Sum(module => module.Definitions.GetValue<int>("currentDemand", "value")));
            // Describe leaves out guids and links, so a saved clone describes exactly like its
            // catalog source.
            Assert.Equal(Db.Describe(coupler), Db.Describe(device));
        }

        [DataObjectFact]
        public void Tree_ExportedToXml_IsImportedBack()
        {
            var solution = Db.DefaultSolution();
            // The whole structure is serialized, and only the Root element of the result is handed
            // to the reader.
            var xml = new VPDataObjectXmlSerializer(string.Empty).SerializeDataObjectStructureToXml(solution);

            var imported = VPDataObjectXmlReader.Instance.CreateDataObjectFromXml(xml.Root);

            // When the import fails, the reader's LastError detail becomes the assertion message.
            Assert.True(imported != null, VPDataObjectXmlReader.Instance.LastError?.MessageDetail);
            // An object imported from XML exists in no database yet, so it is Added.
            Assert.Equal(EVPItemStatus.Added, imported.Status);
            Assert.Equal(Db.Describe(solution), Db.Describe(imported));
        }

        [Fact]
        public void User_IsReadWithItsRights()
        {
            // This is a plain Fact on the user-management binding; it needs no item data objects.
            var accessor = Db.Management.GetAccessor(Db.Connector, EVPBindingType.Usermanagement);
            IVPTableUserMgmUser user = null;
            // The callback keeps the last row matching "admin". If none matches, user stays null
            // and the next line throws.
            accessor.ReadData<IVPTableUserMgmUser>(row => user = row, new VPDataAccessorReadArguments("admin"));

            Assert.Equal("Administrator", user.full_name);
            // The role properties are cast to their table interfaces, and an InvalidCastException
            // fails the test.
            var role = (IVPTableUserMgmSecurityRole)user.UserSecurityRole;
            var profile = (IVPTableUserMgmProfile)user.UserFunctionRole;
            Assert.Equal("Administrator", role.name);
            // Assert.Equal on sequences compares them in order, so the rights must come back in
            // exactly this order.
            Assert.Equal(new[] { (int)EVPUserRightPermissionIdents.AllowRolesCreate, (int)EVPUserRightPermissionIdents.AllowProjectDelete },
                         role.UserRole2Rights.Select(right => right.tblPelnoliaUserMgmRight.id));
            Assert.Equal(new[] { "AllowProjectOpen", "AllowTopologyEdit" }, profile.UserProfile2Rights.Select(right => right.tblPelnoliaUserMgmRight.name));
        }
    }
}
