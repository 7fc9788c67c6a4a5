using System.Collections.Generic;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Pelnolia.ZaldaVan.VPManagement.Datamanagement.Tables
{
    /// <summary>
    /// Zeile der Tabelle parameter: eine Definition oder Konfiguration eines Datenobjekts.
    /// </summary>
    [ComVisible(false)]
    [Table(Name = "parameter")]
    public class VPDataParameter : VPDataContent, IVPDataParameter
    {
        #region Member

        private IList<IVPDataParameterItem> _items;

        #endregion

        #region Properties

        /// <summary>
        /// Der Unter-Kontext: Definition oder Configuration (VPAccessorDataContext.EVPDataSourceSubContext).
        /// </summary>
        [Column(Name = "context")]
        public int Context { get; set; }

        [Column(Name = "value_type")]
        public VPDataConvertFunction.EVPValueType ValueType { get; set; }

        [Column(Name = "value")]
        public Binary Value { get; set; }

        [Column(Name = "x_value")]
        public XElement XValue { get; set; }

        [Column(Name = "group")]
        public string Group { get; set; }

        /// <summary>
        /// Die Unterwerte (Tabelle parameter_item) des Parameters.
        /// </summary>
        public IEnumerable<IVPDataParameterItem> Items => Related<VPDataParameterItem, IVPDataParameterItem>(ref _items, "owner_link", DataLink);

        #endregion

        #region Methods

        /// <summary>
        /// Setzt die Unterwerte eines Parameters, der nicht aus der Datenbank stammt.
        /// </summary>
        internal void SetItems(IList<IVPDataParameterItem> items)
        {
            _items = items;
        }

        #endregion
    }
}
