/*
 * Presents a device's components as one folder node in the item tree. The constructor binds the
 * folder to its device and gives it a tree UI object with a folder icon, and OnDispose releases
 * that UI object. Each time either tree enumeration runs, it reads the device's components, sorts
 * them by rack and then by slot, and filters them. One enumeration yields each component's tree
 * node and the other yields the component itself. Sub-items and item data are taken from the
 * owning device instead of being kept here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.Bus;
using Pelnolia.ZaldaVan.VPManagement.Language;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Local components is a virtual folder which holds all local components of a specific device.
    /// Decision for a specific device will be done on construction time. But it is not mandatory
    /// that the referenced device has any or one single component available.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPCpuLocalComponents : VPObject, IVPItem, Pelnolia.ZaldaVan.VPTypes.Interfaces.IVPGlobalEventCacheOwner, IVPItemUIOwner, IVPTreeItemExtension
    {
        #region Properties

        public VPDevice OwnerDevice { get; set; }
        /// <summary>
        /// Null when OwnerDevice is null or its type does not implement IVPItem, because the cast
        /// uses as.
        /// </summary>
        public IVPItem ItemOwner
        {
            get
            {
                return OwnerDevice as IVPItem;
            }
        }
        /// <summary>
        /// Starts null and nothing in this class assigns it, so it stays null until a caller sets
        /// OwnerProject.
        /// </summary>
        private IVPProject _ownerProject = null;

        public IVPProject OwnerProject
        {
            get { return _ownerProject; }
            set { _ownerProject = value; }
        }

        public IVPItemUI ItemUI
        {
            get;
            set;
        }

        public string TreeCaption
        {
            get
            {
                // Read from the language manager on every access; nothing is cached here.
                return ZaldaVanLanguageManager.Instance.GetText(5000019);
            }
        }

        #region Implementation of IVPTreeItemExtension

        IEnumerable<object> IVPTreeItemExtension.TreeItems
        {
            get
            {
                // With no owner device the sequence is empty rather than null.
                if (OwnerDevice != null)
                {
                    // ToList takes a snapshot of the device's components when enumeration starts,
                    // because an iterator body only runs on the first MoveNext. OrderBy and ThenBy
                    // are stable, so components that share rack and slot keep their device order.
                    // Example: (rack 0, slot 2), (rack 1, slot 0), (rack 0, slot 1) come out as
                    // (0,1), (0,2), (1,0).
                    var components = OwnerDevice.Components.ToList()
                                                           .OrderBy(c => c.RackNumber)
                                                           .ThenBy(c => c.SlotNumber);
                    foreach (IVPComponent VPComponent in components)
                    {
                        VPBusComponent busCmponent = VPComponent as VPBusComponent;
                        // Virtual bus components are left out of the tree even when they have a
                        // tree UI.
                        if (busCmponent != null && busCmponent.IsVirtuellComponent)
                        {
                            continue;
                        }

                        // SLIO couplers are skipped only here; TreeBusinessItems keeps them, so
                        // the two sequences can differ in length.
                        if (VPComponent is VPComponentSlioCoupler)
                        {
                            continue;
                        }

                        IVPItemUIOwner uiOwner = VPComponent as IVPItemUIOwner;

                        // Nothing is yielded for a component that has no UI owner, has no UI
                        // object, or whose UI object is not marked for the tree.
                        if (uiOwner == null || uiOwner.ItemUI == null || uiOwner.ItemUI.IsItemTree == false)
                        {
                            // ... no item ... -> continue
                            continue;
                        }

                        // Add the tree item here
                        yield return uiOwner.ItemUI.ItemTree;
                    }
                }
            }
        }

        /// <summary>
        /// Return all components shown in the tree as business items.
        /// </summary>
        IEnumerable<VPObject> IVPTreeItemExtension.TreeBusinessItems
        {
            get
            {
                if (OwnerDevice != null)
                {
                    // Same snapshot and rack-then-slot ordering as in TreeItems.
                    var components = OwnerDevice.Components.ToList()
                                                           .OrderBy(c => c.RackNumber)
                                                           .ThenBy(c => c.SlotNumber);
                    foreach (IVPComponent VPComponent in components)
                    {
                        VPBusComponent busCmponent = VPComponent as VPBusComponent;
                        if (busCmponent != null && busCmponent.IsVirtuellComponent)
                        {
                            continue;
                        }

                        IVPItemUIOwner uiOwner = VPComponent as IVPItemUIOwner;

                        // Same UI test as in TreeItems, but SLIO couplers are not filtered out.
                        // Each component that passes is yielded cast with as to VPObject, which
                        // gives null for a component that does not derive from VPObject.
                        if (uiOwner == null || uiOwner.ItemUI == null || uiOwner.ItemUI.IsItemTree == false)
                        {
                            // ... no item ... -> continue
                            continue;
                        }

                        // Add the tree item here
                        yield return VPComponent as VPObject;
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Konstruktor

        /// <summary>
        /// Create a new instance of this class.
        /// </summary>
        /// <param name="ownerDevice">The owner device for this instance</param>
        public VPCpuLocalComponents(VPDevice ownerDevice)
        {
            // There is no null check; with a null device both tree enumerations are empty and
            // SubItems returns null.
            OwnerDevice = ownerDevice;

            // The folder marks itself for the tree and uses the same icon whether it is collapsed
            // or expanded.
            ItemUI = new VPItemUI(this)
            {
                IsItemTree = true,                         // Show this item in tree
                ImageSource = @"/Pelnolia.Icons;component/Basic/IoFolder_16.png",     // Set image for tree item
                ExpandedImageSource = @"/Pelnolia.Icons;component/Basic/IoFolder_16.png"     // Set image for expanded tree item
            };
        }

        protected override void OnDispose()
        {
            // Dispose the UI object
            if (ItemUI != null)
            {
                // The UI object is released before the base cleanup runs.
                ItemUI.OnDispose();
            }
            
            // Finally dispose this object
            base.OnDispose();
        }

        #endregion

        #region IVPItem Members

        public string Name
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public IVPItemDataObject ItemData
        {
            get
            {
                // Hands back the device's own data object, so this folder and its device share
                // item data.
                return OwnerDevice.ItemData;
            }
        }

        public VPItemCollection SubItems
        {
            get
            {
                // Sub-items belong to the device; the folder has no collection of its own and
                // returns null when it has no device.
                if (OwnerDevice != null)
                {
                    return OwnerDevice.SubItems;
                }

                return null;
            }
        }

        public bool TestAddItem(IVPItemDataObject data)
        {
            throw new NotImplementedException();
        }

        public IVPItem AddItem(IVPItemDataObject data)
        {
            throw new NotImplementedException();
        }

        public IVPItem AddItem(IVPItemDataObject data, string name)
        {
            throw new NotImplementedException();
        }

        public void Close()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
