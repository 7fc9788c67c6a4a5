/*
 * Protocols with consecutive explicit values from VAP = 0x00 to EtherCat = 0x06, so an unset value
 * reads as VAP.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPProtocolTypes
    {
        /// <summary>
        /// Pelnolia access Protocol
        /// </summary>
        VAP = 0x00,
        
        Mpi = 0x01,
        
        TcpIp = 0x02,

        Ftp = 0x03,

        Emulator = 0x04,

        Profinet=0x05,

        EtherCat=0x06,
    }
}
