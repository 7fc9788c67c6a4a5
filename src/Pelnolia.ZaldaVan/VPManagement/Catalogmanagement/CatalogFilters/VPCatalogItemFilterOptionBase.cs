using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters
{
    /// <summary>
    /// CatalogFilterOption, which is used to filter a catalog.
    /// </summary>
    [ComVisible(false)]
    public abstract class VPCatalogItemFilterOptionBase : IVPCatalogItemFilterOption
    {
        /// <summary>
        /// Contains all ids, which are used for filtering.
        /// </summary>
        public abstract Guid[] FilterId { get; set; }
    }

    /// <summary>
    /// FilterId has no initializer, so it is null until assigned. Readers must handle null as well
    /// as an empty array.
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogItemFilterOption : VPCatalogItemFilterOptionBase
    {
        /// <summary>
        /// Contains all ids, which are used for filtering.
        /// </summary>
        public override Guid[] FilterId { get; set; }
    }
}
