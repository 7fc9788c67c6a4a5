/*
 * Base account row with an int id, a Guid, a name and a long stamp. The profile and security role
 * interfaces extend it.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableUserMgmAccount : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        /// <summary>
        /// description_link holds the int key, and Description holds the related row.
        /// </summary>
        int description_link { get; set; }

        Guid guid { get; set; }

        int id { get; set; }

        string name { get; set; }

        IVPTableDescription Description { get; set; }

        long tLastModified { get; set; }
    }
}
