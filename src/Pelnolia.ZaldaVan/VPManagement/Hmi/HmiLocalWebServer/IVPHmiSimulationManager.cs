using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Hmi.HmiLocalWebServer
{
    /// <summary>
    /// Manager of the HMI simulation.
    /// </summary>
    [ComVisible(false)]
    public interface IVPHmiSimulationManager
    {
    }
}
