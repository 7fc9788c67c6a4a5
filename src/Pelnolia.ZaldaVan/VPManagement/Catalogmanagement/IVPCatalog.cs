#region Imports

using System;
using System.Collections.ObjectModel;

using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement
{
    #region Interfaces
    /// <summary>
    /// Interfaces for implementing a catalog
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCatalog
    {
        #region Properties

        /// <summary>
        /// Return the id of the catalog
        /// </summary>
        Guid Id { get; }

        /// <summary>
        /// Returns the caption of the catalog which shown in the tabsteer in the catalog
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// Settable filter switch; the options themselves are held in FilterOptions.
        /// </summary>
        bool IsFilterActive { get; set; }

        /// <summary>
        /// Selected catalog item from the catalog
        /// </summary>
        IVPCatalogItem SelectedCatalogItem { get; set; }

        /// <summary>
        /// Filtered  catalog items from the catalog
        /// </summary>
        ObservableCollection<IVPCatalogItem> FilteredCatalogItems { get; }

        /// <summary>
        /// All catalog items from the catalog
        /// </summary>
        ObservableCollection<IVPCatalogItem> CatalogItems { get; }

        /// <summary>
        /// All background catalog items from the catalog
        /// </summary>
        Collection<IVPCatalogItem> BackgroundCatalogItems { get; }

        /// <summary>
        /// The data accessor for getting all catalog items!
        /// </summary>
        IVPDataAccessor DataAccessor { get; set; }

        /// <summary>
        /// The connector id is optional and defaults to null, so callers may initialize without
        /// one; the bool result reports the outcome.
        /// </summary>
        bool Initialize(Guid? connectorId = null);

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
        /// Return the templates of the periphery devices!
        /// </summary>
        System.Collections.Generic.IEnumerable<IVPCatalogItem> TemplateItemsSinglePeriphery
        {
            get;
        }

        /// <summary>
        /// Template lists for the GSD, ESI, GSDML and drive catalogs; the first three share their
        /// names with EVPExternalCatalogItemManagerType.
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
        /// IsVisible and IsWrappable are both settable from outside.
        /// </summary>
        bool IsVisible { get; set; }

        bool IsWrappable { get; set; }

        /// <summary>
        /// Enable filtering
        /// </summary>
        VPCatalogFilterOptionContainer FilterOptions { get; set; }

        /// <summary>
        /// Search text, held apart from FilterOptions and IsFilterActive.
        /// </summary>
        String SearchValue { get; set; }

        /// <summary>
        /// Sets the expanded state of the whole tree in one call;
        /// IVPCatalogManager.IsExpandedCatalogTree is a set-only counterpart.
        /// </summary>
        void SetTreeIsExpanded(bool isExpanded);

        /// <summary>
        /// Settable, unlike IVPCatalogManager.ActiveCatalog, which is get-only.
        /// </summary>
        bool IsActive { get; set; }

        #endregion
    }

    /// <summary>
    /// Interfaces for implementing a catalog group
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPCatalogGroup
    {
        #region Properties

        /// <summary>
        /// The data element of the catalog group
        /// </summary>
        IVPDataElement DataElement { get; set; }

        /// <summary>
        /// All catalog group items within this group
        /// </summary>
        System.Collections.Generic.List<IVPResultTreeChildSelection> GroupItems { get; set; }
        #endregion        
    }

    #endregion
}
