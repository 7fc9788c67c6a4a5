/*
 * Defines the SLIO CPU device as a subclass of the CPU 300 device, built by a creator registered
 * with the item factory. The creator returns null for null data and for data that is not a
 * "device" of category "cpuDevice" with base type "cpuSlio". For matching data it creates the
 * device and gives ComponentFilter one id: the owning catalog item's id when that item exists and
 * its id is not empty, otherwise the SLIO filter. The constructor sets the SLIO bus rack type
 * after the base constructor has run.
 */
using System;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement;
using Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.CatalogFilters;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls
{
    /// <summary>
    /// Represents a SLIO CPU device.
    /// </summary>
    [ComVisible(false)]
    public class VPCpuSlioDevice : VPCpu300Device, IVPCpuSlioDevice
    {
        #region Register

        /// <summary>
        /// Registers the creator.
        /// </summary>
        /// <returns></returns>
        public new static bool RegisterCreator()
        {
            // The new modifier hides the base class's RegisterCreator, so a call through
            // VPCpu300Device does not reach this method.
            return VPItemFactory.Instance.RegisterCreator(new VPCpuSlioDeviceCreator());
        }

        private sealed class VPCpuSlioDeviceCreator : VPItemFactoryCreator
        {
            /// <summary>
            /// Creates the specified owner.
            /// </summary>
            /// <param name="owner">The owner.</param>
            /// <param name="data">The data.</param>
            /// <param name="ownerProject">The owner project.</param>
            public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                // Null data is rejected quietly with null.
                if (data == null)
                {
                    return null;
                }

                // The markers are compared exactly; a "cpu200" base type fails this test and ends
                // at the final return null.
                if (data.ItemClass.Value == "device"
                    && data.ItemCategory.Value == "cpuDevice"
                    && data.ItemBaseType.Value == "cpuSlio")
                {
                    // Null when the data's owner item is not a catalog item.
                    IVPCatalogItem catalogItem = data.OwnerItem as IVPCatalogItem;
                    VPCpuSlioDevice device = new VPCpuSlioDevice(owner, data, ownerProject);
                    // Both a missing catalog item and an empty id lead to the SLIO filter.
                    if (catalogItem != null && catalogItem.Id != Guid.Empty)
                    {
                        device.ComponentFilter = new Guid[] { catalogItem.Id };
                    }
                    else
                    {
                        device.ComponentFilter = new Guid[] { VPCatalogItemFilterIds.FilterSLIO };
                    }

                    return device;
                }

                return null;
            }
        }

        #endregion

        #region Structor

        /// <summary>
        /// Initializes a new instance of the <see cref="VPCpuSlioDevice"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="data">The data.</param>
        /// <param name="ownerProject">The owner project.</param>
        public VPCpuSlioDevice(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // Set after the base constructor, so it overrides whatever rack type the base class
            // chose.
            this.ComponentRackType = VPComponentRackType.SLIO_BUS_STRUKTUR;
        }

        #endregion
    }
}
