#region Imports

using System;
using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters
{
    #region Interfaces
    /// <summary>
    /// Interface for implementing a catalog item filter
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCatalogItemFilterOption
    {
         #region Properties

        /// <summary>
        /// The filter
        /// </summary>
        Guid[] FilterId { get; set; }
        #endregion
    }
    #endregion
}
