/*
 * Builds a tree of items that mirrors a tree of item data objects. The constructor records owner,
 * project and data. Initialize then links the data back to the item and creates one child through
 * VPItemFactory for each entry in ItemData.SubObjects, passing this item and its project down,
 * with change notifications suspended meanwhile. Dispose, SendMessageToAllSubItems and
 * RemoveCommandBindings walk the same tree recursively. Close hands each child's Close to
 * VPApplicationDispatcherContainer.BackgroundAction.
 */
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPObjects.VPCollections;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;


namespace Pelnolia.ZaldaVan.VPObjects
{
    [ComVisible(false)]
    public abstract class VPItem : VPObject, IVPItemOwner, IVPItem, IVPGlobalEventCacheOwner, IVPMessages
    {
        #region Public Properties
        /// <summary>
        /// Subclasses that return true keep notifications active even while this item or its
        /// project has them suspended.
        /// </summary>
        protected virtual bool IsObjectNotificationForce => false;
        public virtual string Name
        {
            get
            {
                if (ItemData == null)
                    return ToString();
                return ItemData.Name;
            }
            set
            {
                if (ItemData.Name != value)
                {
                    ItemData.Name = value;
                    (this as VPItem).RaisePropertyChanged(p => p.Name);
                }
            }
        }

        public IVPItem ItemOwner
        {
            // An item with no owner reports itself, so the root of a tree is its own ItemOwner.
            get
            {
                return ((_ownerItem == null) ? this : _ownerItem as IVPItem);
            }
            internal set
            {
                // The value is stored only if it is also an IVPItemOwner; otherwise the field
                // becomes null and the getter falls back to this.
                _ownerItem = value as IVPItemOwner;

            }
        }

        public VPItemCollection SubItems
        {
            get { return _subItems; }
            protected set { _subItems = value; }
        }

        public IVPItemDataObject ItemData { get; private set; }
        public IVPProject OwnerProject
        {
            get { return _ownerProject; }
            set { _ownerProject = value; }
        }
        public override bool IsObjectChangeNotificationSuspended
        {
            // Suspension is inherited from the project: notifications are off if either this item
            // or OwnerProject has them suspended.
            get
            {
                if (IsObjectNotificationForce)
                    return false;
                if (OwnerProject == null)
                    return base.IsObjectChangeNotificationSuspended;
                return base.IsObjectChangeNotificationSuspended || OwnerProject.IsObjectChangeNotificationSuspended;
            }
            protected set { base.IsObjectChangeNotificationSuspended = value; }
        }
        #endregion

        #region Constructors
        protected VPItem(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
        {
            _ownerItem = owner;
            OwnerProject = ownerProject;
            ItemData = data;
            // The collection is created before Initialize runs so the children built there have
            // somewhere to go.
            SubItems = new VPItemCollection() { Owner = this };
            Initialize();
        }
        #endregion

        #region Initialize
        private void Initialize()
        {
            try
            {
                // Children are added with notifications off. The finally block sets suspension to
                // false even if creating a child throws, whatever the value was before.
                IsObjectChangeNotificationSuspended = true;
                if (ItemData != null)
                {
                    ItemData.OwnerItem = this;
                    if (OwnerProject == null)
                    {
                        // A VPProject of exactly that type built without a project becomes its own
                        // project. This happens before the child loop, so every child receives it;
                        // subclasses of VPProject do not pass this test.
                        if (this.GetType() == typeof(VPProject))
                            OwnerProject = (VPProject)(object)this;
                    }
                    foreach (var item in ItemData.SubObjects)
                    {
                        SubItems.Add(VPItemFactory.Instance.CreateItem(this, item, OwnerProject));
                    }
                }
            }
            finally
            {
                IsObjectChangeNotificationSuspended = false;
            }
        }

        protected override void OnDispose()
        {
            // References are cleared first, then the data and every child not yet disposed are
            // disposed, so disposing the root releases the whole tree. base.OnDispose runs last.
            _ownerItem = null;
            OwnerProject = null;
            if (ItemData != null)
                ItemData.Dispose();
            if (SubItems != null && SubItems.Count > 0)
            {
                foreach (VPItem item in SubItems)
                {
                    if (!item.IsDisposed)
                        item.Dispose();
                }
                SubItems.Clear();
            }
            base.OnDispose();
        }
        #endregion

        #region IVPMessages Members
        public virtual void SendMessageToAllSubItems(uint messageId)
        {
            // Children are handled before this item. For messageId 2, each item that has data gets
            // its Status set to Added.
            foreach (VPItem item in SubItems)
            {
                item.SendMessageToAllSubItems(messageId);
            }
            if (messageId == 2u && this.ItemData != null)
            {
                var tempStatus = this.ItemData.Status;
                this.ItemData.Status = EVPItemStatus.Added;
            }
        }

        public void SendMessageToOwner(uint messageId)
        {
        }
        #endregion

        #region Child Members
        public virtual bool TestAddItem(IVPItemDataObject data)
        {
            return false;
        }

        public virtual IVPItem AddItem(IVPItemDataObject data)
        {
            return null;
        }

        public virtual IVPItem AddItem(IVPItemDataObject data, string name)
        {
            return null;
        }
        #endregion

        #region Close Members
        public virtual void Close()
        {
            // Commands for this item are unregistered before its children's Close calls are handed
            // to BackgroundAction rather than invoked directly.
            if (this is IVPCommandExecuter)
                VPBindingManager.Instance.ModelViewManager.CommandManager.UnregisterCommands(this as IVPCommandExecuter);
            foreach (VPItem item in SubItems)
            {
                VPApplicationDispatcherContainer.BackgroundAction<VPItem>((child) => child.Close(), item);
            }
        }

        public virtual void RemoveCommandBindings()
        {
            // Works depth-first: children unregister their commands before this item does.
            if (SubItems == null)
                return;
            foreach (VPItem item in SubItems)
            {
                item.RemoveCommandBindings();
            }
            if (this is IVPCommandExecuter)
                VPBindingManager.Instance.ModelViewManager.CommandManager.UnregisterCommands(this as IVPCommandExecuter);
        }
        #endregion

        #region Private Members
        private IVPItemOwner _ownerItem;
        private VPItemCollection _subItems;
        private IVPProject _ownerProject;
        #endregion
    }
}
