#region Imports

using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters
{
    #region Interfaces
    /// <summary>
    /// Interface for implementing a catalog filter option
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCatalogFilterOption
    {
        /// <summary>
        /// The catalog item filter options
        /// </summary>
        System.Collections.Generic.ICollection<VPCatalogItemFilterOptionBase> CatalogItemFilterOptions { get; set; }
    }
    #endregion
}
