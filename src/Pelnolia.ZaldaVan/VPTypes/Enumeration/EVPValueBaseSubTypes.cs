/*
 * Sub-type tags stored as a byte, consecutive from SystemType = 0x00 to DiagnosticBuffer = 0x0C;
 * the byte base caps any new value at 0xFF.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPValueBaseSubTypes : byte
    {

        SystemType = 0x00,
    
        ByteArray = 0x01,
    
        String80 = 0x02,
    
        ValueArray = 0x03,
    
        UShortArray = 0x04,

        FileList = 0x05,

        DeviceInfoArray = 0x06,

        NetworkDeviceArray=0x07,

        RequestInfo = 0x08,

        StatusCallingInfo=0x09,

        MemoryData=0x0A,

        BStackArray=0x0B,

        DiagnosticBuffer=0x0C,
    }
}
