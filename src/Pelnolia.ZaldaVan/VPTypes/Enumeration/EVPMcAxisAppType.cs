/*
 * Axis application types: Unknown = 0xf and SpeedAxis = 0, then 1 and 2 implicitly, so an unset
 * value reads as SpeedAxis.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPMcAxisAppType
    {
        Unknown = 0xf,

        SpeedAxis = 0,

        PositioningAxis,

        ExternalEncoder,
    }
}
