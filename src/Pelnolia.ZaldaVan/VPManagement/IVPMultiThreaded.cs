using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Kennzeichnet Objekte, die über VPMultiThreadedExtensions Aufgaben im VPThreadProvider starten.
    /// </summary>
    [ComVisible(false)]
    public interface IVPMultiThreaded
    {
    }
}
