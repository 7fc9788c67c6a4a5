using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements.MotionControl
{
    /// <summary>
    /// Configuration of a motion control axis (IVPElemS7MotionControlSetup.GetAxisConfiguration).
    /// </summary>
    [ComVisible(false)]
    public interface IVPMcAxisConfigurationProperty
    {
    }
}
