/*
 * User row with names, a personal number and a Guid. It holds int links to the description,
 * password, profile and security role, settable related rows for each, and long created, deleted
 * and modified stamps.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPTableUserMgmUser : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        /// <summary>
        /// The deletion flag is a short, paired with the tDeleted stamp.
        /// </summary>
        short bDeleted { get; set; }

        int description_link { get; set; }

        string full_name { get; set; }

        Guid guid { get; set; }

        int id { get; set; }

        string name { get; set; }

        /// <summary>
        /// Each int link has a matching related-row property below.
        /// </summary>
        int password_link { get; set; }

        string personal_number { get; set; }

        int profile_link { get; set; }

        int security_link { get; set; }

        IVPTableUserMgmPassword UserPassword { get; set; }

        /// <summary>
        /// The profile and the security role are both typed as the base account interface.
        /// </summary>
        IVPTableUserMgmAccount UserFunctionRole { get; set; }

        IVPTableUserMgmAccount UserSecurityRole { get; set; }

        IVPTableDescription Description { get; set; }

        long tCreated { get; set; }

        long tDeleted { get; set; }

        long tLastModified { get; set; }
    }
}
