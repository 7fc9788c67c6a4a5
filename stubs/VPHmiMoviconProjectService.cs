// Stand-in for the Movicon SCADA server (a third-party HMI product), the global HMI server service that the
// model-view manager holds (IVPModelViewManager.HmiMoviconProjectService). The service interface has no members
// and no job of the program calls it, so the stand-in only fills the place.

using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Hmi.HmiMovicon
{
    /// <summary>
    /// Stand-in for the Movicon SCADA project service.
    /// </summary>
    [ComVisible(false)]
    public class VPHmiMoviconProjectService : IVPHmiMoviconProjectService
    {
    }
}
