using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Aufzählung der Zustände für den S7-Communications-Slave
    /// </summary>
    [ComVisible(false)]
    public enum EVPComSlaveState
    {
        Unknown = 0,

        Init = 1,

        PreOp = 2,

        BootStrap = 3,

        SafeOp = 4,

        /// <summary>
        /// No member has value 5, 6 or 7; casting those yields unnamed values.
        /// </summary>
        Operational = 8,
        
        NoProjected = 255
    }
}
