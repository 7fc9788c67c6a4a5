/*
 * Abstract base for drive option modules that sit on the bus and serve as physical motion-control
 * axes. Construction guarantees a variables element, and Init resets the axis type to virtual.
 * Derived types must supply the motion-control mapping and may override the mapping and check
 * hooks, which report false here.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    [ComVisible(false)]
    public abstract class VPComponentDriveOptionModule : VPBusComponent, IVPPhysicalMotionControlAxis
    {
        #region Interface

        public abstract IVPElemS7MotionControlMapping MotionControlMapping { get; }

        #endregion Interface

        #region Memeber

        public IVPIElemS7HardwareConfiguration S7HardwareConfigurationProject
        {
            get { return SubItems.OfType<IVPIElemS7HardwareConfiguration>().FirstOrDefault(); }
        }

        public IEnumerable<IElemFieldbusSlave> SlaveElements
        {
            get { return Elements.OfType<IElemFieldbusSlave>().Select(element => element); }
        }

        /// <summary>
        /// For example, item type X in rack 0, slot 4 gives "X [Rack:0, Slot4]". The slot part has
        /// no colon.
        /// </summary>
        public override string TreeCaption
        {
            get { return string.Format("{0} [Rack:{1}, Slot{2}]", ItemData.ItemType.Value, RackNumber, SlotNumber); }
        }

        public virtual EVPMcAxisPhysicalType PhysicalMotionControlAxisType { get; set; }

        /// <summary>
        /// Null when the owner is not a device.
        /// </summary>
        public IVPDevice AxisDevice
        {
            get
            {
                return ItemOwner as IVPDevice;
            }
        }

        #endregion Memeber

        #region Construction

        /// <summary>
        ///     Creates a component and reads xml data
        /// </summary>
        protected VPComponentDriveOptionModule(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) : base(owner, data, ownerProject)
        {
            // Standard declaration element. Should always be the case.
            if (!Elements.OfType<IElemVariables>().Any())
            {
                // Adds a variables element only when the item data brought none, so every instance
                // ends up with one.
                VPElementVariables.AppendToComponent(this);
            }
        }

        /// <summary>
        ///     init component
        /// </summary>
        public override void Init()
        {
            base.Init();
            // Assigned after base.Init, so every Init leaves the axis type virtual, whatever the
            // base or earlier state set.
            PhysicalMotionControlAxisType = EVPMcAxisPhysicalType.VirtualAxis;
        }

        public override bool ExchangeData()
        {
            // Behaves the same as returning the base result directly.
            if (!base.ExchangeData())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// This default reports that no mapping was made.
        /// </summary>
        public virtual bool MapMotionControlDefaultMapping()
        {
            return false;
        }

        /// <summary>
        /// This default reports that the mapping check did not pass.
        /// </summary>
        public virtual bool CheckMotionControlMapping()
        {
            return false;
        }

        public virtual IVPMcDeviceDefinition DeviceDefinition { get; set; }

        #endregion Construction
    }
}
