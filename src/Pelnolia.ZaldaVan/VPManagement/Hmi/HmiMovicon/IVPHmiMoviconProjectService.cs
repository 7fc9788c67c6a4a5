using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Hmi.HmiMovicon
{
    /// <summary>
    /// Global HMI server service (HMI Movicon SCADA project).
    /// </summary>
    [ComVisible(false)]
    public interface IVPHmiMoviconProjectService
    {
    }
}
