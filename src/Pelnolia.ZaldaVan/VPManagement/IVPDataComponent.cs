/*
 * Adds catalog id, order and version fields to the shared record, classification and persistence
 * interfaces, plus a data template reference given three ways: integer link, template Guid and
 * template group Guid.
 */
namespace Pelnolia.ZaldaVan.VPManagement
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Ein Datensatz einer Komponente (Modul, Komponente, Vorlage).
    /// </summary>
    [ComVisible(false)]
    public interface IVPDataComponent : IVPDataContent, IVPDataBaseInfo, IVPDescriptionInfo, IVPCreatableMappingObject, IVPCreatableDataSourceObject, IVPWriteableObject, IVPReadableObject
    {
        #region    -----  Data Source properties  -----

        string CatalogId { get; set; }

        string Order { get; set; }

        string Version { get; set; }

        int DataTemplateLink { get; set; }

        Guid DataTemplateGuid { get; set; }

        Guid DataTemplateGroupID { get; set; }
        #endregion -----  Data Source properties  -----
    }
}
