/*
 * Adds a returned Guid and a returned int id to the code-and-message result.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPDataUpdateInfo : IVPDataResultInfo
    {
        Guid ReturnGuid { get; set; }

        int ReturnId { get; set; }
    }
}
