#region Imports

using System;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.ConfigurationsManagement
{
    // Interface meeded for implementing our configurations used for definitions or descriptions in our VirtualPlan software!
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPConfiguration
    {
        #region Properties

        object Source { get; }        

        String Name { get; }

        /// <summary>
        /// Id is settable while Name and Source are get-only.
        /// </summary>
        Guid Id { get; set; }
        
		/// <summary>
		/// Holds the configuration nodes as an IList of IVPConfigurationNode.
		/// </summary>
		IVPConfigurationNodeCollection Content { get; }

		#endregion
    }

    #endregion
}
