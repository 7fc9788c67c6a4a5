/*
 * Two password modes with explicit values Read = 0x52 and Write = 0x57; no member is zero.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPPasswordModus
    {
        Read = 0x52, 

        Write = 0x57,
     }
}
