using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Communication
{
    /// <summary>
    /// Geräteschnittstelle der SPS-Simulation.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDeviceSimulationInterface : IVPDeviceEthernetInterface
    {
    }
}
