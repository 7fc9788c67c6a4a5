/*
 * Value access kinds numbered 0 to 3; an unset value is Function, not the member named Default.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPValueTypes
    {
    
        Function = 0x00,
    
        CyclAccess = 0x01,
    
        Ro = 0x02,
    
        Default = 0x03,
    }
}
