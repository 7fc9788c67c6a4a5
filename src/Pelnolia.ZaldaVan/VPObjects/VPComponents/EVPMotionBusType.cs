using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Aufzählung von MC-Feldbus Typen.
    /// </summary>
    [ComVisible(false)]
    public enum EVPMotionBusType
    {
        /// <summary>
        /// Unknown,
        /// </summary>
        Unknown,

        /// <summary>
        /// EtherCAT
        /// </summary>
        EtherCAT,

        /// <summary>
        /// PROFINET (MC von CpuDevice)
        /// </summary>
        PROFINET,

        /// <summary>
        /// Virtual (Motion Control für Applikationsmodul)
        /// </summary>
        Virtual
    }
}
