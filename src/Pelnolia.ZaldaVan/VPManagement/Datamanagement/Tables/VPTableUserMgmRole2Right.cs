/*
 * Maps one link between a security role and a right, and resolves each end lazily by its link
 * column.
 */
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle usermgm_role2right: ein Recht einer Sicherheitsrolle.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "usermgm_role2right")]
    public class VPTableUserMgmRole2Right : VPDataRow, IVPTableUserMgmRole2Right
    {
        private IVPTableUserMgmSecurityRole _role;
        private IVPTableUserMgmRight _right;

        [Column(Name = "id", IsPrimaryKey = true, IsDbGenerated = true)]
        public int id { get; set; }

        [Column(Name = "role_link")]
        public int role_link { get; set; }

        [Column(Name = "right_link")]
        public int right_link { get; set; }

        [Column(Name = "t_last_modified")]
        public long tLastModified { get; set; }

        /// <summary>
        /// RelatedOne looks the right up by id, the key column of VPTableUserMgmRight, so
        /// right_link must hold that id. A value of 0 leaves the property null.
        /// </summary>
        public IVPTableUserMgmRight tblPelnoliaUserMgmRight => RelatedOne<VPTableUserMgmRight, IVPTableUserMgmRight>(ref _right, right_link);

        public IVPTableUserMgmSecurityRole tblPelnoliaUserMgmSecurityRole => RelatedOne<VPTableUserMgmSecurityRole, IVPTableUserMgmSecurityRole>(ref _role, role_link);
    }
}
