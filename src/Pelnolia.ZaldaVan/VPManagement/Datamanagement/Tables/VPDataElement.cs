/*
 * Maps a row of the element table: the inherited shared columns plus the writing context, a parent
 * link, and the classification and data-template columns of the component row, but without its
 * catalog, order-number and version columns.
 */
using System;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle element: Items (Lösung, Projekt, Dokumente) und Elemente.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "element")]
    public class VPDataElement : VPDataContent, IVPDataElement
    {
        /// <summary>
        /// Der Basis-Kontext (VPAccessorDataContext.EVPDataSourceBaseContext), in dem die Zeile geschrieben wurde.
        /// </summary>
        [Column(Name = "context")]
        public int Context { get; set; }

        /// <summary>
        /// Parent is a plain integer column; no relation to another row is mapped here.
        /// </summary>
        [Column(Name = "parent")]
        public int Parent { get; set; }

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

        [Column(Name = "sort")]
        public string Sort { get; set; }

        [Column(Name = "data_template_link")]
        public int DataTemplateLink { get; set; }

        [Column(Name = "data_template_guid")]
        public Guid DataTemplateGuid { get; set; }

        /// <summary>
        /// Named GroupId here but GroupID on the component row, although both map to
        /// data_template_group_id.
        /// </summary>
        [Column(Name = "data_template_group_id")]
        public Guid DataTemplateGroupId { get; set; }
    }
}
