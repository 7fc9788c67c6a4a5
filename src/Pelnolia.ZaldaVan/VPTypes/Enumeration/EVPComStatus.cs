namespace Pelnolia.ZaldaVan.VPTypes.Enumeration
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Online/offline status of the communication with a device.
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum EVPComStatus
    {
        Offline = 0,
        Online = 1,
    }
}
