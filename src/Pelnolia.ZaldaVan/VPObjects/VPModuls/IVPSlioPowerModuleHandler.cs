/*
 * Read-only access to a hardware structure and a power module range calculator.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls {
[ComVisible(false)]
    public interface IVPSlioPowerModuleHandler {
        #region Properties
        VPDeviceHardwareStructur HardwareStructur { get; }
        VPSlioPowerModuleRangeCalculator PowerModuleRangeCalculator { get; }
        #endregion
    }
}
