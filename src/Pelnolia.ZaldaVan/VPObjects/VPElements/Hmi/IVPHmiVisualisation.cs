/*
 * Describes a visualisation element that can execute commands and exposes displays through two
 * sequences, HmiDisplays and AllHmiDisplays.
 */
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPHmiVisualisation : IVPElement, IVPExchangeable, IVPCommandExecuter
    {
        IEnumerable<IVPHmiDisplay> HmiDisplays { get; }

        /// <summary>
        /// Kept separate from HmiDisplays, and IVPHmiDisplay has its own HmiDisplays, so displays
        /// can nest.
        /// </summary>
        IEnumerable<IVPHmiDisplay> AllHmiDisplays { get; }
    }
}
