/*
 * Exposes a device's HmiWebComponent and HmiWebProject read-only; like the interface beside it, it
 * does not inherit IVPHmiDevice.
 */
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi {
[ComVisible(false)]
    public interface IVPHmiWebDevice {
        #region Properties
        IVPHmiWebComponent HmiWebComponent { get; }
        IVPHmiWebProject HmiWebProject { get; }
        #endregion
    }
}
