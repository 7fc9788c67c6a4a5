/*
 * Maps one row of the template_item table, which links a template to a component and an element
 * through their integer links.
 */
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle template_item: eine Komponente (bzw. ein Element) einer Gerätevorlage.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "template_item")]
    public class VPDataTemplateItem : VPDataRow, IVPDataTemplateItem
    {
        /// <summary>
        /// The database assigns this key. VPDataRowMapping records link as KeyColumn, so the Link
        /// of a read argument filters on it.
        /// </summary>
        [Column(Name = "link", IsPrimaryKey = true, IsDbGenerated = true)]
        public int DataLink { get; set; }

        [Column(Name = "template_data_link")]
        public int TemplateDataLink { get; set; }

        [Column(Name = "component_data_link")]
        public int ComponentDataLink { get; set; }

        [Column(Name = "element_data_link")]
        public int ElementDataLink { get; set; }
    }
}
