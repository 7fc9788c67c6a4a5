#region Imports

using System;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPObjects.VPData;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    #region Interfaces

    /// <summary>
    /// Interface for implementing the catalog manager
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCatalogManager
    {
        #region Properties

        /// <summary>
        /// Return the GUID for the vpp244
        /// </summary>
        Guid Cpu315_2Ag12DpmGuid { get; }

        /// <summary>
        /// Returns the GUID of the 53-1DP20
        /// </summary>
        Guid Slio053_1Dp00Guid { get; }

        /// <summary>
        /// Used for adding a catalog
        /// </summary>
        /// <param name="catalog"></param>
        void AddCatalog(IVPCatalog catalog);

        /// <summary>
        /// Used for removing a catalog
        /// </summary>
        /// <param name="catalog"></param>
        void RemoveCatalog(IVPCatalog catalog);

        /// <summary>
        /// Initialze the catalog means sort the catalog after adding it
        /// </summary>
        void InitializeCatalogs();

        /// <summary>
        /// Global filter options
        /// </summary>
        VPCatalogFilterOptionContainer ActiveFilterOptions { get; }

        /// <summary>
        /// Currently an item with visible catalog items exists
        /// </summary>
        Boolean HasVisibleCatalogItems { get; }

        /// <summary>
        /// Currently selected catalog tab
        /// </summary>
        IVPCatalog ActiveCatalog { get; }

        /// <summary>
        /// Return the templates of the whole catalog
        /// </summary>
        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSingle
        {
            // Get-only and typed as IEnumerable, so each enumeration may run the underlying query
            // again unless the implementation materializes it.
            get;
        }

        /// <summary>
        /// Return the templates of the PLC catalogs
        /// </summary>
        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSinglePLC
        {
            get;
        }

        /// <summary>
        /// Return the templates of the HMI catalogs
        /// </summary>
        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSingleHMI
        {
            get;
        }

        /// <summary>
        /// Variant of TemplateItemsSingleHMI; the name states which templates it leaves out.
        /// </summary>
        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSingleWithoutMoviconHMI
        {
            get;
        }
       
        /// <summary>
        /// Return the templates of the periphery devices!
        /// </summary>
        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSinglePeriphery
        {
            get;
        }

        /// <summary>
        /// GSD, ESI, GSDML and drive template lists, with the same names as on IVPCatalog.
        /// </summary>
        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSingleGSD
        {
            get;
        }

        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSingleESI
        {
            get;
        }

        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSingleGSDML
        {
            get;
        }

        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSingleDrive
        {
            get;
        }

        /// <summary>
        /// The main catalog of all catalogs
        /// </summary>
        ObservableCollection<IVPCatalog> Catalogs { get; }

        /// <summary>
        /// Get the component template CatalogItem by its order number
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        IVPItemDataObject GetComponentTemplateByOrder(String order, String systemName = "SYSTEM300");

        /// <summary>
        /// Used for getting a devicetemplate from the catalog of all catalogs
        /// </summary>
        IVPItemDataObject CreateDeviceTemplate(System.Collections.Generic.IEnumerable<IVPCatalogItem> catalogs, Func<IVPCatalogItem, bool> wherePredicate);

        /// <summary>
        /// Get the device template CatalogItem by its name on the catalog
        /// </summary>
        IVPItemDataObject CreateDeviceTemplate(String name);

        /// <summary>
        /// Get the device template CatalogItem by its id on the catalog
        /// </summary>
        IVPItemDataObject CreateDeviceTemplate(Guid deviceTemplateId);

        /// <summary>
        /// Return the component CatalogItem by its id!
        /// </summary>
        IVPItemDataObject GetComponentByGuid(Guid gsdModuleGuid);

        /// <summary>
        /// Set the expanded state of the whole catalog tree!
        /// </summary>
        bool IsExpandedCatalogTree { set; }
        #endregion
    }

    #endregion
}
