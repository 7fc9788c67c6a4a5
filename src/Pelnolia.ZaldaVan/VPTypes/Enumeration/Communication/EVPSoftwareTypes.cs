/*
 * Software release kinds numbered 0 to 2; ProtoTyp = 0 is the default.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPSoftwareTypes
    {
        ProtoTyp = 0x00,

        CustomerVersion = 0x01,

        LaborVersion = 0x02,
    }
}
