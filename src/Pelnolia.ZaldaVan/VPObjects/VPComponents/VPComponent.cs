/*
 * Defines the abstract base for hardware components that sit in a device's rack and slot layout.
 * The constructor sets up the component's tree UI node. Init must run once the item data is
 * loaded: it caches the caption, slot and rack, and loads the Ob61 settings of CPU components.
 * While the component is in use, captions are derived from definition and configuration values,
 * and the component's elements are read live from its sub-items. ExchangeData runs on the
 * background dispatcher and writes metadata, Ob61 settings and every exchangeable element back
 * into the item data. After that it validates the item data against the elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Drawing = System.Drawing;

using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi.Base;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPTypes.Extension;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Abstract base class for rack and slot components; it is hidden from COM and implements the
    /// item, UI owner, exchange and tree-extension contracts.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class VPComponent : VPItem, IVPItemUIOwner, IVPComponent, IVPItem, IVPGlobalEventCacheOwner, IVPExchangeable, IVPTreeItemExtension 
    {
        /// <summary>
        /// Signature of ChangeComponent handlers; OnChangeComponent passes the component itself as
        /// the sender.
        /// </summary>
        public delegate void VPChangeComponentDelegate(IVPComponent sender);

        #region [Constants]
        public const string DELETE_COMPONENT_COMMAND_PARAMETER = "deleteComponent";
        public const string SM_DIAGNOSTIC_COMMAND_PARAMETER = "smDiagnostic";
        public const string DELETE_COMPONENT_SILENTLY_COMMAND_PARAMETER = "deleteComponentSilently";
        public const string COPY_COMPONENT_COMMAND_PARAMETER = "copyComponent";
        public const string CUT_COMPONENT_COMMAND_PARAMETER = "cutComponent";
        public const string PASTE_COMPONENT_COMMAND_PARAMETER = "pasteComponent";
        public const string EXPORT_CP_HW_WLD = "exportCPHwWld";
        #endregion

        #region [Events]
        /// <summary>
        /// Backing delegate for ChangeComponent; it is null while no handler is subscribed.
        /// </summary>
        VPChangeComponentDelegate _onChangeComponentEvent;

        public event VPChangeComponentDelegate ChangeComponent
        {
            // Lock-free subscribe: the loop takes a snapshot, builds the combined delegate and
            // swaps it in only if the field still equals the snapshot. Otherwise it retries with
            // the value CompareExchange returned, so concurrent subscribers never overwrite each
            // other.
            add
            {
                var tmpHandler2 = _onChangeComponentEvent;
                var tmpHandler3 = _onChangeComponentEvent;
                do
                {
                    tmpHandler2 = tmpHandler3;
                    tmpHandler3 = System.Threading.Interlocked.CompareExchange(ref _onChangeComponentEvent, (VPChangeComponentDelegate)Delegate.Combine(tmpHandler2, value), tmpHandler2);
                } while (!ReferenceEquals(tmpHandler3, tmpHandler2));
            }
            // Lock-free unsubscribe using the same compare-and-retry loop. Removing a handler that
            // is not subscribed leaves the delegate unchanged.
            remove
            {
                var tmpHandler2 = _onChangeComponentEvent;
                var tmpHandler3 = _onChangeComponentEvent;
                do
                {
                    tmpHandler2 = tmpHandler3;
                    tmpHandler3 = System.Threading.Interlocked.CompareExchange(ref _onChangeComponentEvent, (VPChangeComponentDelegate)Delegate.Remove(tmpHandler2, value), tmpHandler2);
                } while (!ReferenceEquals(tmpHandler3, tmpHandler2));
            }
        }
        #endregion

        #region [Fields]
        /// <summary>
        /// Cached slot number: Init reads it from the "slotNo" configuration value, and it stays 0
        /// when that value is missing or not an integer.
        /// </summary>
        int _slotNo = 0;
        /// <summary>
        /// Cached rack number, filled by Init from "rackNo" by the same rules as the slot number.
        /// </summary>
        int _rackNo = 0;
        string _comment;
        /// <summary>
        /// Running count of property changes, used only to number the debug lines in
        /// OnPropertyChanged.
        /// </summary>
        uint _propChangedCount = 0;
        #endregion

        #region [Properties]
        public IVPItemUI ItemUI { get; set; }
        /// <summary>
        /// Liefert true wenn Konfigurationsangaben vorhanden sind.
        /// </summary>
        public bool HasConfiguration
        {
            get
            {
                // An empty component yields false. Otherwise the result is true only if at least
                // one element implements IElementConfiguration.
                return Elements.Count() != 0 && Elements.OfType<IElementConfiguration>().Any();
            }
        }

        public virtual string Caption
        {
            get
            {
                //Bei CPU Komponenten wird dert im Tree angezeigt (Reihenfolge bei Anzeige siehe auch VPDataConvertFunction.GetTreeCaption):
                //> [templ_name] aus Komponente
                //   + falls template gleich "" dann [templ_name] vom darüber liegenden Device (CPU ist immer im Device enthalten)
                string captionName = ItemData.Definitions.GetValue("templ_name", "value");

                // A CPU with no template name of its own falls back to the template name of its
                // owner, which the code reads without a null check.
                if (string.IsNullOrEmpty(captionName) && (this is ICmpCpu))
                {
                    captionName = ItemOwner.ItemData.Definitions.GetValue("templ_name", "value");
                }

                //> [name] aus Komponente
                if (string.IsNullOrEmpty(captionName))
                {
                    // Last fallback is the configuration name, which can itself still be empty.
                    captionName = ItemData.Configurations.Name;
                }

                return captionName;
            }
        }

        public int SlotNumber
        {
            get { return _slotNo; }
            // The setter updates only the cache and the "slotNo" configuration value and raises no
            // property change. A negative value wraps in the uint cast, e.g. -1 is stored as
            // 4294967295.
            set
            {
                _slotNo = value;
                ItemData.Configurations.SetValue("slotNo", "value", (uint)_slotNo);
            }
        }

        public int RackNumber
        {
            get { return _rackNo; }
            // The rack setter follows the same rules as SlotNumber, writing "rackNo".
            set
            {
                _rackNo = value;
                ItemData.Configurations.SetValue("rackNo", "value", (uint)_rackNo);
            }
        }

        public virtual string ModulShortInfo
        {
            get
            {
                String modulShortInfo = ItemData.Definitions.GetValue("shortInfo", "value");

                // Without a "shortInfo" definition the short info falls back to Caption.
                if (string.IsNullOrEmpty(modulShortInfo))
                {
                    modulShortInfo = Caption;
                }

                return modulShortInfo;
            }
        }

        public virtual string ModulOrderInfo
        {
            get
            {
                return ItemData.Definitions.GetValue("orderNo", "value");
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                this.RaisePropertyChanged<VPComponent, string>(p => p.Comment);
            }
        }

        public IEnumerable<IVPElement> Elements
        {
            get
            {
                // Filters the current sub-items each time the sequence is enumerated, so the
                // result reflects items added or removed later.
                return SubItems.OfType<VPElement>().Select(item => (VPElement)item);
            }
        }

        public IEnumerable<VPElementCp> OnBoardCps
        {
            get
            {
                // Keeps only on-board CP elements and orders them by their VBus child slot,
                // ascending. OrderBy is stable, so CPs with equal slots keep their sub-item order.
                IEnumerable<IVPElement> list = Elements.Where(e => (e is VPElementCp) && ((VPElementCp)e).IsOnBoard);
                list = list.OrderBy(e => ((VPElementCp)e).OnBoardValues.VBusChildSlot);
                return list.Select(e => e as VPElementCp);
            }
        }

        public virtual string TreeCaption
        {
            get
            {
                // Inside a single-rack device, a CPU shows "Caption [Slot2]" and an HMI component
                // shows only its caption. Other modules show e.g. "DI16 [Slot4: ABC]" with the
                // order info. With several racks the format is "Caption [Rack:1, Slot3: ]".
                if (this.ItemOwner is VPDevice)
                {
                    VPDevice parentDevice = this.ItemOwner as VPDevice;

                    if (parentDevice.HardwareStructur.ComponentRacks.Count == 1)
                    {
                        if (this is ICmpCpu)
                        {
                            return String.Format("{0} [Slot{1}]", Caption, SlotNumber);
                        }
                        else if (this is IVPHmiComponent)
                        {
                            return String.Format("{0}", Caption);
                        }
                        else
                        {
                            return String.Format("{0} [Slot{1}: {2}]", Caption, SlotNumber, ModulOrderInfo);
                        }
                    }
                    else
                    {
                        return String.Format("{0} [Rack:{1}, Slot{2}: ]", Caption, RackNumber, SlotNumber);
                    }
                }

                // A component whose owner is not a VPDevice uses the rack/slot format without the
                // colon.
                return String.Format("{0} [Rack:{1}, Slot{2}]", Caption, RackNumber, SlotNumber);
            }
        }

        /// <summary>
        /// Elements as Tree 
        /// </summary>
        public virtual IEnumerable<object> TreeItems
        {
            get
            {
                // Null here means no tree items; callers must test for null instead of expecting
                // an empty sequence.
                return null;
            }
        }

        /// <summary>
        /// Liefert die TreeBusiness Items.
        /// </summary>
        /// <remarks>
        /// Wenn keine Items für diesen Zweck vorhanden sind muss NULL geliefert werden.
        /// </remarks>
        public virtual IEnumerable<VPObject> TreeBusinessItems
        {
            get
            {
                // Null signals that there are no business items, as the remarks require.
                return null;
            }
        }
        #endregion
        #region [Methods]
        protected VPComponent(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // The UI settings are applied between SuspendNotification and UnSuspendNotification.
            // The node starts invisible, without tree or business children, and uses the same icon
            // expanded and collapsed.
            ItemUI = new VPItemUI(this);
            ItemUI.SuspendNotification();
            ItemUI.IsItemTree = true;
            ItemUI.ItemTree.HasTreeItems = false;
            ItemUI.ItemTree.HasTreeBusinessItems = false;
            ItemUI.ItemTree.IsVisible = false;
            ItemUI.ExpandedImageSource = @"/Pelnolia.Icons;component/Basic/IoComponent_16.png";
            ItemUI.ImageSource = @"/Pelnolia.Icons;component/Basic/IoComponent_16.png";
            ItemUI.UnSuspendNotification();
        }

        protected override void OnDispose()
        {
            // The UI is disposed before the base disposal runs.
            if (ItemUI != null)
            {
                ItemUI.OnDispose();
            }
            base.OnDispose();
        }

        public virtual void Init()
        {
            // The tree caption falls back from the template name to the "name" configuration value
            // and then to ToString(). Unlike Caption, it has no CPU owner fallback.
            String captionTree = ItemData.Definitions.GetValue("templ_name", "value");

            if (string.IsNullOrEmpty(captionTree))
            {
                captionTree = ItemData.Configurations.GetValue("name", "value");
            }
            if (string.IsNullOrEmpty(captionTree))
            {
                captionTree = this.ToString();
            }
            ItemUI.ItemTree.TreeCaption = captionTree;
            
            // These lines write the backing fields directly rather than using the setters, so
            // loading does not write the values back to the configuration.
            if (!Int32.TryParse(ItemData.Configurations.GetValue("slotNo", "value"), out _slotNo))
            {
                _slotNo = 0;
            }
            if (!Int32.TryParse(ItemData.Configurations.GetValue("rackNo", "value"), out _rackNo))
            {
                _rackNo = 0;
            }
            
                 
            // Only CPU components with Ob61 settings load them here; ExchangeData saves them
            // again, so the two calls form a round trip.
            ICmpCpu cpuCmp = this as ICmpCpu;
            if (cpuCmp != null && cpuCmp.Ob61Settings != null)
            {
                cpuCmp.Ob61Settings.Load(ItemData);
            }

        }

        /// <summary>
        /// Invokes every subscriber synchronously on the calling thread and does nothing when no
        /// handler is attached.
        /// </summary>
        public void OnChangeComponent()
        {
            if (_onChangeComponentEvent != null)
            {
                _onChangeComponentEvent(this);
            }
        }

        public virtual bool ExchangeData()
        {
            // The whole exchange runs through BackgroundFunc, and its bool is the method's result.
            return VPApplicationDispatcherContainer.BackgroundFunc(() =>
                {
                    // Name, owner id, modification user, time and comment are written only while
                    // the item info exists and reports busy.
                    if (ItemUI.IsItemInfo && ItemUI.ItemInfo.IsBusy)
                    {
                        // Example: "CPU 1 [Slot2]" becomes "CPU_1_[Slot2]". Captions longer than
                        // 64 characters are cut to their first 64.
                        string name = TreeCaption.Replace(" ", "_");
                        if (name.Length > 64) { name = name.Substring(0, 64); };
                        ItemData.Name = name;
                        ItemData.Data.SetValue("sort", "elementary");
                        if (ItemOwner != null)
                        {
                            ItemData.Data.SetValue("ownerid", this.ItemOwner.ItemData.DataGuid);
                        }

                        // Uses the logged-in application user if there is one, otherwise the
                        // operating-system user name.
                        String userName = VPBindingManager.Instance.UserManagement.CurrentUser != null ? VPBindingManager.Instance.UserManagement.CurrentUser.Name : Environment.UserName;
                        ItemData.Definitions.SetValue("modificationUser", "value", userName);
                        ItemData.Definitions.SetValue("modificationtime", "value", VPDataConvertFunction.GetUtcTimeStamp(DateTime.Now));
                        ItemData.Configurations.Comment = Comment;
                    }

                    ICmpCpu cpuCmp = this as ICmpCpu;
                    if (cpuCmp != null && cpuCmp.Ob61Settings != null)
                    {
                        cpuCmp.Ob61Settings.Save(ItemData);
                    }


                    // Any stops at the first element whose exchange returns false, so later
                    // elements are not exchanged. The method then logs, returns false and skips
                    // validation.
                    if (Elements.OfType<IVPExchangeable>().Any(elem => !VPApplicationDispatcherContainer.BackgroundFunc<bool>(elem.Exchange)))
                    {
                        VPLoggingFunctions.Write(this, string.Format("Exchanging any parameter data of component {0} is failed", Name), VPLogCategory.ProjectLog);
                        return false;
                    }

                    // Validation runs only after every exchangeable element has succeeded; a
                    // failure is logged and returns false.
                    if (!ItemData.Validate(Elements.Cast<VPElement>()))
                    {
                        VPLoggingFunctions.Write(this, string.Format("Validate of component {0} is failed", Name), VPLogCategory.ProjectLog);
                        return false;
                    }

                    return true;
                });
        }

        /// <summary>
        /// The explicit interface implementation forwards to ExchangeData, so overrides of
        /// ExchangeData also apply here.
        /// </summary>
        bool IVPExchangeable.Exchange()
        {
            return ExchangeData();
        }

        public override void OnPropertyChanged(string propertyName)
        {
            // The counter is pre-incremented, so the first logged change is numbered 1.
            VPDebugProvider.WriteLine(String.Format(@"Component Property Change: {0} -- {1}", ++_propChangedCount, propertyName), null);

            base.OnPropertyChanged(propertyName);
        }
        #endregion
    }
}
