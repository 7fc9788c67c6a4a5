using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication
{
    /// <summary>
    /// PC-Schnittstelle zur SPS-Simulation.
    /// </summary>
    [ComVisible(false)]
    public interface IVPPcSimulationInterface : IVPPcEthernetInterface
    {
    }
}
