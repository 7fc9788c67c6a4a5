/*
 * Maps a right row and navigates lazily from it: to its description through description_link, and
 * to the profile and role link rows whose right_link equals this right's id. Each navigation reads
 * from the row's data source once and caches the result in a field.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle usermgm_right: ein Recht; die Id ist der Wert von EVPUserRightPermissionIdents.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "usermgm_right")]
    public class VPTableUserMgmRight : VPDataRow, IVPTableUserMgmRight
    {
        #region Member

        private IVPTableDescription _description;
        private IList<IVPTableUserMgmProfile2Right> _profiles;
        private IList<IVPTableUserMgmRole2Right> _roles;

        #endregion

        #region Properties

        [Column(Name = "id", IsPrimaryKey = true, IsDbGenerated = true)]
        public int id { get; set; }

        [Column(Name = "guid")]
        public Guid guid { get; set; }

        [Column(Name = "name")]
        public string name { get; set; }

        /// <summary>
        /// type is a short column. A value read as another integer type is converted by
        /// VPDataRowMapping.SetValue through Convert.ChangeType.
        /// </summary>
        [Column(Name = "type")]
        public short type { get; set; }

        [Column(Name = "description_link")]
        public int description_link { get; set; }

        [Column(Name = "t_last_modified")]
        public long tLastModified { get; set; }

        public IVPTableDescription Description
        {
            get { return RelatedOne<VPTableDescription, IVPTableDescription>(ref _description, description_link); }
            set { _description = value; }
        }

        /// <summary>
        /// Related caches the first result, even an empty list. Link rows added afterwards do not
        /// appear until a new row object is read.
        /// </summary>
        public IList<IVPTableUserMgmProfile2Right> tblPelnoliaUserMgmProfile2Rights =>
            Related<VPTableUserMgmProfile2Right, IVPTableUserMgmProfile2Right>(ref _profiles, "right_link", id);

        public IList<IVPTableUserMgmRole2Right> tblPelnoliaUserMgmRole2Rights =>
            Related<VPTableUserMgmRole2Right, IVPTableUserMgmRole2Right>(ref _roles, "right_link", id);

        #endregion
    }
}
