namespace Pelnolia.ZaldaVan.VPManagement
{
    using System.Data.Linq;
    using System.Runtime.InteropServices;
    using System.Xml.Linq;

    /// <summary>
    /// Ein Attribut-Datensatz zu Inhalt, Definition oder Konfiguration eines Objekts.
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataAttribut : IVPDataContent, IVPDescriptionInfo, IVPCreatableMappingObject, IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        #region    -----  Data Source properties  -----

        /// <summary>
        /// Der Kontext (VPItemDataAttribut.EVPAttributContext), zu dem das Attribut gehört.
        /// </summary>
        int ParentContext { get; set; }

        VPDataConvertFunction.EVPValueType ValueType { get; set; }

        Binary Value { get; set; }

        XElement XValue { get; set; }

        string Group { get; set; }
        #endregion -----  Data Source properties  -----
    }
}
