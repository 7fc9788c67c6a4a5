using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    /// <summary>
    /// Aufzählung der möglichen Bustypen.
    /// </summary>
    [ComVisible(false)]
    public enum EVPBusType
    {
        /// <summary>
        /// Calculate as a VBUS.
        /// </summary>
        Vbus,
        /// <summary>
        /// IO calculation with extended properties like diagnostic and socket addressing.
        /// </summary>
        Sliobus,

        /// <summary>
        /// Unknown bus type.
        /// </summary>
        Unknown
    }
}
