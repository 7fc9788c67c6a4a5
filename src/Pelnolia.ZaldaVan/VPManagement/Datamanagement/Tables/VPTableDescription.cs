/*
 * Maps a row of the description table. User, account and right rows reach it through their
 * description_link column and load it lazily through VPDataRow.RelatedOne.
 */
using System;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle description: der Beschreibungstext der Benutzer, Konten und Rechte.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "description")]
    public class VPTableDescription : VPDataRow, IVPTableDescription
    {
        /// <summary>
        /// id is the key and guid the global id. VPDataRowMapping picks guid as GuidColumn because
        /// id is an int, not a Guid.
        /// </summary>
        [Column(Name = "id", IsPrimaryKey = true, IsDbGenerated = true)]
        public int id { get; set; }

        [Column(Name = "guid")]
        public Guid guid { get; set; }

        [Column(Name = "default_text")]
        public string default_text { get; set; }

        [Column(Name = "description_tag")]
        public string description_tag { get; set; }

        [Column(Name = "description_tag_id")]
        public int description_tag_id { get; set; }

        [Column(Name = "t_last_modified")]
        public long tLastModified { get; set; }
    }
}
