using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Erweiterung für die CpuDevice.OBLogik
    /// </summary>
    [ComVisible(false)]
    public interface IVPCpuObParameters
    {
        /// <summary>
        /// Gets a list of the supported OB's. 
        /// </summary>
        IEnumerable<int> SupportedObs { get; }
    }
}
