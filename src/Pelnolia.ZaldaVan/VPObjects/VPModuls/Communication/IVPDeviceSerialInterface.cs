/*
 * Serial variant of the device-side interface, adding three ushort addresses: PgMpiAddress,
 * MpiAddress and HighestMpiAddress.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
[ComVisible(false)]
    public interface IVPDeviceSerialInterface : IVPDeviceCommunicationInterface {
        #region Properties
        ushort PgMpiAddress { get; set; }
        ushort MpiAddress { get; set; }
        ushort HighestMpiAddress { get; set; }
        #endregion
    }
}
