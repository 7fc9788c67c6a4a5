/*
 * Names three memory locations for a file, with Flash = 0 as the default.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPFileLocations
    {
        Flash = 0x00,
        
        Ram = 0x01,
        
        Rom = 0x02,
    }
}
