/*
 * Maps a row of the component table onto properties by column attribute; the key, id, name, owner
 * and description columns are inherited, and the ones here classify the entry and tie it to a data
 * template.
 */
using System;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle component: Geräte (Module) und Komponenten.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "component")]
    public class VPDataComponent : VPDataContent, IVPDataComponent
    {
        /// <summary>
        /// Der Basis-Kontext (VPAccessorDataContext.EVPDataSourceBaseContext), in dem die Zeile geschrieben wurde.
        /// </summary>
        [Column(Name = "context")]
        public int Context { get; set; }

        [Column(Name = "base_type")]
        public string Basetype { get; set; }

        [Column(Name = "type")]
        public string Type { get; set; }

        [Column(Name = "category")]
        public string Category { get; set; }

        [Column(Name = "class")]
        public string Class { get; set; }

        [Column(Name = "group")]
        public string Group { get; set; }

        /// <summary>
        /// Stored as text, so any ordering by this column compares strings, putting "10" before
        /// "9".
        /// </summary>
        [Column(Name = "sort")]
        public string Sort { get; set; }

        [Column(Name = "catalog_id")]
        public string CatalogId { get; set; }

        /// <summary>
        /// Mapped to the column order_no, although the property is named Order.
        /// </summary>
        [Column(Name = "order_no")]
        public string Order { get; set; }

        [Column(Name = "version")]
        public string Version { get; set; }

        /// <summary>
        /// The data template is referenced three ways, in separate columns: by integer link, by
        /// Guid and by group Guid.
        /// </summary>
        [Column(Name = "data_template_link")]
        public int DataTemplateLink { get; set; }

        [Column(Name = "data_template_guid")]
        public Guid DataTemplateGuid { get; set; }

        [Column(Name = "data_template_group_id")]
        public Guid DataTemplateGroupID { get; set; }
    }
}
