using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    /// <summary>
    /// Kennzeichnet ein CPU-Gerät des Systems SLIO.
    /// </summary>
    [ComVisible(false)]
    public interface IVPCpuSlioDevice : IVPCpuDevice
    {
    }
}
