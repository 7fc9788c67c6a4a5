/*
 * Clock reading modes: Start = 0, Stop = 1 and OneTime = 2, with Start as the default value.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPReadClockKinds
    {
        Start = 0x00,
        
        Stop = 0x01,
        
        OneTime = 0x02,
    }
}
