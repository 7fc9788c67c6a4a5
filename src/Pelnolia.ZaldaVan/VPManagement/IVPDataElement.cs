/*
 * Element records add an integer Parent to the shared record, classification and persistence
 * interfaces, plus a data template reference given three ways: integer link, template Guid and
 * template group Guid.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Ein Datensatz eines Elements (Item, Element, Elementvorlage).
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataElement : IVPDataContent, IVPDataBaseInfo, IVPDescriptionInfo, IVPCreatableMappingObject, IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        #region    -----  Data Source properties  -----

        int Parent { get; set; }

        int DataTemplateLink { get; set; }

        Guid DataTemplateGuid { get; set; }

        Guid DataTemplateGroupId { get; set; }
        #endregion -----  Data Source properties  -----
    }
}
