/*
 * Represents a virtual-bus slave component and exposes the fieldbus slave elements among its
 * sub-items. A private nested creator builds it only for "VBUS" data whose category is
 * "slaveComponent". Because the constructor is private, that creator, registered through
 * RegisterCreator, is the only way to obtain an instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.Bus
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPVBusSlaveComponent : VPBusComponent, ICmpFieldbusSlave
    {
        #region HiVis Referenzen

        public static Boolean RegisterCreator()
        {
            // Registers the creator with the shared component factory and returns the factory's
            // result.
            return VPComponentFactory.Instance.RegisterCreator(new VPVBusSlaveComponentCreator());
        }

        #endregion Methoden

        #region VPSlaveComponentCreator
        private sealed class VPVBusSlaveComponentCreator : VPComponentFactoryCreator
        {
            #region VPComponentFactoryCreator Member
            public override VPComponent Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                    return null;

                // This check uses ItemCategory, where the element creators use ItemType. The data
                // must say "slaveComponent" in the category field for a component to be built.
                if (data.ItemClass.Value == "component" && data.ItemCategory.Value == "slaveComponent" && data.ItemGroup.Value == "VBUS")
                        return new VPVBusSlaveComponent(owner, data, ownerProject);

                return null;
            }
            #endregion
        }
        #endregion

        public IEnumerable<IElemFieldbusSlave> SlaveElements {
			get {
                // The query is deferred, so each enumeration reads SubItems again and reflects any
                // sub-items added since. The is filter runs before the as conversion, so the
                // sequence never contains null.
                return SubItems.Where(item => item is IElemFieldbusSlave).Select(item => item as IElemFieldbusSlave);
			}
		}

        /// <summary>
        /// Construction only by CreateItem 
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="data"></param>
        /// <param name="ownerProject"></param>
        private VPVBusSlaveComponent(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
          : base(owner, data, ownerProject)
        {
        }
    }
}
