using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement.Toggle;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.DragDropManagement;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Constants;
using Xunit;

namespace Pelnolia.ZaldaVan.Tests
{
    public class ModelViewTests
    {
        // The command interfaces as VPCommandFactory and VPCommandManager read them.
        private const string CommandInterfaces = @"
<commandInterfaces>
  <item class='item' type='project' category='' group=''>
    <Interface cmd='compileProject' parameter='compileProject' captionId='5000319' main='true' />
    <Interface cmd='afterAddDevice' parameter='afterAddDevice' visible='false' />
  </item>
  <item class='device' type='' category='cpuDevice' group=''>
    <Interface cmd='delete' parameter='delete' />
  </item>
  <item class='application' type='file' category='' group='' id='1' caption='Datei'>
    <Interface cmd='newProject' id='-1000' />
  </item>
</commandInterfaces>";

        [Fact]
        public void CommandInterfaces_AreFoundForTheItemsClassAndByCommandName()
        {
            var previous = VPBindingManager.Instance.ConfigurationManager;
            VPBindingManager.Instance.ConfigurationManager = new ConfigurationManager(
                new Configuration(SVPConfigurationConstants.CommandInterfacesId, XElement.Parse(CommandInterfaces)));
            try
            {
                var project = new Item("item", "project", "");

                var commands = project.GetApplicationInterfaceByItem().Select(node => node.GetAttributByName(VPCommandFactory.CommandAttribute));
                var afterAdd = project.GetApplicationInterfaceByItem(VPDragDropManager.AfterAddDeviceCommand).Single();

                Assert.Equal(new[] { "compileProject", "afterAddDevice" }, commands);
                Assert.Equal("false", afterAdd.GetAttributByName(VPCommandFactory.VisibleAttribute));
                Assert.Empty(new Item("device", "", "hmiDevice").GetApplicationInterfaceByItem());
            }
            finally
            {
                VPBindingManager.Instance.ConfigurationManager = previous;
            }
        }

        #region Configuration read from XML

        private sealed class Node : IVPConfigurationNode
        {
            public Node(XElement element)
            {
                XData = element;
                Name = element.Name.LocalName;
                Attributes = element.Attributes().ToDictionary(a => a.Name.LocalName, a => (object)a.Value);
                Nodes = new NodeCollection(element.Elements().Select(e => new Node(e)));
            }

            public XNode XData { get; set; }
            public string Name { get; set; }
            public IVPConfigurationNodeCollection Nodes { get; }
            public IDictionary<string, object> Attributes { get; }
            public bool ExtractNode(XDocument xdata) => throw new NotSupportedException();
        }

        private sealed class NodeCollection : List<IVPConfigurationNode>, IVPConfigurationNodeCollection
        {
            public NodeCollection(IEnumerable<IVPConfigurationNode> nodes) : base(nodes) { }
            public new void Add(IVPConfigurationNode node) => base.Add(node);
            public bool Exists(IVPConfigurationNode nodeContent) => Contains(nodeContent);
            public bool Exists(string nodeName) => this.Any(n => n.Name == nodeName);
            public bool Exists(string attribName, string value) => this.Any(n => n.GetAttributByName(attribName) == value);
        }

        private sealed class Configuration : IVPConfiguration
        {
            public Configuration(Guid id, XElement root)
            {
                Id = id;
                Content = new NodeCollection(new[] { new Node(root) });
            }

            public object Source => null;
            public string Name => "commandInterfaces";
            public Guid Id { get; set; }
            public IVPConfigurationNodeCollection Content { get; }
        }

        private sealed class ConfigurationManager : IVPConfigurationManager
        {
            private readonly IVPConfiguration _configuration;
            public ConfigurationManager(IVPConfiguration configuration) { _configuration = configuration; }
            public IVPConfiguration this[Guid id] => id == _configuration.Id ? _configuration : null;
            public bool IsRegistered(Guid id) => id == _configuration.Id;
            public IVPConfiguration FrameworkConfiguration => null;
            public IVPS7SyntaxConfiguration SyntaxConfiguration => null;
            public IVPConfiguration CompilerConfiguration => null;
            public IVPConfiguration CompilerWrapperConfiguration => null;
            public IVPFeatureToggleManager ToggleManager => null;
            public Guid RegisterConfiguration(IVPConfiguration configuration) => throw new NotSupportedException();
            public bool UnRegisterConfiguration(Guid id) => throw new NotSupportedException();
            public IVPConfigurationNode CreateConfigurationNode() => throw new NotSupportedException();
            public IVPConfigurationNode CreateConfigurationNode(string nodeType) => throw new NotSupportedException();
        }

        private sealed class Item : IVPItem
        {
            public Item(string itemClass, string type, string category)
            {
                ItemData = VPItemDataObjectFactory.Instance.CreateDataObject((IVPDataAccessor)null, Guid.NewGuid());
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

        #endregion
    }
}
