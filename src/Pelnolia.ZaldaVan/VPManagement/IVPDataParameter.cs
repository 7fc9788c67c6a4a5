/*
 * A parameter record holds a value in two forms, raw Binary and XElement, tagged by ValueType. It
 * also has a Group label and a read-only sequence of IVPDataParameterItem sub-records that have
 * the same value shape.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Runtime.InteropServices;
    using System.Xml.Linq;

    /// <summary>
    /// Ein Parameter-Datensatz (Definition oder Konfiguration) mit seinen Unterelementen.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataParameter : IVPDataContent, IVPDescriptionInfo, IVPCreatableMappingObject, IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        #region    -----  Data Source properties  -----

        VPDataConvertFunction.EVPValueType ValueType { get; set; }

        Binary Value { get; set; }

        XElement XValue { get; set; }

        string Group { get; set; }

        IEnumerable<IVPDataParameterItem> Items { get; }
        #endregion -----  Data Source properties  -----
    }
}
