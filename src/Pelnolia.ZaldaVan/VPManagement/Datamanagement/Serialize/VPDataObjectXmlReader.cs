/*
 * Builds an item data object from an XML element tree by routing it through a temporary
 * XML-storage connection of the data management. CreateDataObjectFromXml turns any exception into
 * LastError and returns null. ExtractStream opens the connection, loads the node, picks the
 * accessor context from the root's "class" attribute, then creates and initialises the root and
 * its sub-objects, and disconnects in a finally block.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPException;
using Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Serialize
{
	[ComVisible(false)]
	public class VPDataObjectXmlReader
	{
		public static VPDataObjectXmlReader Instance = new VPDataObjectXmlReader();

		private IVPDataManagement DataManagement => VPBindingManager.Instance.DataManagement;

		/// <summary>
		/// Set only when an exception is caught and never reset on success, so it can still hold an
		/// earlier call's error.
		/// </summary>
		public ZaldaVanException LastError { get; set; }

		public IVPItemDataObject CreateDataObjectFromXml(XElement xmlObjectTree)
		{
			try
			{
				return ExtractStream(xmlObjectTree);
			}
			catch (Exception ex)
			{
				LastError = new ZaldaVanException(this, "::Copy", ZaldaVanLanguageManager.Instance.GetText(5000104, "@Shit happens..")) { MessageDetail = ex.Message };
			}

			return null;
		}

		private IVPItemDataObject ExtractStream(XNode stream)
		{
			Guid? id = new Guid?();
			try
			{
				id = EstablishConnectorToXmlStorage();
				if (id == null)
				{
					return null;
				}
				var context = DataManagement[(Guid)id][VPAccessorDataContext.EVPBindingType.XmlStorage] as IVPXmlDataContext;
				var accessor = DataManagement.GetAccessor((Guid)id, VPAccessorDataContext.EVPBindingType.XmlStorage);
				if (context != null && accessor != null)
				{
					// The caller's node becomes the storage content that the parser reads its root
					// element from.
					context.Storage.Add(stream);
					XElement elm = context.Parser.Root(context.Storage);

					string cls = context.Parser.GetXmlElementObjectDataAttribut(elm, "class");
					// For example, class="device" selects Modul; any other or missing value leaves
					// the accessor's context as the connection set it.
					switch (cls)
					{
						case "item":
							{
								accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Item;
								break;
							}
						case "device":
							{
								accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Modul;
								break;
							}
						case "component":
							{
								accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Component;
								break;
							}
						case "element":
							{
								accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Element;
								break;
							}
					}

					if (elm == null)
					{
						return null;
					}

					var rootObject = VPItemDataObjectFactory.Instance.CreateDataObject(accessor, elm);
					// Short-circuit order matters: Init runs only on a created object, and
					// sub-elements are read only after the root initialised.
					if (rootObject == null || !rootObject.Init() || !ReadSubElements(rootObject))
					{
						return null;
					}

					rootObject.Status = EVPItemStatus.Added;
					return rootObject;
				}
			}
			finally
			{
				// Runs on every exit, including early returns and exceptions, so the temporary
				// connection ends with the call.
				if (id != null && DataManagement.Exists((Guid)id))
				{
					DataManagement.DisConnect((Guid)id);
				}
			}

			return null;
		}

		private Guid? EstablishConnectorToXmlStorage()
		{
			Guid id = new Guid();
			IVPConfigurationNode cNode = VPBindingManager.Instance.ConfigurationManager.CreateConfigurationNode();
			var xDoc = XDocument.Parse(Properties.Resources.XmlConnection);
			if (cNode.ExtractNode(xDoc))
			{
				// Only xmlStorage bindings that carry a "source" attribute have it blanked before
				// connecting.
				foreach (IVPConfigurationNode bindingNode in cNode.GetNodesByName("binding").Where(nd => nd.GetAttributByName("name") == "xmlStorage").Where(node => node.Attributes.ContainsKey("source")))
				{
					bindingNode.Attributes["source"] = string.Empty;
				}
				id = DataManagement.Connect(cNode, false);
			}

			// If ExtractNode fails, id stays Guid.Empty and is returned only when data management
			// reports that id as existing.
			if (DataManagement.Exists(id))
			{
				return id;
			}

			return null;
		}

		private static bool ReadSubElements(IVPItemDataObject data)
		{
			var read = true;
			if (data == null)
			{
				return false;
			}
			foreach (IVPItemDataObject subData in data.SubObjects)
			{
				subData.Status = EVPItemStatus.Added;
				// Non-element objects recurse into their own sub-objects, while element objects
				// are initialised directly. Because of &=, a failure does not stop the loop: every
				// sub-object is still visited and marked Added, but the result is false.
				if (subData.Accessor.Context != VPAccessorDataContext.EVPDataSourceBaseContext.Element)
				{
					read &= ReadSubElements(subData);
				}
				else
				{
					read &= subData.Init();
				}
			}
			return read;
		}
	}
}
