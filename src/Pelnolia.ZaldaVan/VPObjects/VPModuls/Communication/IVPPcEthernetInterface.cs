/*
 * Ethernet variant of the PC-side interface: the network adapter in use, a uint port, and a typed
 * read-only view of the device-side Ethernet interface.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
[ComVisible(false)]
    public interface IVPPcEthernetInterface : IVPPcCommunicationInterface {
        #region Properties
        VPAdapterItem ActiveNetworkAdapter { get; set; }
        uint EthernetPort { get; set; }
        IVPDeviceEthernetInterface EthernetDeviceInterface { get; }
        #endregion
    }
}
