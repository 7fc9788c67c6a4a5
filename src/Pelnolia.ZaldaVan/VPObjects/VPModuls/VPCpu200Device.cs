/*
 * Defines the CPU 200V device as a subclass of the CPU 300 device and lets it be built by the item
 * factory. The nested creator accepts a data object only when its class is "device", its category
 * "cpuDevice" and its base type "cpu200", and returns null for anything else. On a match it builds
 * the device and narrows its ComponentFilter to one id: the id of the owning catalog item, or the
 * generic 200 filter when there is none. The constructor then sets the rack type to the 200V bus
 * structure.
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
    /// Represents a CPU 200V device.
    /// </summary>
    [ComVisible(false)]
    public class VPCpu200Device : VPCpu300Device, IVPCpu200Device
    {
        #region Register

        /// <summary>
        /// Registers the creator.
        /// </summary>
        /// <returns></returns>
        public new static bool RegisterCreator()
        {
            // Declared with new, so it hides the inherited RegisterCreator instead of overriding
            // it; the type name used in the call decides which creator is registered.
            return VPItemFactory.Instance.RegisterCreator(new VPCpu200DeviceCreator());
        }

        private sealed class VPCpu200DeviceCreator : VPItemFactoryCreator
        {
            /// <summary>
            /// Creates the specified owner.
            /// </summary>
            /// <param name="owner">The owner.</param>
            /// <param name="data">The data.</param>
            /// <param name="ownerProject">The owner project.</param>
            public override VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                // Null data gives null, not an exception.
                if (data == null)
                {
                    return null;
                }

                // All three markers must be equal by ordinal string comparison; data with base
                // type "cpuSlio", for example, fails here and reaches the final return null.
                if (data.ItemClass.Value == "device"
                    && data.ItemCategory.Value == "cpuDevice"
                    && data.ItemBaseType.Value == "cpu200")
                {
                    // The as-cast gives null when the owner item of the data is not a catalog
                    // item.
                    IVPCatalogItem catalogItem = data.OwnerItem as IVPCatalogItem;
                    VPCpu200Device device = new VPCpu200Device(owner, data, ownerProject);
                    // An empty Guid counts as no catalog item, so such a device also gets the
                    // generic 200 filter.
                    if (catalogItem != null && catalogItem.Id != Guid.Empty)
                    {
                        device.ComponentFilter = new Guid[] { catalogItem.Id };
                    }
                    else
                    {
                        device.ComponentFilter = new Guid[] { VPCatalogItemFilterIds.Filter200 };
                    }

                    return device;
                }

                return null;
            }
        }

        #endregion

        #region Structor

        /// <summary>
        /// Initializes a new instance of the <see cref="VPCpu200Device"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        /// <param name="data">The data.</param>
        /// <param name="ownerProject">The owner project.</param>
        public VPCpu200Device(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // Runs after the base constructor, so this rack type replaces any value the base class
            // assigned.
            this.ComponentRackType = VPComponentRackType.VBUS_200V_STRUCTUR;
        }

        #endregion
    }
}
