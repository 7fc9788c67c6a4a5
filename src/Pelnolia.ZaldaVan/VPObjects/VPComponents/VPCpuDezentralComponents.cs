/*
 * Presents a CPU device's distributed fieldbus masters as one folder node in the project tree. The
 * folder borrows its owner, item data and sub-items from the owner device, builds its own tree UI
 * in the constructor, and computes its children lazily from the device's components each time they
 * are enumerated. Naming, adding items and closing throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

using Pelnolia.ZaldaVan;
using Pelnolia.ZaldaVan.VPManagement.Language;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Represents a virtual item that collects the components of an VPCpu300Device.
    /// Is used to get components without having the integrate the VPCpu300Device into the VPDeviceManager,
    /// which would cause ambigiousities.
    /// </summary>
    class VPCpuDezentralComponents : VPObject, IVPItem, IVPGlobalEventCacheOwner, IVPItemUIOwner, IVPTreeItemExtension
    {
        #region Private members

        /// <summary>
        /// Replaceable through OwnerDevice; TreeItems reads it at enumeration time, so a new device
        /// takes effect on the next enumeration.
        /// </summary>
        private VPCpu300Device _ownerDevice;
        
        #endregion

        public VPCpu300Device OwnerDevice
        {
            get { return _ownerDevice; }
            set { _ownerDevice = value; }
        }

        #region IVPItem Members

        public IVPItem ItemOwner
        {
            // The tree parent is the owner device itself, which may be null.
            get { return OwnerDevice; }
        }

        public IVPProject OwnerProject
        {
            get;
            set;
        }

        public IVPItemUI ItemUI
        {
            get;
            set;
        }

        #region IVPTreeItemExtension

        public string TreeCaption
        {
            // Looked up as localized text by id from the language manager on every read.
            get { return ZaldaVanLanguageManager.Instance.GetText(5000018); }
        }

        /// <summary>
        /// Gets the children of this instance.
        /// This is the list of distributed components.
        /// </summary>
        IEnumerable<object> IVPTreeItemExtension.TreeItems
        {
            get
            {
                // The iterator body runs on every enumeration; with no owner device it yields
                // nothing.
                if (_ownerDevice != null)
                {
                    foreach (var comp in _ownerDevice.Components)
                    {
                        // Every component of the owner device must be a VPBusComponent; any other
                        // type throws InvalidCastException here.
                        var cmp = (VPBusComponent)comp;
                        if (!cmp.IsVirtuellComponent)
                        {
                            // Only fieldbus master components contribute, and of their master
                            // elements only non-virtual ones with a fieldbus configuration.
                            if (comp is ICmpFieldbusMaster)
                            {
                                var cmpFm = comp as ICmpFieldbusMaster;
                                foreach (var mstr in cmpFm.MasterElements)
                                {
                                    var fm = mstr;
                                    if (!fm.IsVirtuellBusMaster && (fm.FieldbusConfiguration != null))
                                    {
                                        var ium = fm as IVPItemUIOwner;
                                        // A master is skipped unless it has a tree UI, so the
                                        // children yielded are UI tree nodes, not business
                                        // objects.
                                        if ((ium != null) && (ium.ItemUI != null) && ium.ItemUI.IsItemTree)
                                        {
                                            yield return ium.ItemUI.ItemTree;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the business items. Unused in this context.
        /// </summary>
        IEnumerable<VPObject> IVPTreeItemExtension.TreeBusinessItems 
        {
            // Returns null rather than an empty sequence.
            get { return null; } 
        }

        #endregion

        public VPCpuDezentralComponents(VPCpu300Device ownerDevice)
        {
            _ownerDevice = ownerDevice;
            // Both icons are the same folder image, so the node looks the same expanded or
            // collapsed.
            ItemUI = new VPItemUI(this) { IsItemTree = true };
            ItemUI.ImageSource = "/Pelnolia.Icons;component/Basic/GeneralFieldbusFolder_16.png";
            ItemUI.ExpandedImageSource = "/Pelnolia.Icons;component/Basic/GeneralFieldbusFolder_16.png";
        }
        
        /// <summary>
        /// Called when [dispose].
        /// </summary>
        protected override void OnDispose()
        {
            // The UI is disposed before base disposal.
            if (ItemUI != null) { ItemUI.OnDispose(); }
            base.OnDispose();
        }

       
        public string Name
        {
            get
            {
                // Name is unsupported in both directions; any read or write throws.
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public IVPItemDataObject ItemData
        {
            // Dereferences the owner device without a check, so it needs a non-null owner, unlike
            // SubItems, which returns null without one.
            get { return _ownerDevice.ItemData; }
        }

        public VPItemCollection SubItems
        {
            get { return OwnerDevice == null ? null : OwnerDevice.SubItems; }
        }

        /// <summary>
        /// Adding items and closing are unsupported; this node only mirrors the owner device.
        /// </summary>
        public bool TestAddItem(VPData.IVPItemDataObject data)
        {
            throw new NotSupportedException();
        }

        public IVPItem AddItem(VPData.IVPItemDataObject data)
        {
            throw new NotSupportedException();
        }

        public IVPItem AddItem(VPData.IVPItemDataObject data, string name)
        {
            throw new NotSupportedException();
        }

        public void Close()
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
