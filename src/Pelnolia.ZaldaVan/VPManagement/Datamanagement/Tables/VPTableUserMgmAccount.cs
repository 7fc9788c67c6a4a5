/*
 * Holds the columns shared by profile and security-role rows. It has no TableAttribute, so each
 * subclass supplies its own table and picks up these columns through reflection over its public
 * properties.
 */
using System;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Die gemeinsamen Spalten der Benutzerkonten (Profil und Sicherheitsrolle).
    /// </summary>
    [ComVisible(false)]
    public abstract class VPTableUserMgmAccount : VPDataRow, IVPTableUserMgmAccount
    {
        #region Member

        private IVPTableDescription _description;

        #endregion

        #region Properties

        [Column(Name = "id", IsPrimaryKey = true, IsDbGenerated = true)]
        public int id { get; set; }

        [Column(Name = "guid")]
        public Guid guid { get; set; }

        [Column(Name = "name")]
        public string name { get; set; }

        [Column(Name = "description_link")]
        public int description_link { get; set; }

        [Column(Name = "t_last_modified")]
        public long tLastModified { get; set; }

        public IVPTableDescription Description
        {
            // Reads the description row by description_link on first access and keeps it. A link
            // of 0 or less, or a row without a data source, yields null. The setter replaces only
            // the cached row, not description_link.
            get { return RelatedOne<VPTableDescription, IVPTableDescription>(ref _description, description_link); }
            set { _description = value; }
        }

        #endregion
    }
}
