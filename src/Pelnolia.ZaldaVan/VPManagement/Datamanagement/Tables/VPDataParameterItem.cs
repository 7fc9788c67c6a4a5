/*
 * Maps a row of the parameter_item table onto properties, each tied to one column by its
 * ColumnAttribute name, and inherits its other members from VPDataContent.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle parameter_item: ein Unterwert einer Konfiguration.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "parameter_item")]
    public class VPDataParameterItem : VPDataContent, IVPDataParameterItem
    {
        [Column(Name = "type")]
        public string Type { get; set; }

        [Column(Name = "value_type")]
        public VPDataConvertFunction.EVPValueType ValueType { get; set; }

        /// <summary>
        /// VPDataRowMapping.GetValue writes this Binary as its byte array, and SetValue wraps a
        /// byte array it reads back into a new Binary.
        /// </summary>
        [Column(Name = "value")]
        public Binary Value { get; set; }

        [Column(Name = "x_value")]
        public XElement XValue { get; set; }
    }
}
