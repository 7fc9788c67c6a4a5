/*
 * A list of configuration nodes with three existence checks: by node reference, by element name,
 * and by an attribute's value.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
    /// <summary>
    /// Die Unterknoten eines Konfigurationsknotens.
    /// </summary>
    [ComVisible(false)]
    public class VPConfigurationNodeCollection : List<IVPConfigurationNode>, IVPConfigurationNodeCollection
    {
        #region Methods

        public bool Exists(IVPConfigurationNode nodeContent)
        {
            return Contains(nodeContent);
        }

        public bool Exists(string nodeName)
        {
            return this.Any(node => node.Name == nodeName);
        }

        public bool Exists(string attribName, string value)
        {
            // The key check comes first, so nodes without the attribute count as no match; the
            // value comparison is exact and case-sensitive.
            return this.Any(node => node.Attributes.ContainsKey(attribName) && node.GetAttributByName(attribName) == value);
        }

        #endregion
    }
}
