using System;
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi
{
    /// <summary>
    /// Folder for Visulisation item
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiProjectResources : IVPExchangeable
    {
        /// <summary>
        /// Retreive all resources from hmi branch
        /// </summary>
        IEnumerable<IVPHmiResource> HmiResources { get; }

        /// <summary>
        /// Get resource by its Guid
        /// </summary>
        /// <returns><see cref="IVPHmiResource"/></returns>
        IVPHmiResource GetResourceFromGuid(Guid guid);

        /// <summary>
        /// Add a resource to profinet device
        /// </summary>
        /// <param name="path">full path to resource</param>
        /// <returns>successfully or not</returns>
        IVPItem AddResource(string path);

        /// <summary>
        /// Add a resource to profinet device
        /// </summary>
        /// <param name="path">full path to resource</param>
        /// <param name="hideFromProjectTree">it will be hidden from the project tree</param>
        /// <returns>successfully or not</returns>
        IVPItem AddResource(string path, bool hideFromProjectTree);
    }
}
