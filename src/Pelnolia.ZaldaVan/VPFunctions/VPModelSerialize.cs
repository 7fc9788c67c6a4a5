using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    /// <summary>
    /// Several functions to serialize specific object graphs into the Xml-Document
    /// </summary>
    [ComVisible(false)]
    public static class VPModelSerialize
    {
        /// <summary>
        /// Serialize the object graph into the Xml-Document format
        /// </summary>
        /// <returns>return a Xml-Document of all serialized data</returns>
        public static XDocument SerializeModelToXml()
        {
            // With no project solution, the result is an empty document with no root element.
            XDocument xDocumentRoot = new XDocument();
            var solution = VPBindingManager.Instance.ModelViewManager.ProjectManager.ProjectSolution as VPProjectSolution;
            if (solution == null) return xDocumentRoot;
            // The solution becomes the root. Each sub-item nests under the element of its owner,
            // giving <item><objectData class type category group
            // base_type><definition/><configuration/></objectData></item> per item.
            var xElem = SerializeItemToXml(solution);
            if (xElem != null)
            {
                xDocumentRoot.Add(xElem);
                foreach (VPItem item in solution.SubItems)
                {
                    SerializeSubItemsToXml(item, xElem);
                }
            }
            return xDocumentRoot;
        }

        /// <summary>
        /// Serialize all sub-items of the current item recursively into the Xml-Document format
        /// </summary>
        /// <param name="item">Current item</param>
        /// <param name="xParent">Xml parent element</param>
        /// <returns>return an Xml-Element with the serialized item attributes</returns>
        private static XElement SerializeSubItemsToXml(VPItem item, XElement xParent)
        {
            var xElement = SerializeItemToXml(item);
            // An item without ItemData is skipped together with its whole subtree, because
            // recursion stops here.
            if (xElement == null) return null;
            xParent.Add(xElement);
            foreach (VPItem innerItem in item.SubItems)
            {
                SerializeSubItemsToXml(innerItem, xElement);
            }
            return xElement;
        }

        /// <summary>
        /// Serialize the current <seealso cref="IVPItem"/> to the Xml-Document format
        /// </summary>
        /// <param name="item">Current item</param>
        /// <returns>return an Xml-Element with the serialized item attributes</returns>
        private static XElement SerializeItemToXml(IVPItem item)
        {
            if (item.ItemData != null)
            {
                XElement xItem = new XElement("item");
                XElement xObjData = new XElement("objectData", new XAttribute("class", item.ItemData.ItemClass.Value),
                    new XAttribute("type", item.ItemData.ItemType.Value), new XAttribute("category", item.ItemData.ItemCategory.Value),
                    new XAttribute("group", item.ItemData.ItemGroup.Value), new XAttribute("base_type", item.ItemData.ItemBaseType.Value));
                XElement xDefs = new XElement("definition");
                // Each key becomes an attribute name, so it must be a valid XML name or the
                // XAttribute constructor throws.
                foreach (KeyValuePair<string, VPItemDataContent> definition in item.ItemData.Definitions.Data)
                {
                    xDefs.Add(new XAttribute(definition.Key, item.ItemData.Definitions.GetValue(definition.Key, "value")));
                }
                XElement xConfs = new XElement("configuration");
                foreach (KeyValuePair<string, VPItemDataContent> configuration in item.ItemData.Configurations.Data)
                {
                    xConfs.Add(new XAttribute(configuration.Key, item.ItemData.Configurations.GetValue(configuration.Key, "value")));
                }
                xObjData.Add(xDefs);
                xObjData.Add(xConfs);
                xItem.Add(xObjData);
                return xItem;
            }
            return null;
        }
    }
}
