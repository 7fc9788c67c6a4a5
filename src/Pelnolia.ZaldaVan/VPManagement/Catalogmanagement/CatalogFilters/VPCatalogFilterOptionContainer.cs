/*
 * Holds a lazily created list of catalog filter options and can copy itself.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters
{
    [ComVisible(false)]
    public class VPCatalogFilterOptionContainer : ICloneable
    {
        private ICollection<IVPCatalogFilterOption> _catalogFilterOptions;

        public ICollection<IVPCatalogFilterOption> CatalogFilterOptions
        {
            get { return _catalogFilterOptions ?? (_catalogFilterOptions = new List<IVPCatalogFilterOption>()); }
            set { _catalogFilterOptions = value; }
        }

        /// <summary>
        /// MemberwiseClone is shallow: once the list exists, the clone shares the same collection
        /// instance, so an option added to one appears in both.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
