/*
 * Tells a directory entry from a file; Directory = 0 is the default.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPFileKinds
    {
        Directory = 0x00,
        
        File = 0x01,
    }
}
