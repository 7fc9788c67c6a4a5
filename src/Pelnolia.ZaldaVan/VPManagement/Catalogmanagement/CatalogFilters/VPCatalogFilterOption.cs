using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters
{
    /// <summary>
    /// CatalogFilterOption, which is used to filter a catalog.
    /// </summary>
    [ComVisible(false)]
    public abstract class VPCatalogFilterOptionBase : IVPCatalogFilterOption
    {
        /// <summary>
        /// The getter never returns null: after the setter assigns null, the next read creates a
        /// new empty collection.
        /// </summary>
        private ICollection<VPCatalogItemFilterOptionBase> _catalogItemFilterOptions;
        /// <summary>
        /// Contains different CatalogItemFilterOptions, which are przmarily used for filtering.
        /// </summary>
        public ICollection<VPCatalogItemFilterOptionBase> CatalogItemFilterOptions
        {
            get { return _catalogItemFilterOptions ?? (_catalogItemFilterOptions = new Collection<VPCatalogItemFilterOptionBase>()); }
            // Subclasses add no members, so the concrete type alone tells the filter kinds apart.
            set { _catalogItemFilterOptions = value; }
        }
    }

    /// <summary>
    /// HMI CatalogFilterOption, which is used to filter a catalog.
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogFilterOptionHMI : VPCatalogFilterOptionBase
    { }

    /// <summary>
    /// CodeLibrary CatalogFilterOption, which is used to filter a catalog.
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogFilterOptionCodeLibrary : VPCatalogFilterOptionBase
    { }

    /// <summary>
    /// Device CatalogFilterOption, which is used to filter a catalog.
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogFilterOptionDevice : VPCatalogFilterOptionBase
    { }

    /// <summary>
    /// GraphicAWL CatalogFilterOption, which is used to filter a catalog.
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogFilterOptionGraphicAWL : VPCatalogFilterOptionBase
    { }

    /// <summary>
    /// GraphicFUP CatalogFilterOption, which is used to filter a catalog.
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogFilterOptionGraphicFUP : VPCatalogFilterOptionBase
    { }

    /// <summary>
    /// GraphicKOP CatalogFilterOption, which is used to filter a catalog.
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogFilterOptionGraphicKOP : VPCatalogFilterOptionBase
    { }

    /// <summary>
    /// Component CatalogFilterOption, which is used to filter a catalog.
    /// </summary>
    [ComVisible(false)]
    public class VPCatalogFilterOptionComponent : VPCatalogFilterOptionBase
    { }
}
