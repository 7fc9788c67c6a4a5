/*
 * This is the sub-record listed in IVPDataParameter.Items. Besides the shared record and
 * persistence interfaces, it has a Type string and the same value triple as its parent: ValueType,
 * Binary and XElement.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Data.Linq;
    using System.Runtime.InteropServices;
    using System.Xml.Linq;

    /// <summary>
    /// Ein Unterelement eines Parameter-Datensatzes.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataParameterItem : IVPDataContent, IVPDescriptionInfo, IVPCreatableMappingObject, IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        #region    -----  Data Source properties  -----

        string Type { get; set; }

        VPDataConvertFunction.EVPValueType ValueType { get; set; }

        Binary Value { get; set; }

        XElement XValue { get; set; }
        #endregion -----  Data Source properties  -----
    }
}
