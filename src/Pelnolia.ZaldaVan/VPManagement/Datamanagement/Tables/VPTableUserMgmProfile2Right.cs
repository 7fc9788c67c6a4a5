/*
 * Maps one link between a profile and a right, and resolves both ends lazily by their link columns
 * through VPDataRow.RelatedOne.
 */
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle usermgm_profile2right: ein Recht eines Profils.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "usermgm_profile2right")]
    public class VPTableUserMgmProfile2Right : VPDataRow, IVPTableUserMgmProfile2Right
    {
        private IVPTableUserMgmProfile _profile;
        private IVPTableUserMgmRight _right;

        [Column(Name = "id", IsPrimaryKey = true, IsDbGenerated = true)]
        public int id { get; set; }

        [Column(Name = "profile_link")]
        public int profile_link { get; set; }

        [Column(Name = "right_link")]
        public int right_link { get; set; }

        [Column(Name = "t_last_modified")]
        public long tLastModified { get; set; }

        /// <summary>
        /// Each end is looked up by the key column of the target table and cached. A link of 0
        /// gives null. While the field is still null, every read queries again.
        /// </summary>
        public IVPTableUserMgmProfile tblPelnoliaUserMgmProfile => RelatedOne<VPTableUserMgmProfile, IVPTableUserMgmProfile>(ref _profile, profile_link);

        public IVPTableUserMgmRight tblPelnoliaUserMgmRight => RelatedOne<VPTableUserMgmRight, IVPTableUserMgmRight>(ref _right, right_link);
    }
}
