/*
 * Sets the display state carried by an item's ItemUI.ItemInfo: busy status with its icon path
 * (added, changed, deleted, active, unchanged), compare results, errors and warnings. Setters that
 * mark an item as new, changed or deleted then walk up the owner chain and flag some ancestors as
 * sub-changed. SetObjectActive instead walks up to a matching collection owner and calls its
 * ResetChildActiveStatus by reflection. Setters that test IsItemInfo do nothing until
 * InitItemInfo, or SetObjectSaveFailed, has switched it on.
 */
using System.Linq;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPFunctions
{
    [ComVisible(false)]
    public static class VPItemUiHelperExtension
    {
        #region PRIVATES

        private static void InitItemInfo(IVPItemUIOwner obj)
        {
            // Skipped when ItemUI is null; otherwise it switches item info on and marks it busy,
            // which ResetObjectStatus then clears again.
            if (obj.ItemUI != null)
            {
                obj.ItemUI.IsItemInfo = true;
                obj.ItemUI.ItemInfo.IsBusy = true;
            }
        }

        private static IVPItem GetItemOwner(IVPItemUIOwner obj)
        {
            // Returns the owner only when obj is an item whose owner is a UI owner, is not obj
            // itself and lists obj among its SubItems; any null result ends the upward walks.
            var objTree = obj as IVPItem;
            if ((objTree == null) || (!(objTree.ItemOwner is IVPItemUIOwner))) return null;
            if (object.Equals(objTree, objTree.ItemOwner)) return null;
            if (!objTree.ItemOwner.SubItems.Contains((VPItem)objTree)) return null;
            return objTree.ItemOwner;
        }

        private static void SetOwnerSubChangedStatus(IVPItemUIOwner obj)
        {
            // For an owner of class device, component or item, the owner's own owner is flagged.
            // The recursion then restarts from that same owner's owner, so the class test runs on
            // every second level up. A null from the cast at the end returns at the next
            // GetItemOwner.
            var owner = GetItemOwner(obj);
            if (owner == null) return; // = ECUBase
            // if owner is of group "element" and class "Device" define owner as new change
            // Change 2013-09-11: also "ClassType = item" must be set as changed - necessary for Files (like Anybus)
            if ((owner.ItemData.ItemClass.Value == "device") ||
                (owner.ItemData.ItemClass.Value == "component") ||
                (owner.ItemData.ItemClass.Value == "item"))
                SetObjectAsSubChanged((IVPItemUIOwner)owner.ItemOwner);
            SetOwnerSubChangedStatus(owner.ItemOwner as IVPItemUIOwner);
        }

        private static void SetOwnerChildsInActive(IVPItemUIOwner obj)
        {
            var owner = GetItemOwner(obj);
            if (owner == null) return;
            // Only an element SymbolTable elementCollection owner gets ResetChildActiveStatus,
            // called by name with obj, its direct sub-item. For any other owner, the search
            // restarts from the owner's owner and tests that one's owner.
            if ((owner.ItemData.ItemClass.Value == "element") &&
                (owner.ItemData.ItemType.Value == "SymbolTable") &&
                (owner.ItemData.ItemCategory.Value == "elementCollection"))
                // == ProjectSolution
                VPExtensionHelper.InvokeMethod(owner, "ResetChildActiveStatus", new[] { typeof(IVPItem) }, new object[] { obj });
            else
                SetOwnerChildsInActive(owner.ItemOwner as IVPItemUIOwner);
        }

        #endregion PRIVATES

        #region USER INTERFACE

        public static bool IsObjectBusy(this IVPItemUIOwner obj)
        {
            // Only Added, Changed and Deleted count as busy. An item whose info is not switched on
            // is never busy, but ItemUI itself must be non-null.
            if (obj.ItemUI.IsItemInfo == false) return false;
            switch (obj.ItemUI.ItemInfo.BusyStatus)
            {
                case EVPItemStatus.Added:
                case EVPItemStatus.Changed:
                case EVPItemStatus.Deleted:
                    return true;
                default:
                    return false;
            }
        }

        public static void SetObjectSaveFailedStatus(this IVPItemUIOwner obj)
        {
            if (obj.ItemUI.IsItemInfo == false) return;
            // Only the busy icon changes; BusyStatus is left as it was.
            obj.ItemUI.ItemInfo.BusyImageSource =
                "/Pelnolia.Icons;component/Environment/ConfigError_16.png";
        }

        public static void SetObjectCompareStatus(this IVPItemUIOwner obj, bool equalCompareResult, string description, string message)
        {
            if (obj.ItemUI.IsItemInfo == false) return;
            // True shows the green icon and false the red one; the texts go into CompareInfo
            // unchanged.
            obj.ItemUI.ItemInfo.CompareImageSource = (equalCompareResult ? "/Pelnolia.Icons;component/Basic/Status_Green_16.png" : "/Pelnolia.Icons;component/Basic/Status_Red_16.png");
            obj.ItemUI.ItemInfo.IsCompared = true;
            obj.ItemUI.ItemInfo.CompareInfo.IsEqual = equalCompareResult;
            obj.ItemUI.ItemInfo.CompareInfo.Description = description;
            obj.ItemUI.ItemInfo.CompareInfo.Message = message;
            }

        public static void ResetObjectCompareStatus(this IVPItemUIOwner obj)
        {
            if (obj.ItemUI.IsItemInfo == false) return;
            // Only the flag is cleared; the icon and CompareInfo keep the last result.
            obj.ItemUI.ItemInfo.IsCompared = false;
        }
        
        public static void SetObjectErrorStatus(this IVPItemUIOwner obj)
        {
            if (obj.ItemUI.IsItemInfo == false) return;
            obj.ItemUI.ItemInfo.IsError = true;
            obj.ItemUI.ItemInfo.ErrorImageSource = "/Pelnolia.Icons;component/Environment/ConfigError_16.png";
        }

        public static void ResetObjectErrorStatus(this IVPItemUIOwner obj)
        {
            if (obj.ItemUI.IsItemInfo == false) return;
            obj.ItemUI.ItemInfo.IsError = false;
            }

        public static void SetObjectWarningStatus(this IVPItemUIOwner obj)
        {
            if (obj.ItemUI.IsItemInfo == false) return;
            obj.ItemUI.ItemInfo.IsWarning = true;
            obj.ItemUI.ItemInfo.WarningImageSource = "/Pelnolia.Icons;component/Environment/Inconsistence_16.png";
        }

        public static void ResetObjectWarningStatus(this IVPItemUIOwner obj)
        {
            if (obj.ItemUI.IsItemInfo == false) return;
            obj.ItemUI.ItemInfo.IsWarning = false;
        }

        public static void SetObjectSaveFailed(this IVPItemUIOwner obj, VPTypes.Interfaces.IVPException msg)
        {
            // Unlike SetObjectErrorStatus, this switches item info on itself, so it works on an
            // item not yet initialised, and it leaves IsBusy alone. With a null msg only the flag
            // and icon are set.
            if (obj.ItemUI == null) return;
            obj.ItemUI.IsItemInfo = true;
            obj.ItemUI.ItemInfo.IsError = true;
            obj.ItemUI.ItemInfo.ErrorImageSource = "/Pelnolia.Icons;component/Environment/ConfigError_16.png";
            if (msg == null) return;
            obj.ItemUI.ItemInfo.ErrorInfo.Source = msg.Source;
            obj.ItemUI.ItemInfo.ErrorInfo.Number = msg.ErrorCode;
            obj.ItemUI.ItemInfo.ErrorInfo.Description = msg.ToNormalizedString(true);
        }

        public static void ResetObjectChildStatus(this IVPItemUIOwner obj, string untilClassType)
        {
            if (obj == null) return;
            // Each item is reset before its children, depth first. An item whose class equals
            // untilClassType is reset but its sub-items are not; a null or empty untilClassType
            // resets the whole subtree.
            ResetObjectStatus(obj);
            var item = obj as IVPItem;
            if (item == null) return;
            if (item.ItemData == null) return;
            if (!string.IsNullOrEmpty(untilClassType) && item.ItemData.ItemClass.Value == untilClassType) return;
            foreach (var objTmp in item.SubItems.OfType<IVPItemUIOwner>())
                ResetObjectChildStatus(objTmp, untilClassType);
        }

        public static void ResetObjectStatus(this IVPItemUIOwner obj)
        {
            if (obj == null) return;
            InitItemInfo(obj);
            // Runs after InitItemInfo has set IsBusy true, so the end state is item info on, not
            // busy, Unchanged, no icon.
            obj.ItemUI.ItemInfo.IsBusy = false;
            obj.ItemUI.ItemInfo.BusyImageSource = string.Empty;
            obj.ItemUI.ItemInfo.BusyStatus = EVPItemStatus.Unchanged;
        }

        public static void SetObjectAsNew(this IVPItemUIOwner obj)
        {
            if (obj == null) return;
            InitItemInfo(obj);
            obj.ItemUI.ItemInfo.BusyImageSource = "/Pelnolia.Icons;component/Environment/Added_16.png";
            obj.ItemUI.ItemInfo.BusyStatus = EVPItemStatus.Added;
            // A new item is also selected in the tree before its ancestors are flagged.
            if (obj.ItemUI.IsItemTree) obj.ItemUI.ItemTree.IsSelected = true;
            SetOwnerSubChangedStatus(obj.ItemUI.ItemUIOwner);
        }

        public static void SetObjectAsChanged(this IVPItemUIOwner obj)
        {
            if ((obj == null) || (obj.ItemUI == null)) return;
            InitItemInfo(obj);
            // An item still marked Added stays Added and keeps its icon, and its owners are not
            // walked again; InitItemInfo has already set IsBusy by then.
            if (obj.ItemUI.ItemInfo.BusyStatus == EVPItemStatus.Added) return;
            obj.ItemUI.ItemInfo.BusyStatus = EVPItemStatus.Changed;
            obj.ItemUI.ItemInfo.BusyImageSource = "/Pelnolia.Icons;component/Environment/Changed_16.png";
            SetOwnerSubChangedStatus(obj.ItemUI.ItemUIOwner);
        }

        public static void SetObjectAsDeleted(this IVPItemUIOwner obj)
        {
            if ((obj == null) || (obj.ItemUI == null)) return;
            InitItemInfo(obj);
            obj.ItemUI.ItemInfo.BusyStatus = EVPItemStatus.Deleted;
            obj.ItemUI.ItemInfo.BusyImageSource = "/Pelnolia.Icons;component/Environment/Removed_16.png";
            // The item is hidden in the tree, not removed, so it stays among its owner's SubItems.
            if (obj.ItemUI.IsItemTree) obj.ItemUI.ItemTree.IsVisible = false;
            SetOwnerSubChangedStatus(obj.ItemUI.ItemUIOwner);
        }

        public static void SetObjectActive(this IVPItemUIOwner obj)
        {
            if ((obj == null) || (obj.ItemUI == null)) return;
            InitItemInfo(obj);
            // The owner's reset runs before this item's own icon and status are written. Active
            // has no status value of its own: BusyStatus becomes Changed, so IsObjectBusy reports
            // true.
            SetOwnerChildsInActive(obj);
            obj.ItemUI.ItemInfo.BusyImageSource = "/Pelnolia.Icons;component/Environment/Active_16.png";
            obj.ItemUI.ItemInfo.BusyStatus = EVPItemStatus.Changed;
        }

        // Needed because of current ItemTree in ItemUIOwner
        internal static void SetObjectAsSubChanged(this IVPItemUIOwner obj)
        {
            if ((obj == null) || (obj.ItemUI == null)) return;
            InitItemInfo(obj);
            // Only the icon changes, and only for an Unchanged item: BusyStatus stays Unchanged,
            // so IsObjectBusy stays false, and an Added, Changed or Deleted icon is not replaced.
            if (obj.ItemUI.ItemInfo.BusyStatus == EVPItemStatus.Unchanged)
                obj.ItemUI.ItemInfo.BusyImageSource = "/Pelnolia.Icons;component/Environment/Changed_16.png";
        }

        #endregion USER INTERFACE
    }
}
