using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    /// <summary>
    /// Kennzeichnet ein SLIO-Gerät mit Feldbus-Koppler.
    /// </summary>
    [ComVisible(false)]
    public interface IVPCouplerSlioDevice : IVPDevice
    {
    }
}
