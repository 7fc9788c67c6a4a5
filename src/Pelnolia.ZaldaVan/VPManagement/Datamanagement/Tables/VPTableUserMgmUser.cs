/*
 * Maps a user row and resolves its password, function profile, security role and description
 * lazily. Each one goes through its own *_link column and VPDataRow.RelatedOne. Every navigation
 * property caches the row it finds in a private field. Its setter replaces only that cached row
 * and leaves the link column, and so what the table holds, unchanged.
 */
using System;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle usermgm_user: ein Benutzer mit Kennwort, Funktionsprofil und Sicherheitsrolle.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "usermgm_user")]
    public class VPTableUserMgmUser : VPDataRow, IVPTableUserMgmUser
    {
        #region Member

        /// <summary>
        /// In these cache fields, null means not loaded yet or not found; in both cases the next
        /// read queries again.
        /// </summary>
        private IVPTableUserMgmPassword _password;
        private IVPTableUserMgmAccount _functionRole;
        private IVPTableUserMgmAccount _securityRole;
        private IVPTableDescription _description;

        #endregion

        #region Properties

        [Column(Name = "id", IsPrimaryKey = true, IsDbGenerated = true)]
        public int id { get; set; }

        [Column(Name = "guid")]
        public Guid guid { get; set; }

        [Column(Name = "name")]
        public string name { get; set; }

        [Column(Name = "full_name")]
        public string full_name { get; set; }

        [Column(Name = "personal_number")]
        public string personal_number { get; set; }

        [Column(Name = "b_deleted")]
        public short bDeleted { get; set; }

        [Column(Name = "description_link")]
        public int description_link { get; set; }

        [Column(Name = "password_link")]
        public int password_link { get; set; }

        [Column(Name = "profile_link")]
        public int profile_link { get; set; }

        [Column(Name = "security_link")]
        public int security_link { get; set; }

        [Column(Name = "t_created")]
        public long tCreated { get; set; }

        [Column(Name = "t_deleted")]
        public long tDeleted { get; set; }

        [Column(Name = "t_last_modified")]
        public long tLastModified { get; set; }

        public IVPTableUserMgmPassword UserPassword
        {
            // The password row is found by password_link against the id key of
            // VPTableUserMgmPassword. A link of 0 or less yields null.
            get { return RelatedOne<VPTableUserMgmPassword, IVPTableUserMgmPassword>(ref _password, password_link); }
            set { _password = value; }
        }

        /// <summary>
        /// Das Funktionsprofil (IVPTableUserMgmProfile) des Benutzers.
        /// </summary>
        public IVPTableUserMgmAccount UserFunctionRole
        {
            // Typed as the shared account interface but loaded as VPTableUserMgmProfile, the row
            // class mapped to usermgm_profile. The result therefore also implements
            // IVPTableUserMgmProfile.
            get { return RelatedOne<VPTableUserMgmProfile, IVPTableUserMgmAccount>(ref _functionRole, profile_link); }
            set { _functionRole = value; }
        }

        /// <summary>
        /// Die Sicherheitsrolle (IVPTableUserMgmSecurityRole) des Benutzers.
        /// </summary>
        public IVPTableUserMgmAccount UserSecurityRole
        {
            // Likewise loaded as VPTableUserMgmSecurityRole through security_link.
            get { return RelatedOne<VPTableUserMgmSecurityRole, IVPTableUserMgmAccount>(ref _securityRole, security_link); }
            set { _securityRole = value; }
        }

        public IVPTableDescription Description
        {
            get { return RelatedOne<VPTableDescription, IVPTableDescription>(ref _description, description_link); }
            set { _description = value; }
        }

        #endregion
    }
}
