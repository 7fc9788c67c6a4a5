/*
 * Device states as single-bit values 0x01 to 0x20, plus Ok = 0x30, which carries the StateReading
 * and Error bits together; no member equals zero.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;

    [ComVisibleAttribute(false)]
    public enum EVPDeviceStates
    {
        Offline = 0x01,
        
        Online = 0x02,
        
        Stop = 0x04,
        
        Run = 0x08,

        StateReading=0x10,

        Error=0x20,

        Ok=0x30,
    }
}
