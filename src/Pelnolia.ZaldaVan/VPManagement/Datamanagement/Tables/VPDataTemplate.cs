/*
 * Maps a row of the template table. It extends the component row with the template_* columns,
 * which VPDataManagement.WriteObject fills from the object's data values whenever the content row
 * type is VPDataTemplate.
 */
using System;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle template: Gerätevorlagen des Katalogs; ihre Komponenten nennt die Tabelle template_item.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "template")]
    public class VPDataTemplate : VPDataComponent, IVPDataTemplate
    {
        [Column(Name = "template_id")]
        public Guid TemplateID { get; set; }

        /// <summary>
        /// Template rows name this column template_data_link. VPDataRowMapping.Conditions falls
        /// back to this name when a table has no data_template_link. WriteObject fills it from the
        /// data value template_link, not from DataTemplateLink.
        /// </summary>
        [Column(Name = "template_data_link")]
        public int TemplateDataLink { get; set; }

        [Column(Name = "template_owner")]
        public int TemplateOwner { get; set; }

        [Column(Name = "template_name")]
        public string TemplateName { get; set; }

        [Column(Name = "template_timestamp")]
        public long TemplateTimeStamp { get; set; }

        [Column(Name = "template_info_id")]
        public Guid TemplateInfoId { get; set; }

        [Column(Name = "template_info_link")]
        public int TemplateInfoLink { get; set; }

        [Column(Name = "template_info_tag")]
        public string TemplateInfoTag { get; set; }

        [Column(Name = "template_info_tag_id")]
        public int TemplateInfoTagId { get; set; }

        [Column(Name = "template_info_text")]
        public string TemplateInfoText { get; set; }
    }
}
