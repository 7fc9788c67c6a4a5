/*
 * Serial variant of the PC-side interface: a COM port number, a baud rate and a typed read-only
 * view of the device-side serial interface.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPTypes.BaseTypes;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication {
[ComVisible(false)]
    public interface IVPPcSerialInterface : IVPPcCommunicationInterface {
        #region Properties
        ushort ComPort { get; set; }
        VPBaudrate ComBaudrate { get; set; }
        IVPDeviceSerialInterface SerialDeviceInterface { get; }
        #endregion
    }
}
