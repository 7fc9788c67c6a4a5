/*
 * Domain user view over the user tables. It exposes a description, names, a Guid id and an int
 * link, and flattens the password fields: a string password, flags, a version and a DateTime
 * expiry. It also holds the function and security accounts.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public interface IVPUser : IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        IVPDescriptionInfo Description { get; set; }

        string FullName { get; set; }

        Guid Id { get; set; }

        /// <summary>
        /// IsDeleted can only be read.
        /// </summary>
        bool IsDeleted { get; }

        int Link { get; set; }

        string Name { get; set; }

        /// <summary>
        /// A string here, while the password table stores Binary.
        /// </summary>
        string Password { get; set; }

        bool PasswordChangeableByUser { get; set; }

        bool PasswordChangeByNextLogin { get; set; }

        /// <summary>
        /// A DateTime here, while the password table uses a long.
        /// </summary>
        DateTime PasswordExpirationDate { get; set; }

        bool PasswordExpire { get; set; }

        int PasswordVersion { get; set; }

        string PersonalNumber { get; set; }

        /// <summary>
        /// Adds no requirement, since every class inherits a public ToString from object that
        /// satisfies it.
        /// </summary>
        string ToString();

        IVPUserAccount UserFunctionAccount { get; set; }

        IVPUserAccount UserSecurityAccount { get; set; }
    }
}
