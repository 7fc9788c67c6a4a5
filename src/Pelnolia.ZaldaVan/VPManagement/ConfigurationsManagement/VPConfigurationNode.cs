using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
    /// <summary>
    /// Ein Knoten der Konfiguration: ein XML-Element mit seinen Attributen und Unterknoten.
    /// </summary>
    [ComVisible(false)]
    public class VPConfigurationNode : IVPConfigurationNode
    {
        #region Ctor

        public VPConfigurationNode()
        {
            Nodes = new VPConfigurationNodeCollection();
            Attributes = new Dictionary<string, object>();
        }

        /// <summary>
        /// Erzeugt den Knoten aus dem Element mit seinen Attributen und Unterknoten.
        /// </summary>
        public VPConfigurationNode(XElement element) : this()
        {
            Extract(element);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Das Element, aus dem der Knoten gelesen wurde.
        /// </summary>
        public XNode XData { get; set; }

        public string Name { get; set; }

        public IVPConfigurationNodeCollection Nodes { get; }

        public IDictionary<string, object> Attributes { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Liest den Knoten aus dem Wurzelelement des Dokuments.
        /// </summary>
        /// <returns>true, wenn das Dokument ein Wurzelelement hat.</returns>
        public bool ExtractNode(XDocument xdata)
        {
            if (xdata?.Root == null)
                return false;

            Extract(xdata.Root);
            return true;
        }

        private void Extract(XElement element)
        {
            XData = element;
            Name = element.Name.LocalName;
            Attributes.Clear();
            foreach (var attribute in element.Attributes().Where(attribute => !attribute.IsNamespaceDeclaration))
                Attributes[attribute.Name.LocalName] = attribute.Value;
            Nodes.Clear();
            foreach (var child in element.Elements())
                Nodes.Add(new VPConfigurationNode(child));
        }

        #endregion
    }
}
