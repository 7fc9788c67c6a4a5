/*
 * Represents a virtual-bus slave element that the master element gathers in its Init. A private
 * nested creator builds it only for "VBUS" data typed "slaveElement", and RegisterCreator makes
 * that creator known to the element factory. The constructor is protected, so only the creator or
 * a subclass can make one.
 */
using System;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.Bus {
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPVBusSlaveElement : VPElement, IElemFieldbusSlave
    {
        #region HiVis Referenzen

        /// <summary>
        /// Must be registered before the factory can resolve slave elements, which the master's
        /// Init later finds by GUID.
        /// </summary>
        public static Boolean RegisterCreator() {
            return VPElementFactory.Instance.RegisterCreator(new VPVBusSlaveElementCreator());
        }

        #endregion

        #region VPVBusSlaveElementCreator

        private sealed class VPVBusSlaveElementCreator : VPElementFactoryCreator {

            #region VPElementFactoryCreator Member
            /// <summary>
            /// Returns a slave for class "element", type "slaveElement" and group "VBUS", and null
            /// for null data or any other combination.
            /// </summary>
            public override VPElement Create(IVPItemOwner ownerDevice, IVPItemDataObject data,
            IVPProject ownerProject) {
                if (data == null) {
                    return null;
                }

                // All three comparisons are ordinal and case-sensitive, so "vbus" in the data does
                // not match.
                if (data.ItemClass.Value == "element" && data.ItemType.Value == "slaveElement" && data.ItemGroup.Value == "VBUS") {
                    return new VPVBusSlaveElement(ownerDevice, data, ownerProject);
                }

                return null;
            }
            #endregion
        }
        #endregion

        #region IVPFieldbusSlaveElement Member

        /// <summary>
        /// Constructor only by CreateItem Factory 
        /// </summary>
        /// <param name="owner"> Master device</param>
        /// <param name="data"></param>
        /// <param name="ownerProject"></param>
        protected VPVBusSlaveElement(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
          : base(owner, data, ownerProject) {
        }

        #endregion

        #region IVPFieldbusSlaveItem Member

        public IVPFieldbusConfiguration FieldbusConfiguration
        {
        	get
        	{
        	    // Always null, so callers get no slave-specific fieldbus settings from this type.
        	    return null;
        	}
        	set
        	{
        		throw new System.NotImplementedException();
        	}
        }

        #endregion

        #region IVPFieldbusSlaveElement Member

        /// <summary>
        /// Constant. Every instance reports 100, so this value cannot tell two slaves apart.
        /// </summary>
        public Int32 SlaveId { get { return 100; } }

        #endregion
    }
}
