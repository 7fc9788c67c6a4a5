/*
 * Abstract base of the table row classes, holding the columns that the component, element and
 * parameter rows share; each subclass adds its table attribute and its own columns.
 */
using System;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Die gemeinsamen Spalten der Inhaltszeilen: Schlüssel, Id, Name, Besitzer, Zeitstempel und die Beschreibung.
    /// </summary>
    [ComVisible(false)]
    public abstract class VPDataContent : VPDataRow, IVPDataContent, IVPDescriptionInfo
    {
        #region IVPDataContent

        /// <summary>
        /// The database generates this primary key on insert, so it stays 0 until the row is
        /// submitted; parameter items point back to it through their owner_link column.
        /// </summary>
        [Column(Name = "link", IsPrimaryKey = true, IsDbGenerated = true)]
        public int DataLink { get; set; }

        [Column(Name = "id")]
        public Guid Id { get; set; }

        [Column(Name = "name")]
        public string Name { get; set; }

        [Column(Name = "owner_link")]
        public int OwnerLink { get; set; }

        [Column(Name = "timestamp")]
        public long Timestamp { get; set; }

        #endregion

        #region IVPDescriptionInfo

        [Column(Name = "info_id")]
        public Guid InfoId { get; set; }

        [Column(Name = "info_link")]
        public int InfoLink { get; set; }

        [Column(Name = "info_tag")]
        public string InfoTag { get; set; }

        [Column(Name = "info_tag_id")]
        public int InfoTagId { get; set; }

        [Column(Name = "info_text")]
        public string InfoText { get; set; }

        [Column(Name = "info_modification")]
        public DateTime InfoModification { get; set; }

        #endregion
    }
}
