/*
 * Security role account adding its role-to-right links and the users that belong to it.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableUserMgmSecurityRole : IVPTableUserMgmAccount, IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        IList<IVPTableUserMgmRole2Right> UserRole2Rights { get; }

        IList<IVPTableUserMgmUser> Users { get; }
    }
}
