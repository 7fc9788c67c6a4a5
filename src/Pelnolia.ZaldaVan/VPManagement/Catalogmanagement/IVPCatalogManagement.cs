/*
 * Declares an external catalog item that points to its manager and catalog type. Also declares
 * that manager, which keeps separate observable device and component item collections and reports
 * which source format it handles.
 */
#region Imports



using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;


using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    // Top level interfaces
    #region Interfaces
    /// <summary>
    /// Interface for implementing the catalog
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPExternalCatalogItem
    {
        #region Properties

        IVPExternalCatalogItemManager Manager { get; set; }

        EVPExternalCatalogType CatalogType { get; set; }
        #endregion
    }
    #endregion

    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPExternalCatalogItemManager     
    {
        #region Properties

        System.Collections.ObjectModel.ObservableCollection<IVPCatalogItem> DeviceItems { get; set; }

        System.Collections.ObjectModel.ObservableCollection<IVPCatalogItem> ComponentItems { get; set; }
                
        /// <summary>
        /// This property is get-only, while both item collections are settable, so callers cannot
        /// reassign a manager's format.
        /// </summary>
        EVPExternalCatalogItemManagerType CatalogItemManagerType { get; }

        #endregion
    }
    
    #endregion
}

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    // Enumeration of the external CatalogItem managernamet types, such as GSD and EDS or ...
    #region Definitions

    [ComVisibleAttribute(false)]
    public enum EVPExternalCatalogItemManagerType
    {
        // GeneralData Station
        GSD = 0,

        ESI = 1,

        GSDML = 2,

        EDS = 3,

        /// <summary>
        /// Unknown is 4, the last value, not 0, so a default-initialized field of this enum reads
        /// as GSD.
        /// </summary>
        Unknown = 4,    
    }

       #endregion
}
