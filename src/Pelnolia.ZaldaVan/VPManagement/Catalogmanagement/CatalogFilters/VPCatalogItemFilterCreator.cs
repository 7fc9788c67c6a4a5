/*
 * Wraps a single filter option, or a sequence of them, in a new VPCatalogFilterOptionContainer. A
 * null argument gives null.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters
{
    /// <summary>
    /// Offers all available catalog filters.
    /// </summary>
    [ComVisible(false)]
    public static class VPCatalogItemFilterCreator
    {
        /// <summary>
        /// Create standard filtering.
        /// </summary>
        /// <param name="filterOption">Filteroption</param>
        /// <returns></returns>
        public static VPCatalogFilterOptionContainer CreateFilter(VPCatalogFilterOptionBase filterOption)
        {
            if (filterOption == null)
            {
                return null;
            }

            // The collection initializer calls Add on the list that the CatalogFilterOptions
            // getter creates; it does not assign a new collection.
            return new VPCatalogFilterOptionContainer { CatalogFilterOptions = { filterOption } };
        }

        /// <summary>
        /// Create standard filtering.
        /// </summary>
        /// <param name="filterOptions">Filteroptions</param>
        /// <returns></returns>
        public static VPCatalogFilterOptionContainer CreateFilter(IEnumerable<VPCatalogFilterOptionBase> filterOptions)
        {
            if (filterOptions == null)
            {
                return null;
            }

            var filterOptionContainer = new VPCatalogFilterOptionContainer();

            // Options are added in enumeration order without checks, so null or duplicate entries
            // are kept as given. An empty sequence gives an empty container, not null.
            foreach (var filterOption in filterOptions)
            {
                filterOptionContainer.CatalogFilterOptions.Add(filterOption);
            }

            return filterOptionContainer;
        }
    }
}
