/*
 * Gives a creatable result object an int return code and a message.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPDataResultInfo : IVPCreatableResultObject
    {
        string ReturnMessage { get; set; }

        int ReturnCode { get; set; }
    }
}
