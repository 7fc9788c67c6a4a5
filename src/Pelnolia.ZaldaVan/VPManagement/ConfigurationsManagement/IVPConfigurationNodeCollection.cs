/*
 * Declares a list of configuration nodes that can be checked for existence by node, by name, or by
 * an attribute name and value pair.
 */
#region Imports

using System.Collections.Generic;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
    // Collection of configuration nodes
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPConfigurationNodeCollection : IList<IVPConfigurationNode>
    {
        #region Functions

        /// <summary>
        /// Because of new, a call made through an IList&lt;IVPConfigurationNode&gt; reference
        /// reaches the inherited Add, not this one.
        /// </summary>
        new void Add(IVPConfigurationNode node);

        bool Exists(IVPConfigurationNode nodeContent);

        bool Exists(string nodeName);

        bool Exists(string attribName, string value);
      
        #endregion
    }

    #endregion
}
