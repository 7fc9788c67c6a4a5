using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Baut die Schnittstellenbeziehung von Applications-Achsen zu möglichen Geräteachsen auf.
    /// </summary>
    [ComVisible(false)]
    public interface IVPPhysicalMotionControlAxis
    {
        #region public properties

        /// <summary>
        /// Gets the PhysicalMotionControlAxisType.
        /// </summary>
        EVPMcAxisPhysicalType PhysicalMotionControlAxisType { get; set; }

        /// <summary>
        /// Gets the axis relative device.
        /// </summary>
        IVPDevice AxisDevice { get; }

        /// <summary>
        /// Gets the MotionControl-Mapping.
        /// </summary>
        IVPElemS7MotionControlMapping MotionControlMapping { get; }

        /// <summary>
        /// Device specific behaviour. 3rd-Party Feldbus might have this element.
        /// </summary>
        IVPMcDeviceDefinition DeviceDefinition { get; }

        #endregion

        #region public methods

        /// <summary>
        /// Prüft ob die Motion-Control Konfiguration vorhanden und konsistent ist.
        /// </summary>
        /// <returns></returns>
        bool CheckMotionControlMapping();

        /// <summary>
        /// Setzt das Default-Mapping ein.
        /// </summary>
        /// <returns></returns>
        bool MapMotionControlDefaultMapping();

        #endregion
    }
}
