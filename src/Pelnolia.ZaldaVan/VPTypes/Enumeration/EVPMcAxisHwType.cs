/*
 * Axis hardware kinds numbered implicitly, with Unknown = 0 as the default.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPMcAxisHwType
    {
        Unknown,

        PhysicalAxis,

        VirtualAxis,
    }
}
