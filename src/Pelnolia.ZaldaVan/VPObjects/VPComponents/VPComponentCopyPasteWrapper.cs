using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPComponentCopyPasteWrapper
    {
        /// <summary>
        /// The data of the stored components.
        /// </summary>
        public IEnumerable<IVPItemDataObject> ItemDatas { get; private set; }

        /// <summary>
        /// The guid of a component filter.
        /// </summary>
        public Guid CatalogFilterId { get; private set; }

        /// <summary>
        /// The type of the fieldbus.
        /// </summary>
        public string FieldbusType { get; private set; }

        /// <summary>
        /// Call this constructor if you want to store a single component.
        /// </summary>
        /// <param name="component">The component to store.</param>
        public VPComponentCopyPasteWrapper(IVPItem component)
        {
            // The owner must be an IVPDevice or the cast throws. CatalogFilterId takes the first
            // component filter, or Guid.Empty when the device has none.
            ItemDatas = new List<IVPItemDataObject> { component.ItemData };

            CatalogFilterId = ((IVPDevice)component.ItemOwner).ComponentFilter.FirstOrDefault();
            FieldbusType = RetrieveFieldbusType((IVPDevice)component.ItemOwner);
        }

        /// <summary>
        /// Call this constructor if you want to store multiple components.
        /// </summary>
        /// <param name="components">The components to store.</param>
        public VPComponentCopyPasteWrapper(IEnumerable<IVPItem> components)
        {
            // Select is deferred, so ItemDatas is re-read from the given sequence each time it is
            // enumerated, including by Serialize.
            ItemDatas = components.Select(comp => comp.ItemData);

            // Only the first component's owner decides the filter and fieldbus type for all of
            // them. An empty sequence leaves CatalogFilterId as Guid.Empty and FieldbusType as
            // null.
            var firstComponent = components.FirstOrDefault();
            if (firstComponent != null)
            {
                CatalogFilterId = ((IVPDevice) firstComponent.ItemOwner).ComponentFilter.FirstOrDefault();
                FieldbusType = RetrieveFieldbusType((IVPDevice) firstComponent.ItemOwner);
            }
        }

        /// <summary>
        /// Call this constructor if you want to store multipe Components.
        /// </summary>
        /// <param name="catalogFilterId">The valid catalog filter.</param>
        /// <param name="fieldbusType">The valid fieldbus type.</param>
        /// <param name="itemDatas">The data object of the components.</param>
        private VPComponentCopyPasteWrapper(Guid catalogFilterId, string fieldbusType, IEnumerable<IVPItemDataObject> itemDatas)
        {
            CatalogFilterId = catalogFilterId;
            FieldbusType = fieldbusType;
            ItemDatas = itemDatas;
        }

        /// <summary>
        /// Retrieves the type of the fieldbus for a given device.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns></returns>
        public static string RetrieveFieldbusType(IVPDevice device)
        {
            // A device that is not decentral gets an empty string, which Serialize writes as no
            // fieldbus type. Otherwise First() throws if the device has no slaves or the first
            // slave has no elements.
            if (!device.IsDezentralComponent)
                return "";

            return device.FieldbusSlaves.First().SlaveElements.First().FieldbusConfiguration.GetType().ToString();
        }

        /// <summary>
        /// Serializes the components.
        /// </summary>
        /// <param name="itemDataSerializer">The serializer for each item data.</param>
        /// <returns></returns>
        public XContainer Serialize(Func<IVPItemDataObject, XNode> itemDataSerializer)
        {
            var xDoc = new XDocument();

            var rootElement = new XElement("copyPasteWrapper", new XAttribute("catalogFilterId", CatalogFilterId));
            // A null or empty type omits the attribute. Deserialize reads a missing attribute as
            // "", so a null type comes back as "".
            if (!string.IsNullOrEmpty(FieldbusType))
                rootElement.SetAttributeValue("fieldbusType", FieldbusType);

            foreach (var itemData in ItemDatas)
            {
                var ie = itemDataSerializer(itemData);
                rootElement.Add(ie);
            }
            
            xDoc.Add(rootElement);

            return xDoc;
        }

        /// <summary>
        /// Deserializes the components.
        /// </summary>
        /// <param name="rootElement">The element to read.</param>
        /// <param name="itemDataDeserializer">The deserializer for each item data.</param>
        /// <returns></returns>
        public static VPComponentCopyPasteWrapper Deserialize(XElement rootElement, Func<XNode, IVPItemDataObject> itemDataDeserializer)
        {
            // The catalogFilterId attribute is required: if it is missing this throws, and new
            // Guid throws on a malformed value. Item data is deserialized lazily, one call per
            // child element on each enumeration.
            var catalogFilterId = rootElement.Attribute("catalogFilterId").Value;
            var fieldbusType = rootElement.Attribute("fieldbusType") == null ? "" : rootElement.Attribute("fieldbusType").Value;

            return new VPComponentCopyPasteWrapper(new Guid(catalogFilterId), fieldbusType,
                                                   rootElement.Elements().Select(itemDataDeserializer));
        }
    }
}
