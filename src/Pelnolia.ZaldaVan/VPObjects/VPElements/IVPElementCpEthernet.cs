using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using System.Collections.Generic;
using System.Net;
using Pelnolia.ZaldaVan.VPManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    /// <summary>
    /// Event for ChangeTimeSpan if hardwareconfiguration has ip changed argument
    /// </summary>
    /// <param name="sender">sender</param>
    /// <param name="args">hardwareconfiguration has ip changed argument</param>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void VPIPChangedDelegate(object sender, IVPEthernetIPChangedArgs args);
    
    /// <summary>
    /// Base of CPU and CP
    /// Needed to split those for following reasons:
    /// * DeviceConfig-Management -> may provide abilty to:
    ///   * backup/restore - CP(load separated CPUData)
    ///   * load different CPUs (eg CPXXXs including different default-props)
    /// * ProgrammIf
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPElementCpEthernet : IVPDeviceEthernetInterface, IVPS7NetworkPropertiesHolder, IVPElement
    {
        /// <summary>
        /// Get/Set IpAddress
        /// </summary>
        IPAddress IpAddressCp { get; set; }

        /// <summary>
        /// Get/Set SubnetMask
        /// </summary>
        IPAddress SubNetMaskCp { get; set; }

        bool UseIpProtocoll { get; set; }

        /// <summary>
        /// Represents for PgOperationOnly, eg CP1605
        /// </summary>
        bool ForPgOpOnly { get; set; }

        /// <summary>
        /// This is a settable ICollection, so the whole set of connected devices can be replaced as
        /// well as edited in place; several devices may share one interface.
        /// </summary>
        ICollection<IVPDevice> ConnectedDevices { get; set; }

        /// <summary>
        /// For Ip-Change-Listener / Requirements (e.g. PFCE)
        /// </summary>
        event VPIPChangedDelegate IPChanged;
    }
}
