/*
 * Port kinds with Unknown = 0 as default; values run 0x00 to 0x05 in declaration order except
 * NetLinkPro = 0x07, and 0x06 has no name.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPPortTypes
    {
        Unknown = 0x00,
        
        Com = 0x01,
        
        Ethernet = 0x02,
        
        NetLink = 0x03,

        NetLinkPro=0x07,

        SimatecNet=0x04,

        Emulator = 0x05,
    }
}
