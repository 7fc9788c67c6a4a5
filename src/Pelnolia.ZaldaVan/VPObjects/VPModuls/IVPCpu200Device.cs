using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    /// <summary>
    /// Kennzeichnet ein CPU-Gerät des Systems 200V.
    /// </summary>
    [ComVisible(false)]
    public interface IVPCpu200Device : IVPCpuDevice
    {
    }
}
