/*
 * Describes a cam configuration element linked to a motion control setup, with a compile call that
 * returns success.
 */
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IVPMcCamConfiguration : IVPElement, IVPExchangeable
    {
        IVPElemS7MotionControlSetup MotionControlSetup { get; set; }

        bool Compile(bool isRecompile);
    }
}
