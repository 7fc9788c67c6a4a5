/*
 * Right row with an int id, a Guid, a name, a short type and an int description link. It also
 * exposes the profile and role link rows that point to it.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableUserMgmRight : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        int description_link { get; set; }

        Guid guid { get; set; }

        int id { get; set; }

        string name { get; set; }

        long tLastModified { get; set; }

        short type { get; set; }

        IVPTableDescription Description { get; set; }

        /// <summary>
        /// Read-only lists from both sides of the profile and role links.
        /// </summary>
        IList<IVPTableUserMgmProfile2Right> tblPelnoliaUserMgmProfile2Rights { get; }

        IList<IVPTableUserMgmRole2Right> tblPelnoliaUserMgmRole2Rights { get; }
    }
}
