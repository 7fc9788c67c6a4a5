using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Marker for power related components.
    /// </summary>
    [ComVisible(false)]
    public interface IVPComponentPowerConsumption
    {
        /// <summary>
        /// Gets the current demand.
        /// </summary>
        int CurrentDemand { get; }
    }
}
