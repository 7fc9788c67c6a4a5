/*
 * Password row keyed by int id and user_link. It holds the password as binary bytes, plus expiry
 * and change flags, a version and long stamps.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Runtime.InteropServices;

    using global::System.Data.Linq;

    [ComVisible(false)]
    public interface IVPTableUserMgmPassword : IVPCreatableMappingObject, IVPWriteableObject, IVPReadableObject
    {
        bool changeableByUser { get; set; }

        bool changeByNextLogin { get; set; }

        bool expire { get; set; }

        int id { get; set; }

        /// <summary>
        /// Read-only uint, the same type GetTableContext returns.
        /// </summary>
        uint ObjectDataContext { get; }

        /// <summary>
        /// Stored as System.Data.Linq.Binary, while the user interface exposes a string.
        /// </summary>
        Binary password { get; set; }

        /// <summary>
        /// Expiration is a long, unlike the DateTime on the user interface.
        /// </summary>
        long tExpirationDate { get; set; }

        long tLastModified { get; set; }

        int user_link { get; set; }

        int version { get; set; }
    }
}
