using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.MotionControl
{
    /// <summary>
    /// Acyclic communication configuration of a drive (IVPComConfiguration.AcyclicComConfiguration).
    /// </summary>
    [ComVisible(false)]
    public interface IVPAcyclicComConfiguration
    {
    }
}
