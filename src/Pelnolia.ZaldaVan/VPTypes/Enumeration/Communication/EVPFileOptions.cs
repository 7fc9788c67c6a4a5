/*
 * Write modes for a file; Append = 0 is what an unset value means.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPFileOptions
    {
        Append = 0x00, 

        Override= 0x01, 
        
        New = 0x02,
    }
}
