using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Hmi.HmiDeviceAddFooter
{
    /// <summary>
    /// Fußzeile eines HMI-Geräts.
    /// </summary>
    [ComVisible(false)]
    public interface IVPHmiDeviceFooter
    {
    }
}
