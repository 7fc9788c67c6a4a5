/*
 * Maps a security-role row. It lists, lazily by its id, its role-to-right link rows and the users
 * that point at it.
 */
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle usermgm_security_role: die Sicherheitsrolle der Benutzer.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "usermgm_security_role")]
    public class VPTableUserMgmSecurityRole : VPTableUserMgmAccount, IVPTableUserMgmSecurityRole
    {
        private IList<IVPTableUserMgmRole2Right> _rights;
        private IList<IVPTableUserMgmUser> _users;

        public IList<IVPTableUserMgmRole2Right> UserRole2Rights =>
            Related<VPTableUserMgmRole2Right, IVPTableUserMgmRole2Right>(ref _rights, "role_link", id);

        /// <summary>
        /// Users are matched on security_link here, while profiles match on profile_link. Both
        /// lists are keyed by the same inherited id column.
        /// </summary>
        public IList<IVPTableUserMgmUser> Users => Related<VPTableUserMgmUser, IVPTableUserMgmUser>(ref _users, "security_link", id);
    }
}
