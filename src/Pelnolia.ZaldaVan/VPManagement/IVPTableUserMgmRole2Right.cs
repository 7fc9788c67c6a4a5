/*
 * Link row joining a role and a right through int keys, with both related rows read-only.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableUserMgmRole2Right : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        int id { get; set; }

        int right_link { get; set; }

        int role_link { get; set; }

        long tLastModified { get; set; }
        
        /// <summary>
        /// Read-only related rows for right_link and role_link.
        /// </summary>
        IVPTableUserMgmRight tblPelnoliaUserMgmRight { get; }

        IVPTableUserMgmSecurityRole tblPelnoliaUserMgmSecurityRole { get; }
    }
}
