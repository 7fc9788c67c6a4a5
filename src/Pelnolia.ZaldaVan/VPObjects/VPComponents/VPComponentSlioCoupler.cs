/*
 * Abstract base for coupler bus components that act as fieldbus slaves. The constructor makes sure
 * a variables element exists; the properties expose the hardware-configuration sub-item, the slave
 * elements and a rack/slot tree caption, while subclasses supply the I/O and parameter byte
 * ranges.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    [ComVisible(false)]
    public abstract class VPComponentSlioCoupler : VPBusComponent, ICmpFieldbusSlave
    {

        #region Construction

        protected VPComponentSlioCoupler(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // Appends a variables element only when none exists, so constructing over data that
            // already holds one does not add a second.
            if (!Elements.OfType<IElemVariables>().Any())
            {
                VPElementVariables.AppendToComponent(this);
            }
        }

        #endregion
        
        #region Public members
        public IVPIElemS7HardwareConfiguration S7HardwareConfigurationProject
        {
            get
            {
                // Null when no sub-item implements the hardware-configuration interface; only the
                // first match is returned.
                return SubItems.OfType<IVPIElemS7HardwareConfiguration>().FirstOrDefault();
            }
        }

        public IEnumerable<IElemFieldbusSlave> SlaveElements
        {
            get
            {
                // Filtered lazily, so each enumeration reflects the current element list.
                return Elements.OfType<IElemFieldbusSlave>().Select(element => element);
            }
        }

        public override string TreeCaption
        {
            get
            {
                // For rack 0 and slot 2 this gives "<item type> [Rack:0, Slot2]".
                return string.Format("{0} [Rack:{1}, Slot{2}]", ItemData.ItemType.Value, RackNumber, SlotNumber);
            }
        }

        public abstract int IoByteRange
        {
            get;
        }

        public abstract int ParameterByteRange
        {
            get;
        }

        #endregion

        #region Public methods

        #region Exchange Methods

        public override bool ExchangeData()
        {
            // Returns the base result unchanged.
            if (!base.ExchangeData())
            {
                return false;
            }
            return true;
        }
        #endregion
        #endregion
    }
}
