/*
 * Axis categories numbered 0 to 4 from VirtualSpeedAxis, each later member taking the previous
 * value plus one.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPMcAxisGeneralType
    {
        VirtualSpeedAxis=0,

        VirtualPositioningAxis,

        SpeedAxis,

        PositioningAxis,

        ExternalEncoder,
    }
}
