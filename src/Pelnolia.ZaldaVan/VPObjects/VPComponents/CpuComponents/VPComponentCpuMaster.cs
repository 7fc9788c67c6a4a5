/*
 * Represents a CPU component that carries at least one fieldbus master element, and handles adding
 * and removing those masters. A private creator registered with the component factory builds it
 * only from CPU component data that lists a master element among its sub-objects. Adding a master
 * initializes the master's fieldbus configuration and then rebuilds the on-board peripherals.
 * Removing a master tears down its slaves, its Sdb-Manager registration and its addresses before
 * the element itself, then rebuilds the on-board peripherals again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.CpuComponents
{
    /// <summary>
    ///     Component-Type for CPUs containing a MASTER-PN- or DP-Interface
    /// </summary>
    [ComVisible(false)]
    public class VPComponentCpuMaster : VPComponentCpu, ICmpDynamicFieldbusMaster
    {
        #region public voids

        #region Factory

        /// <summary>
        ///     register Creator to factory
        /// </summary>
        public static bool RegisterCreator()
        {
            return VPComponentFactory.Instance.RegisterCreator(new VPComponentCpuMasterCreator());
        }

        /// <summary>
        ///     creator class of member
        /// </summary>
        private sealed class VPComponentCpuMasterCreator : VPComponentFactoryCreator
        {
            /// <summary>
            /// Returns null for null data, or for any data that is not a componentCPU with a
            /// cpElement sub-object of category masterElement. For example, a componentCPU whose
            /// sub-objects hold no masterElement gets no instance from this creator.
            /// </summary>
            public override VPComponent Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            {
                if (data == null)
                {
                    return null;
                }

                if (data.ItemClass.Value == "component" &&
                    data.ItemBaseType.Value == "componentCPU")
                {
                    if (data.SubObjects.Any(itemDataSubObject => itemDataSubObject.ItemBaseType.Value == "cpElement" &&
                                                                 itemDataSubObject.ItemCategory.Value == "masterElement"))
                    {
                        return new VPComponentCpuMaster(owner, data, ownerProject);
                    }
                }

                return null;
            }
        }

        #endregion Factory

        #endregion public voids

        #region Member

        /// <summary>
        /// This is a deferred query over Elements, so it reflects the current element list each
        /// time it is enumerated. Elements that do not implement the master interface are skipped.
        /// </summary>
        public IEnumerable<IVPIElemFieldbusMaster> MasterElements
        {
            get
            {
                return from element in Elements where element is IVPIElemFieldbusMaster select element as IVPIElemFieldbusMaster;
            }
        }

        #endregion Member

        #region Construction

        /// <summary>
        ///     Creates a component and reads xml data
        /// </summary>
        protected VPComponentCpuMaster(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) : base(owner, data, ownerProject)
        {
        }

        /// <summary>
        /// Returns null, and initializes nothing, when the added element is not a fieldbus master.
        /// Otherwise the master's fieldbus configuration is initialized before the on-board
        /// peripherals are rebuilt.
        /// </summary>
        public IVPIElemFieldbusMaster AddMasterElement(VPItemDataObject masterElement)
        {
            var element = AddElement(masterElement) as IVPIElemFieldbusMaster;
            if (element != null)
            {
                element.FieldbusConfiguration.Init();
                InitializeOnBoardPeripherie();
                return element;
            }

            return null;
        }

        /// <summary>
        ///     Remove given MasterElement from Component
        /// </summary>
        /// <param name="masterElement">masterelement to remove</param>
        public bool RemoveMasterElement(IVPIElemFieldbusMaster masterElement)
        {
            // Only a CP element owned by a device is removed. Any other case returns false without
            // touching anything.
            if (ItemOwner is VPDevice && masterElement is VPElementCp)
            {
                // Virtual bus masters skip the slave teardown and go straight to deregistering and
                // address cleanup.
                if (!masterElement.IsVirtuellBusMaster)
                {
                    // The snapshot is taken before any removal, so both passes below act on the
                    // same set of slave devices.
                    var slaveDevices = masterElement.FieldbusConfiguration.SlaveDeviceInterfaces.ToList();

                    // 1. Delete all slave connections
                    slaveDevices.ForEach(d => masterElement.FieldbusConfiguration.RemoveSlave((VPDevice) d));

                    // 2. Delete all slaves
                    slaveDevices.ForEach(d => ItemOwner.OwnerProject.RemoveItem((VPDevice) d, false));
                }

                // 3. Deregister Sdb-Manager
                masterElement.FieldbusConfiguration.DeregisterSdbManager();

                // 4. Clear address lists
                ((VPDevice) ItemOwner).AddressManager.RemoveAddressesByType((VPElementCp)masterElement, true, masterElement.FieldbusConfiguration);

                // 5. finally delete master component
                bool isRemoveElement = RemoveElement((VPElementCp) masterElement);
                // Runs after the element is gone, so the on-board peripherals match the reduced
                // element list. The removal result is returned unchanged.
                InitializeOnBoardPeripherie();
                return isRemoveElement;
            }

            return false;
        }

        #endregion Construction
    }
}
