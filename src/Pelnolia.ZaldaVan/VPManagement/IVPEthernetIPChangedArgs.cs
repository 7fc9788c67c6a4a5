/*
 * OldIp can only be read. NewIp has a setter, so the receiver can replace the new value.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPEthernetIPChangedArgs
    {
        string OldIp { get; }

        string NewIp { get; set; }
    }
}
