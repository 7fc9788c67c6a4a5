using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle attribut: ein Attribut eines Datenobjekts.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "attribut")]
    public class VPDataAttribut : VPDataContent, IVPDataAttribut
    {
        /// <summary>
        /// Der Kontext des Besitzers: VPItemDataAttribut.EVPAttributContext (Inhalt, Definition, Konfiguration).
        /// </summary>
        [Column(Name = "parent_context")]
        public int ParentContext { get; set; }

        [Column(Name = "value_type")]
        public VPDataConvertFunction.EVPValueType ValueType { get; set; }

        [Column(Name = "value")]
        public Binary Value { get; set; }

        [Column(Name = "x_value")]
        public XElement XValue { get; set; }

        [Column(Name = "group")]
        public string Group { get; set; }
    }
}
