/*
 * Profile account adding the profile-to-right links and the users that belong to it.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableUserMgmProfile : IVPTableUserMgmAccount, IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        IList<IVPTableUserMgmProfile2Right> UserProfile2Rights { get; }

        IList<IVPTableUserMgmUser> Users { get; }
    }
}
