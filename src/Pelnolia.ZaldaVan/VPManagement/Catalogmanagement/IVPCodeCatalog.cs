#region Imports

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;    
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    #region Interfaces

    /// <summary>
    /// Interface for implementing the code catalog
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCodeCatalog : IVPCatalog      
    {
        /// <summary>
		/// Returns all catalog items which are marked for block type
		/// </summary>
		IEnumerable<IVPCatalogItem> GetS7BlockTypeItems(EVPBlockTypes blockType);

		/// <summary>
		/// Returns S7 SystemBlock V_DB1\n DB 0 ... DB 99\n Multi-instance basis DI 0 ... DI 99
		/// </summary> 
        IVPItemDataObject GetS7SystemBlockInstance(EVPBlockTypes blockType, Int32 blockinstance);

		/// <summary>
		/// Returns all catalog items which are marked for block IEC type
		/// </summary>
		IEnumerable<IVPCatalogItem> GetS7BlockIecItems(EVPBlockTypes blockType);

		/// <summary>
		/// Returns all catalog items which are marked for a specific library!
		/// </summary>
		IEnumerable<IVPCatalogItemLibrary> GetS7BlockLibraryItems(Guid libraryId);     
    }

    #endregion
}
