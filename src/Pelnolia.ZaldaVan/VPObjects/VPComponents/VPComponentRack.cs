/*
 * Models one rack of a device as an ordered list of slot items built from the owning device's
 * components. Both constructors call GenerateStructur. It picks a slot range from the rack type
 * and the device's module count, asks the device for the component at each slot and rack number,
 * and reuses or creates VPComponentRackItem entries position by position, trimming surplus ones.
 * The indexer, Caption and ComponentsWithParameters all read from that list. Property change
 * notifications tell bindings when Items or Visibility change.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Defines the Rack
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPComponentRack : VPObject
    {
        #region Fields
        private VPDevice _ownerDevice;
        /// <summary>
        /// Created by the first GenerateStructur call and reused by later calls, so existing item
        /// objects keep their identity when the rack is regenerated.
        /// </summary>
        private VPComponentRackItems _items;
        private int _rackNumber;
        private VPComponentRackType _type;
        private Visibility _visibility;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="VPComponentRackItem"/> with the specified slot number.
        /// </summary>
        /// <param name="slotNumber">The slotNumber<see cref="int"/></param>
        /// <returns><see cref="VPComponentRackItem"/></returns>
        public VPComponentRackItem this[int slotNumber]
        {
            get
            {
                // Matches on each item's SlotNumber, not on list position, because slot numbering
                // can start at 0, 1 or 100. Returns null when no item has that slot.
                var item = Items.FirstOrDefault(vpComponentRackItem => vpComponentRackItem.SlotNumber == slotNumber);
                return item;
            }
        }

        /// <summary>
        /// Gets or sets the Visibility
        /// </summary>
        public Visibility Visibility
        {
            get { return _visibility; }
            set
            {
                _visibility = value;
                // Notifies on every assignment, even when the value is unchanged.
                this.RaisePropertyChanged(p => p.Visibility);
            }
        }

        /// <summary>
        /// Gets the Type
        /// </summary>
        public VPComponentRackType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Gets the RackNumber
        /// </summary>
        public int RackNumber
        {
            get { return _rackNumber; }
        }

        /// <summary>
        /// Gets the Items
        /// </summary>
        public VPComponentRackItems Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets the OwnerDevice
        /// </summary>
        public VPDevice OwnerDevice
        {
            get { return _ownerDevice; }
        }

        /// <summary>
        /// Gets the Caption
        /// </summary>
        public string Caption
        {
            get
            {
                // Only three rack types get a caption; every other type, including LOCAL, yields
                // an empty string. For a VBUS rack with number 2 the caption is "UR 2".
                switch (_type)
                {
                    case VPComponentRackType.VBUS_STRUCTUR:
                        return String.Format("UR {0}", _rackNumber);
                    case VPComponentRackType.SPEED7_BUS_STRUCTUR:
                        return "SPEED-Bus";
                    case VPComponentRackType.SLIO_BUS_STRUKTUR:
                        return "SLIO-Bus";
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Gets the ComponentsWithParameters
        /// </summary>
        public Collection<VPComponent> ComponentsWithParameters
        {
            get
            {
                // A new collection is built on each read, so adding to or removing from it does
                // not change the rack.
                var outList = new Collection<VPComponent>();

                foreach (VPComponentRackItem item in Items)
                {
                    if (item.Component != null)
                    {
                        // Only I/O components whose ElemParameter is set are collected; empty
                        // slots and other component kinds are skipped.
                        var comp = item.Component as VPComponentIo;
                        if (comp != null)
                        {
                            if (comp.ElemParameter != null)
                            {
                                outList.Add(item.Component);
                            }
                        }
                    }
                }
                return outList;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Initializes a new instance of the <see cref="VPComponentRack"/> class.
        /// </summary>
        /// <param name="ownerDevice">The ownerDevice<see cref="VPDevice"/></param>
        public VPComponentRack(VPDevice ownerDevice)
        {
            // Rack number and type keep their default values here, so GenerateStructur lays out
            // slots for whatever type that default is.
            _ownerDevice = ownerDevice;
            GenerateStructur();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VPComponentRack"/> class.
        /// </summary>
        /// <param name="ownerDevice">The ownerDevice<see cref="VPDevice"/></param>
        /// <param name="rackNumber">The rackNumber<see cref="int"/></param>
        /// <param name="type">The type<see cref="VPComponentRackType"/></param>
        public VPComponentRack(VPDevice ownerDevice, int rackNumber, VPComponentRackType type)
        {
            _ownerDevice = ownerDevice;
            _rackNumber = rackNumber;
            _type = type;
            GenerateStructur();
        }

        /// <summary>
        /// Generates the rack structur
        /// </summary>
        internal void GenerateStructur()
        {
            // Created once; later calls update the same collection in place.
            if (_items == null)
            {
                _items = new VPComponentRackItems();
            }

            // startIndex is the position in _items, while stopIndex and endIndex are the first and
            // last slot numbers, both inclusive. Types not matched below keep slots 1 to 11.
            int startIndex = 0;
            int stopIndex = 1;
            int endIndex = 11;

            if (_type == VPComponentRackType.SPEED7_BUS_STRUCTUR)
            {
                // SPEED7 racks use slot numbers 100 to 110, which is eleven slots.
                stopIndex = 100;
                endIndex = 110;
            }
            else if (_type == VPComponentRackType.SLIO_BUS_STRUKTUR)
            {
                // Starting at slot 0 and ending one past the module count gives count plus two
                // slots. With 4 local modules that is slots 0 to 5.
                stopIndex = 0;
                endIndex = _ownerDevice.CountOfLocalModuls;
                endIndex++;
            }
            else if (_type == VPComponentRackType.VBUS_200V_STRUCTUR)
            {
                stopIndex = 0;
                endIndex = _ownerDevice.CountOfLocalModuls;
                endIndex++;
            }
            else if (_type == VPComponentRackType.VBUS_STRUCTUR)
            {
                stopIndex = 1;
                // With more than one interface module the rack gets the fixed slots 1 to 11.
                // Otherwise it ends three past the module count, so 4 modules give slots 1 to 7.
                int countOfIMs = _ownerDevice.Components.Count(cmp => cmp is VPComponentIm);
                if (countOfIMs > 1)
                {
                    endIndex = 11;
                }
                else
                {
                    endIndex = _ownerDevice.CountOfLocalModuls;
                    endIndex += 3;
                }
            }
            else if (_type == VPComponentRackType.GSD_BUS_STRUKTUR || _type == VPComponentRackType.ESI_BUS_STRUKTUR)
            {
                stopIndex = 0;
                endIndex = _ownerDevice.CountOfLocalModuls;
                endIndex++;
            }
            else if (_type == VPComponentRackType.LOCAL)
            {
                stopIndex = 1;
                // Local racks map one slot per module, from slot 1 to the module count.
                endIndex = _ownerDevice.CountOfLocalModuls;
            }

            for (var slotNumber = stopIndex; slotNumber <= endIndex; slotNumber++)
            {
                var component = _ownerDevice.GetComponent(slotNumber, _rackNumber);
                // Slot 100 is filled from slot 2 of rack 0, replacing whatever the first lookup
                // returned.
                if (slotNumber == 100)
                {
                    component = _ownerDevice.GetComponent(2, 0);
                }

                VPComponentRackItem item;
                // Items are matched to slots by list position. A new item is appended once the
                // list runs out; otherwise the item at that position is reused and given the
                // slot's current component.
                if (_items.Count <= startIndex)
                {
                    item = new VPComponentRackItem(component, _ownerDevice);
                    _items.Add(item);
                }
                else
                {
                    item = _items[startIndex];
                    if (item != null)
                    {
                        if (item.Component != component)
                        {
                            item.Component = component;
                        }

                        // ESI racks recompute addresses on every reused item, even when its
                        // component is unchanged.
                        if (_type == VPComponentRackType.ESI_BUS_STRUKTUR)
                        {
                            // Readdresing/ refresh
                            item.UpdateAddresses();
                        }
                    }
                }

                // Empty slots get the slot and rack numbers explicitly and have their caption,
                // order number and addresses cleared, so a reused item does not keep text from a
                // component that left the slot.
                if (item != null && item.Component == null)
                {
                    item.SlotNumber = slotNumber;
                    item.RackNumber = _rackNumber;
                    item.Caption = String.Empty;
                    item.OrderNumber = String.Empty;
                    item.InputAdress = String.Empty;
                    item.OutputAdress = String.Empty;
                }
                startIndex++;
            }
            
            // Trimming runs only when the list is longer than endIndex, and then removes every
            // item from position startIndex on. The index does not advance because each RemoveAt
            // shifts the next item into position i. For a LOCAL rack that shrinks from 5 to 3
            // modules, slots 1 to 3 fill positions 0 to 2 and positions 3 and 4 are removed.
            if (_items.Count > endIndex)
            {
                for (int i = startIndex; i < _items.Count; )
                {
                    _items.RemoveAt(i);
                }
            }

            // Raised after every regeneration, even if no item changed.
            this.RaisePropertyChanged(p => p.Items);
        }
        #endregion
    }
}
