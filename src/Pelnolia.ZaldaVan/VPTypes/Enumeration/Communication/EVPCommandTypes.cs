/*
 * Names five device commands with explicit values 0x00 to 0x04; Stop = 0 is the default value of
 * the type.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPCommandTypes
    {    
        Stop = 0x00,
    
        HotRestart = 0x01,
    
        ColdRestart = 0x02,
    
        MemoryReset = 0x03,
    
        CopyRamToRom = 0x04,
    }
}
