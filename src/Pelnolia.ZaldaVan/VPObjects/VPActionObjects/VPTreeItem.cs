/*
 * Adapts the object behind an item UI (ItemUI.ItemUIOwner) into a node for a tree view, getting
 * its caption, child nodes and tooltip texts from that owner and falling back to local values when
 * the owner does not supply them. Each delegating getter checks which optional interface the owner
 * implements, so one class serves commands, plain items and owners that build their own tree
 * content. Child sequences are lazy iterators and are rebuilt on every enumeration. The
 * constructor subscribes to the owner's SubItems collection so that changes there re-notify
 * TreeItems and TreeBusinessItems, and OnDispose removes that subscription.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPTypes;
using Pelnolia.ZaldaVan.VPTypes.Extension;

#endregion

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// TreeItem which connected to an ItemUI.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPTreeItem : VPObject, IVPTreeItem, IVPTreeItemTooltipOwner, IVPTreeItemExtendedCaptionOwner
    {
        #region Variables

        private bool _isSelected;
        private bool _isVisible;
        /// <summary>
        /// Holds the last caption read from the owner or set locally. The TreeCaption getter
        /// overwrites it on every read whenever the owner supplies a name, so a locally set caption
        /// lasts only while the owner supplies none.
        /// </summary>
        private string _caption;
        private bool _isActive;
        private bool _isExpanded;

        #endregion

        #region Properties

        /// <summary>
        ///     AutomationId property to define the automation id of tree item
        /// </summary>
        public string AutomationId
        {
            get
            {
                // A tree item bound to a command uses the command's Parameter as its automation
                // id; any other item uses its current caption. HasCommand is checked first, so the
                // cast to VPCommand cannot fail.
                return HasCommand
                    ? ((VPCommand)ItemUI.ItemUIOwner).Parameter
                        : TreeCaption;
            }
        }

        public int LanguageId
        {
            get;
            set;
        }

        /// <summary>
        ///     Command property to define commands for tree item or tree item owner
        /// </summary>
        public string Command
        {
            get;
            set;
        }

        /// <summary>
        ///     Image property to define screenshot or a preview image for tree item or tree item owner
        /// </summary>
        public string Image
        {
            get;
            set;
        }

        /// <summary>
        ///     FontWeight property to define font weight for tree item
        /// </summary>
        public FontWeight FontWeight
        {
            get;
            set;
        }

        /// <summary>
        ///     HasCommand property to define whether this tree item has a specific command or not
        /// </summary>
        public bool HasCommand
        {
            get
            {
                // Both conditions are needed: a null ItemUI returns false, and so does an owner of
                // any other type. AutomationId relies on this to guard its cast.
                return ItemUI != null && ItemUI.ItemUIOwner is VPCommand;
            }
        }

        /// <summary>
        ///     ItemUI property to define item ui which binded to this tree item
        /// </summary>
        public IVPItemUI ItemUI
        {
            get;
            set;
        }

        public IVPTreeItem TreeItemOwner
        {
            get;
            set;
        }

        /// <summary>
        ///     IsExpanded property to define whether this tree item is expanded or not
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                // The notification is raised only when the value really changes, so setting the
                // same value twice does not refresh bound views.
                if (_isExpanded == value)
                {
                    return;
                }
                _isExpanded = value;
                this.RaisePropertyChanged(p => p.IsExpanded);
            }
        }

        /// <summary>
        ///     IsSelected property to define whether this tree item is selected or not
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Same change-only notification rule as IsExpanded.
                if (_isSelected == value)
                {
                    return;
                }
                _isSelected = value;
                this.RaisePropertyChanged(x => x.IsSelected);
            }
        }

        /// <summary>
        ///     IsVisible property to define whether this tree item is visible or not
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            set
            {
                // Same change-only notification rule as IsExpanded. Items start visible, and
                // hidden sub-items are filtered out of the child sequences.
                if (_isVisible == value)
                {
                    return;
                }
                _isVisible = value;
                this.RaisePropertyChanged(p => p.IsVisible);
            }
        }

        /// <summary>
        ///     HasTreeItems property to define that this tree item has child tree items or not
        /// </summary>
        public bool HasTreeItems
        {
            get;
            set;
        }

        /// <summary>
        ///     HasTreeBusinessItems property to define that this tree item has child tree items or not
        /// </summary>
        public bool HasTreeBusinessItems
        {
            get;
            set;
        }

        /// <summary>
        ///     IsActive property to define whether this item is currently active or not
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                // Unlike the other flags, this setter has no equality check and always notifies.
                // It also derives FontWeight from the flag (true gives Bold, false gives Normal)
                // and raises FontWeight explicitly, because the FontWeight auto-property does not
                // notify on its own.
                _isActive = value;
                FontWeight = _isActive ? FontWeights.Bold : FontWeights.Normal;
                this.RaisePropertyChanged(p => p.IsActive);
                this.RaisePropertyChanged(p => p.FontWeight);
            }
        }

        /// <summary>
        ///     TreeCaption property to define header caption (or title or name) for tree item
        /// </summary>
        public virtual string TreeCaption
        {
            get
            {
                // Resolution order: an owner implementing IVPTreeItemExtension supplies the
                // caption; otherwise an IVPItem owner supplies its configured name; otherwise the
                // stored _caption is returned. Because the getter writes to _caption, a later
                // rename passes the owner-derived name as the old caption.
                if (ItemUI != null && ItemUI.ItemUIOwner != null)
                {
                    if (ItemUI.ItemUIOwner is IVPTreeItemExtension)
                    {
                        _caption = ((IVPTreeItemExtension)ItemUI.ItemUIOwner).TreeCaption;
                    }
                    else
                    {
                        if (ItemUI.ItemUIOwner is IVPItem)
                        {
                            _caption = ((IVPItem)ItemUI.ItemUIOwner).ItemData.Configurations.Name;
                        }
                    }
                }
                return _caption;
            }
            set
            {
                // The value is trimmed before use, so "  Report " is stored as "Report". A null
                // value throws here, so callers must pass a string.
                var newValue = value.Trim();
                if (ItemUI != null && ItemUI.ItemUIOwner is IVPTreeItemRename)
                {
                    // Rename receives the previous caption and the trimmed new one, and the local
                    // caption changes only when Rename returns true. The owner is marked as
                    // changed whether or not the rename succeeds, and the notification below is
                    // raised in both cases, so the view reads the caption again through the
                    // getter.
                    if (((IVPTreeItemRename)ItemUI.ItemUIOwner).Rename(_caption, newValue))
                    {
                        _caption = newValue;
                    }
                    VPItemUiHelperExtension.SetObjectAsChanged(ItemUI.ItemUIOwner);
                }
                else
                {
                    _caption = newValue;
                }
                this.RaisePropertyChanged(p => p.TreeCaption);
            }
        }

        /// <summary>
        ///     TreeItems property to define child tree items
        /// </summary>
        public virtual IEnumerable<object> TreeItems
        {
            get
            {
                // No children are produced unless HasTreeItems is set and an owner is present.
                // Because this is an iterator, the checks run each time the sequence is
                // enumerated, not when the property is read.
                if (HasTreeItems && ItemUI != null && ItemUI.ItemUIOwner != null)
                {
                    // An extension owner provides its own child list. The owner itself is skipped,
                    // so a node can never list itself as its own child.
                    if (ItemUI.ItemUIOwner is IVPTreeItemExtension
                        && ((IVPTreeItemExtension)ItemUI.ItemUIOwner).TreeItems != null)
                    {
                        foreach (var o in ((IVPTreeItemExtension)ItemUI.ItemUIOwner).TreeItems)
                        {
                            if (o != ItemUI.ItemUIOwner)
                            {
                                yield return o;
                            }
                        }
                    }
                    else
                    {
                        // Otherwise both sources may apply to one owner: first the commands whose
                        // UI is shown as a tree item, then the visible sub-items that have a tree
                        // item. For example, an owner with two tree commands and one visible tree
                        // sub-item yields three nodes in that order.
                        var commandExecuter = ItemUI.ItemUIOwner as IVPCommandExecuter;
                        if (commandExecuter != null)
                        {
                            foreach (var command in commandExecuter.Commands)
                            {
                                if (command.ItemUI.IsItemTree)
                                {
                                    yield return command.ItemUI.ItemTree;
                                }
                            }
                        }

                        var item = ItemUI.ItemUIOwner as IVPItem;
                        if (item != null)
                        {
                            foreach (var subItem in item.SubItems)
                            {
                                var itemUiOwner = subItem as IVPItemUIOwner;
                                // A sub-item is skipped when it has no item UI, is not shown as a
                                // tree item, or its tree item is hidden.
                                if (itemUiOwner == null || itemUiOwner.ItemUI == null || !itemUiOwner.ItemUI.IsItemTree || !itemUiOwner.ItemUI.ItemTree.IsVisible)
                                {
                                    continue;
                                }
                                yield return itemUiOwner.ItemUI.ItemTree;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same selection rules as TreeItems but yields the business sub-items themselves
        /// instead of their tree items, and includes no commands. A null owner produces nothing
        /// because the type checks below fail.
        /// </summary>
        public virtual IEnumerable<VPObject> TreeBusinessItems
        {
            get
            {
                if (HasTreeBusinessItems && ItemUI != null)
                {
                    if (ItemUI.ItemUIOwner is IVPTreeItemExtension
                        && ((IVPTreeItemExtension)ItemUI.ItemUIOwner).TreeBusinessItems != null)
                    {
                        foreach (var o in ((IVPTreeItemExtension)ItemUI.ItemUIOwner).TreeBusinessItems)
                        {
                            // Casting to object makes this a reference comparison against the
                            // owner, which leaves the owner out of its own list.
                            if ((object)o != ItemUI.ItemUIOwner)
                            {
                                yield return o;
                            }
                        }
                    }
                    else
                    {
                        var item = ItemUI.ItemUIOwner as IVPItem;
                        if (item != null)
                        {
                            foreach (var subItem in item.SubItems)
                            {
                                var itemUiOwner = subItem as IVPItemUIOwner;
                                if (itemUiOwner == null || itemUiOwner.ItemUI == null || !itemUiOwner.ItemUI.IsItemTree || !itemUiOwner.ItemUI.ItemTree.IsVisible)
                                {
                                    continue;
                                }
                                yield return subItem;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A variant of TreeItems that takes an owner's custom list from IVPTreeItemSingleExtension
        /// and, without one, yields only visible sub-item tree items, never commands.
        /// </summary>
        public IEnumerable<object> TreeItemsSingle
        {
        // ReSharper disable once PossibleNullReferenceException
            get
            {
                if (HasTreeItems && ItemUI != null && ItemUI.ItemUIOwner != null)
                {
                    if (ItemUI.ItemUIOwner is IVPTreeItemSingleExtension
                        && ((IVPTreeItemSingleExtension)ItemUI.ItemUIOwner).TreeItemsSingle != null)
                    {
                        foreach (var o in ((IVPTreeItemSingleExtension)ItemUI.ItemUIOwner).TreeItemsSingle)
                        {
                            if (o != ItemUI.ItemUIOwner)
                            {
                                yield return o;
                            }
                        }
                    }
                    else
                    {
                        var item = ItemUI.ItemUIOwner as IVPItem;
                        if (item != null)
                        {
                            foreach (var subItem in item.SubItems)
                            {
                                var itemUiOwner = subItem as IVPItemUIOwner;
                                if (itemUiOwner == null || itemUiOwner.ItemUI == null || !itemUiOwner.ItemUI.IsItemTree || !itemUiOwner.ItemUI.ItemTree.IsVisible)
                                {
                                    continue;
                                }
                                yield return itemUiOwner.ItemUI.ItemTree;
                            }
                        }
                    }
                }
            }
        }

        public string TooltipHeader
        {
            get
            {
                // Each tooltip part is delegated to an owner implementing IVPTreeItemTooltipOwner.
                // Without one, header, description, remark and preview image are null.
                if (ItemUI != null && ItemUI.ItemUIOwner is IVPTreeItemTooltipOwner)
                {
                    return ((IVPTreeItemTooltipOwner)ItemUI.ItemUIOwner).TooltipHeader;
                }

                return null;
            }
        }

        public string TooltipMessage
        {
            get
            {
                if (ItemUI != null && ItemUI.ItemUIOwner is IVPTreeItemTooltipOwner)
                {
                    return ((IVPTreeItemTooltipOwner)ItemUI.ItemUIOwner).TooltipMessage;
                }

                // The message is the only tooltip part with a non-null fallback, so every item
                // shows at least its caption.
                return TreeCaption;
            }
        }
        public string TooltipDescription
        {
            get
            {
                if (ItemUI != null && ItemUI.ItemUIOwner is IVPTreeItemTooltipOwner)
                {
                    return ((IVPTreeItemTooltipOwner)ItemUI.ItemUIOwner).TooltipDescription;
                }

                return null;
            }
        }
        public string TooltipRemark
        {
            get
            {
                if (ItemUI != null && ItemUI.ItemUIOwner is IVPTreeItemTooltipOwner)
                {
                    return ((IVPTreeItemTooltipOwner)ItemUI.ItemUIOwner).TooltipRemark;
                }

                return null;
            }
        }
        public System.Windows.Media.Imaging.BitmapSource TooltipPreviewImage
        {
            get
            {
                if (ItemUI != null && ItemUI.ItemUIOwner is IVPTreeItemTooltipOwner)
                {
                    return ((IVPTreeItemTooltipOwner)ItemUI.ItemUIOwner).TooltipPreviewImage;
                }

                return null;
            }
        }

        public bool HasExtendedTreeCaption
        {
            get
            {
                // True only when the owner implements the extended-caption interface and also
                // reports that it has an extended caption.
                return ItemUI != null && ItemUI.ItemUIOwner is IVPTreeItemExtendedCaptionOwner
                    && ((IVPTreeItemExtendedCaptionOwner)ItemUI.ItemUIOwner).HasExtendedTreeCaption;
            }
        }
        public string TreeCaptionExtended
        {
            get
            {
                if (ItemUI != null && ItemUI.ItemUIOwner is IVPTreeItemExtendedCaptionOwner)
                {
                    // Even an owner that implements the interface gets null here unless its flag
                    // is set, which keeps this value consistent with HasExtendedTreeCaption.
                    if (!((IVPTreeItemExtendedCaptionOwner)ItemUI.ItemUIOwner).HasExtendedTreeCaption)
                    {
                        return null;
                    }
                    return ((IVPTreeItemExtendedCaptionOwner)ItemUI.ItemUIOwner).TreeCaptionExtended;
                }

                return null;
            }
        }
        #endregion Properties

        #region Constructors

        /// <summary>
        ///     Constructor
        /// </summary>
        public VPTreeItem(IVPItemUI itemOwner)
        {
            // New items start visible and with both child flags set, so the child sequences are
            // produced unless a caller turns them off.
            _isVisible = true;
            ItemUI = itemOwner;
            HasTreeItems = HasTreeBusinessItems = true;
            // The subscription is made only when the owner at construction time is an IVPItem.
            // OnDispose removes it through the current ItemUI, so removal depends on that same
            // owner still being reachable there.
            if (ItemUI != null && ItemUI.ItemUIOwner is IVPItem)
            {
                ((IVPItem)ItemUI.ItemUIOwner).SubItems.CollectionChanged += OwnerSubItemsCollectionChanged;
            }
        }

        protected override void OnDispose()
        {
            if (ItemUI != null && ItemUI.ItemUIOwner is IVPItem)
            {
                ((IVPItem)ItemUI.ItemUIOwner).SubItems.CollectionChanged -= OwnerSubItemsCollectionChanged;
            }
            // Clearing ItemUI after unsubscribing makes every delegating getter fall back to local
            // values after disposal.
            ItemUI = null;
            base.OnDispose();
        }

        void IVPTreeItem.OnDispose()
        {
            // Lets code holding an IVPTreeItem trigger the protected disposal path.
            OnDispose();
        }

        private void OwnerSubItemsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // While the item UI has change notifications suspended, sub-item changes raise
            // nothing. Otherwise both child sequences are re-notified together, because both are
            // derived from SubItems.
            if (ItemUI != null && ItemUI.IsObjectChangeNotificationSuspended)
            {
                return;
            }
            this.RaisePropertyChanged(p => p.TreeItems);
            this.RaisePropertyChanged(p => p.TreeBusinessItems);
        }

        #endregion Constructors
    }
}
