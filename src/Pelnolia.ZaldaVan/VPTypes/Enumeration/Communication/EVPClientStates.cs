/*
 * Lists client connection and data-access states as consecutive values from Connecting = 0x00 to
 * ReconnectServer = 0x0A, so an unset value reads as Connecting and every number in that range has
 * a name.
 */
namespace Pelnolia.ZaldaVan.VPTypes.Enumeration.Communication
{
    using System.Runtime.InteropServices;
    
    
    [ComVisibleAttribute(false)]
    public enum EVPClientStates
    {
        Connecting = 0x00,
    
        ConnectingServer = 0x01,
    
        Connect = 0x02,
    
        ConnectServer = 0x03,
    
        Disconnect = 0x04,
    
        CyclicRead = 0x05,
    
        CyclicWrite = 0x06,
    
        SynchronRead = 0x07,
    
        SynchronWrite = 0x08,
    
        Reconnect = 0x09,
    
        ReconnectServer = 0x0A,
    }
}
