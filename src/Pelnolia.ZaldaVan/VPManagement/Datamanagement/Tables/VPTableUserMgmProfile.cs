/*
 * Maps a function-profile row. It lists, lazily by its id, the profile-to-right link rows and the
 * users whose profile_link points at it.
 */
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle usermgm_profile: das Funktionsprofil der Benutzer.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "usermgm_profile")]
    public class VPTableUserMgmProfile : VPTableUserMgmAccount, IVPTableUserMgmProfile
    {
        private IList<IVPTableUserMgmProfile2Right> _rights;
        private IList<IVPTableUserMgmUser> _users;

        /// <summary>
        /// Each list is read once from the row's data source and cached. A profile without a source
        /// gets an empty list.
        /// </summary>
        public IList<IVPTableUserMgmProfile2Right> UserProfile2Rights =>
            Related<VPTableUserMgmProfile2Right, IVPTableUserMgmProfile2Right>(ref _rights, "profile_link", id);

        public IList<IVPTableUserMgmUser> Users => Related<VPTableUserMgmUser, IVPTableUserMgmUser>(ref _users, "profile_link", id);
    }
}
