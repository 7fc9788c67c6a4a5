using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication
{
    /// <summary>
    /// Enumeration of predefined document types for the DownloadObject-List
    /// </summary>
    [ComVisible(false)]
    public enum EVPDownloadObjectTypes
    {
        /// <summary>
        /// signifies that the DownloadObject contains the compiled PLC-System
        /// </summary>
        PlcProgramFiles,

        /// <summary>
        /// signifies that the DownloadObject contains the hardware configuration
        /// </summary>
        HardwareConfigFiles,

        /// <summary>
        /// signifies that the DownloadObject contains the HMI-System
        /// </summary>
        HmiProgramFiles,

        /// <summary>
        /// signifies that the DownloadObject contains check files
        /// </summary>
        CheckFiles,
    }
}
