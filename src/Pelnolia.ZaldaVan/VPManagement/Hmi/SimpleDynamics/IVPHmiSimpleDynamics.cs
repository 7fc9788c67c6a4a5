using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Hmi.SimpleDynamics
{
    /// <summary>
    /// Global dynamics model of the HTML5 SVG HMI editor.
    /// </summary>
    [ComVisible(false)]
    public interface IVPHmiSimpleDynamics
    {
    }
}
