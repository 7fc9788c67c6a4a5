#region Imports

using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Xml.Linq;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
    // Interface for implementing a configuration of configuration bezeichner der VirtualPlan
    #region Interfaces
    
    [ComVisibleAttribute(false)]
    public interface IVPConfigurationNode
    {
        #region Properties

        // Data retrieved by framework configuration xml
        XNode XData { get; set; }

        /// <summary>
        /// Settable name; Exists(string) on the node collection searches by this name.
        /// </summary>
        string Name { get; set; }

        // Defined childnodes of this interface
        IVPConfigurationNodeCollection Nodes { get; }

        /// <summary>
        /// Values are untyped objects keyed by string, so callers must cast them.
        /// </summary>
        IDictionary<string, object> Attributes { get; }

        #endregion

        #region Functions

        // To retrieve data by framework configuration xml override=>new functions
        bool ExtractNode(XDocument xdata);

	#endregion
    }

    #endregion
}
