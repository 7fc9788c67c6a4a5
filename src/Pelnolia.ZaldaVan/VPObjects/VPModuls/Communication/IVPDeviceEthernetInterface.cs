/*
 * Ethernet variant of the device-side interface: IP address, subnet mask, slot, optional router
 * address, and user and password strings.
 */
using System.Net;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
[ComVisible(false)]
    public interface IVPDeviceEthernetInterface : IVPDeviceCommunicationInterface {
        #region Properties
        IPAddress IpAddress { get; set; }
        /// <summary>
        /// A second, text form of the IP address; both forms have setters.
        /// </summary>
        string IpAddressAsString { get; set; }
        IPAddress SubnetMask { get; set; }
        byte SlotNumber { get; set; }
        bool UseRouter { get; set; }
        IPAddress IpAddressRouter { get; set; }
        string User { get; set; }
        string Password { get; set; }
        #endregion
    }
}
