/*
 * Categories of file content numbered 0 to 3, with Firmware = 0 as the default.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPFileTypes
    {
        Firmware = 0x00,
        
        Fpga = 0x01,
        
        PlcPrograms = 0x02,
        
        HmiFiles = 0x03,
    }
}
