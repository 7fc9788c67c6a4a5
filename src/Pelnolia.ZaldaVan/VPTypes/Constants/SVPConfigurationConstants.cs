using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.Constants
{
    /// <summary>
    /// Ids of the configurations registered at the configuration manager.
    /// </summary>
    [ComVisible(false)]
    public struct SVPConfigurationConstants
    {
        /// <summary>
        /// Id of the configuration of the command interfaces (application interfaces of the items).
        /// </summary>
        public static readonly Guid CommandInterfacesId = new Guid("B4E1D7A2-6C35-4F08-93AE-0D2F8C61B7E5");
    }
}
