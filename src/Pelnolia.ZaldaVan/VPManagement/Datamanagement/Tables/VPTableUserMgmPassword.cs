/*
 * Maps a row of usermgm_password, which a user row references through password_link. It also
 * reports a fixed data context made from the user-management base context and the password
 * sub-context.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle usermgm_password: das Kennwort eines Benutzers.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "usermgm_password")]
    public class VPTableUserMgmPassword : VPDataRow, IVPTableUserMgmPassword
    {
        [Column(Name = "id", IsPrimaryKey = true, IsDbGenerated = true)]
        public int id { get; set; }

        [Column(Name = "user_link")]
        public int user_link { get; set; }

        /// <summary>
        /// Stored as a Binary, which VPDataRowMapping writes as a byte array and reads back into a
        /// new Binary.
        /// </summary>
        [Column(Name = "password")]
        public Binary password { get; set; }

        [Column(Name = "changeable_by_user")]
        public bool changeableByUser { get; set; }

        [Column(Name = "change_by_next_login")]
        public bool changeByNextLogin { get; set; }

        [Column(Name = "expire")]
        public bool expire { get; set; }

        [Column(Name = "t_expiration_date")]
        public long tExpirationDate { get; set; }

        [Column(Name = "t_last_modified")]
        public long tLastModified { get; set; }

        [Column(Name = "version")]
        public int version { get; set; }

        /// <summary>
        /// Computed on every read and carries no ColumnAttribute, so it is neither read from nor
        /// written to the table.
        /// </summary>
        public uint ObjectDataContext => VPAccessorDataContext.MakeContext(VPAccessorDataContext.EVPDataSourceBaseContext.UserManagement,
                                                                            VPAccessorDataContext.EVPDataSourceSubContext.UserPassword);
    }
}
