/*
 * Base for data items arranged in a tree: each object holds its content, definitions and
 * configurations in three containers, loads them through a data manager and accessor, and saves,
 * clones or moves itself to another data source together with its SubObjects. Loading is lazy: the
 * status starts Empty, and the first read of Data, Definitions or Configurations, or the first
 * non-Empty status assignment, runs Init, which loads only when DataManager and Accessor are both
 * set. The Status setter is the shared state machine: Unchanged and Added flow down into children,
 * while Changed and Deleted raise an Unchanged owner and parent to Changed. Children are saved
 * only after the object itself saved successfully, and failures go to an owner that implements
 * IVPItemUIOwner.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Xml.Linq;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Extension;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using Pelnolia.ZaldaVan.VPException;

namespace Pelnolia.ZaldaVan.VPObjects.VPData {

    /// <summary>
    /// The class is hidden from COM even when its assembly exposes types to COM.
    /// </summary>
    [ComVisible(false)]
    public abstract class VPItemDataObject : IVPItemDataObject {

        #region Delegates

        /// <summary>
        /// Lets DisposeOwnerItem hand itself to the UI dispatcher with the disposable as its single
        /// argument.
        /// </summary>
        private delegate void VPDisposeOwnerItemDelegate(IDisposable disposable);

        #endregion Delegates

        #region Fields

        /// <summary>
        /// The data content of the instance.
        /// </summary>
        protected internal VPItemDataContent ItemData;
        /// <summary>
        /// Definitions and configurations are reached through the Definitions and Configurations
        /// getters, which call Init first while the status is Empty; ItemData, by contrast, is read
        /// directly by the simple properties below without that check.
        /// </summary>
        private VPItemDataDefinition _itemDefinitions;
        private VPItemDataConfiguration _itemConfigurations;
        /// <summary>
        /// Empty marks the object as not yet loaded: the first read of Data, Definitions or
        /// Configurations, or the first assignment of a non-Empty Status, runs Init.
        /// </summary>
        private EVPItemStatus _status = EVPItemStatus.Empty;

        #endregion Fields

        #region VPItemBaseObject

        /// <summary>
        /// Base Constructor
        /// </summary>
        protected VPItemDataObject() {
            // No manager or accessor is set here, so a later Init loads nothing until both have
            // been assigned.
            Initialize();
        }

        /// <summary>
        /// Base Constructor
        /// </summary>
        /// <param name="manager">The manager</param>
        /// <param name="accessor">The accessor</param>
        /// <param name="id">a link</param>
        protected VPItemDataObject(IVPDataManagement manager, IVPDataAccessor accessor, int id) {
            DataManager = manager;
            Accessor = accessor;
            // Initialize must run before SetValue, because it creates the ItemData container that
            // the int key is written into under "link".
            Initialize();

            ItemData.SetValue("link", id);
        }

        /// <summary>
        ///     Base Constructor
        /// </summary>
        /// <param name="manager">The manager</param>
        /// <param name="accessor">The accessor</param>
        /// <param name="id">a id</param>
        protected VPItemDataObject(IVPDataManagement manager, IVPDataAccessor accessor, Guid id) {
            DataManager = manager;
            Accessor = accessor;
            Initialize();

            // The Guid identity goes under "id", while the int constructor fills "link"; the
            // status stays Empty, so nothing is loaded yet.
            ItemData.SetValue("id", id);
        }

        private void Initialize() {
            // Each container receives this object as its owner. The six classification attributes
            // start with empty values and are filled only by InitObjectAttribut, from the accessor
            // context.
            ItemData = new VPItemDataContent(this);
            _itemDefinitions = new VPItemDataDefinition(this);
            _itemConfigurations = new VPItemDataConfiguration(this);
            SubObjects = new ObservableCollection<IVPItemDataObject>();
            ItemClass = VPItemClassAttribute.CreateValue("");
            ItemBaseType = VPItemBaseTypeAttribute.CreateValue("");
            ItemType = VPItemTypeAttribute.CreateValue("");
            ItemCategory = VPItemCategoryAttribute.CreateValue("");
            ItemGroup = VPItemGroupAttribute.CreateValue("");
            ItemSort = VPItemSortAttribute.CreateValue("");
        }

        /// <summary>
        ///     Setzt die Accessor-Eigenschaften rekursiv für alle Subobjekte.
        /// </summary>
        /// <param name="accessor">
        ///     The accessor.
        /// </param>
        public void SetAccessorRecursive(IVPDataAccessor accessor) {
            // Only the accessor reference changes; the accessor's Context and this object's status
            // are left as they are, and every child receives the same accessor instance.
            Accessor = accessor;
            if (SubObjects != null) SubObjects.ForEach(so => so.SetAccessorRecursive(accessor));
        }

        private void SetSubDataStatus(EVPItemStatus status) {
            // Definitions and configurations follow the new status. Children that are Empty,
            // Loading or Deleted keep theirs, so unloaded children are not forced to load and
            // deleted ones stay deleted; the rest get the status through their own Status setter,
            // which carries it further down.
            Definitions.Status = status;
            Configurations.Status = status;
            foreach (var sub in SubObjects.Where(sub => sub.Status != EVPItemStatus.Empty
                                                                && sub.Status != EVPItemStatus.Loading
                                                                && sub.Status != EVPItemStatus.Deleted))
                sub.Status = status;
            // Only Added resets identities. For example, a loaded object switched to Added gets a
            // fresh DataGuid and DataLink -1, so it no longer carries the identity of the record
            // it was loaded from.
            if (status == EVPItemStatus.Added) SetDataObjectContentAsNew();
        }

        private void SetDataObjectContentAsNew() {
            //bei speichern neu auch neue guid setzen
            DataGuid = Guid.NewGuid();
            DataLink = -1;
            //set ressourcen to defaults
            Data.SetValue("ressourcenId", Guid.Empty);
            Data.SetValue("ressourcenLink", 0);
            // Each attribute entry gets its own new id, link -1 and cleared resource reference,
            // mirroring what was just done for the object itself.
            foreach (var attribut in Data.Attributs.Data) {
                attribut.Value.SetValue("id", Guid.NewGuid());
                attribut.Value.SetValue("link", -1);
                attribut.Value.SetValue("ressourcenId", Guid.Empty);
                attribut.Value.SetValue("ressourcenLink", 0);
            }
        }

        /// <summary>
        ///     Reset change status of Object with Childs
        /// </summary>
        protected void Reset() {
            // An Empty object stays Empty, so it still loads lazily. The field is written
            // directly, bypassing the Status setter, so nothing propagates to children or to the
            // owner and parent; only an owner whose ItemUI is an item-info view is asked to reset
            // its displayed status.
            if (_status != EVPItemStatus.Empty) {
                _status = EVPItemStatus.Unchanged;
                if (ItemUiOwner != null && ItemUiOwner.ItemUI != null && ItemUiOwner.ItemUI.IsItemInfo)
                    ItemUiOwner.ResetObjectStatus();
            }
        }

        /// <summary>
        /// Speichert die Kindobject der aktuellen Instanz
        /// </summary>
        /// <returns>ActionResult</returns>
        protected virtual bool SaveChilds() {
            // FirstOrDefault stops at the first child whose SaveFromStrategy returns false, so
            // children after it are not saved at all. Unchanged or Empty children count as
            // successful as long as they have a manager and an accessor.
            var subSaveFaildObject = SubObjects.FirstOrDefault(subObject => !subObject.SaveFromStrategy());

            if (subSaveFaildObject != null) {
                // The failing child's exception is copied onto this object's accessor, so the
                // caller sees why the subtree failed; in Save this also forces the rollback.
                Accessor.AccessorException = subSaveFaildObject.Accessor.AccessorException;
                if (ItemUiOwner != null)
                    ItemUiOwner.SetObjectSaveFailed(subSaveFaildObject.Accessor.AccessorException);
                return false;
            }
            return true;
        }

        private static void CloneSubItem(VPAccessorDataContext.EVPDataSourceBaseContext targetDataContext,
                                         VPItemDataObject thisClone,
                                         IVPItemDataObject subSourceItem,
                                         bool changeDatacontextSubitems) {
            // With changeDatacontextSubitems the whole subtree moves to the target context;
            // without it, each child keeps its own accessor context. For example, Clone() passes
            // false, so its children stay where they are.
            var dataContext = changeDatacontextSubitems
                                  ? targetDataContext
                                  : subSourceItem.Accessor.Context;
            var cloneSubObject = subSourceItem.Clone(dataContext, changeDatacontextSubitems);

            // Item-like targets keep the child under the same owner as the clone and make the
            // clone its Parent. Module, component and template targets make the clone itself the
            // owner and leave Parent as the child's Clone set it. A context in neither list sets
            // neither.
            switch (targetDataContext) {
                case VPAccessorDataContext.EVPDataSourceBaseContext.Item:
                case VPAccessorDataContext.EVPDataSourceBaseContext.ElementGroup:
                case VPAccessorDataContext.EVPDataSourceBaseContext.Element:
                case VPAccessorDataContext.EVPDataSourceBaseContext.ItemSolution:
                case VPAccessorDataContext.EVPDataSourceBaseContext.ItemProject:
                case VPAccessorDataContext.EVPDataSourceBaseContext.ParentItem:
                case VPAccessorDataContext.EVPDataSourceBaseContext.ElementTemplate:
                    cloneSubObject.OwnerItem = thisClone.OwnerItem;
                    cloneSubObject.Parent = thisClone;
                    break;
                case VPAccessorDataContext.EVPDataSourceBaseContext.Modul:
                case VPAccessorDataContext.EVPDataSourceBaseContext.Component:
                case VPAccessorDataContext.EVPDataSourceBaseContext.Template:
                case VPAccessorDataContext.EVPDataSourceBaseContext.TemplateItem:
                case VPAccessorDataContext.EVPDataSourceBaseContext.DeviceTemplate:
                case VPAccessorDataContext.EVPDataSourceBaseContext.ComponentTemplate:
                    cloneSubObject.OwnerItem = thisClone;
                    break;
            }
            thisClone.SubObjects.Add(cloneSubObject);
        }

        #endregion VPItemBaseObject

        #region Public abstract methods

        /// <summary>
        /// The Dataguid
        /// </summary>
        public abstract Guid DataGuid { get; set; }

        /// <summary>
        /// The DataLink
        /// </summary>
        public abstract int DataLink { get; set; }

        /// <summary>
        /// init object
        /// </summary>
        /// <param name="subObjectLevel"> </param>
        /// <returns>result</returns>
        public abstract bool Init(int subObjectLevel);

        /// <summary>
        /// Initiate SubData    for VPItemDataElementGroup
        /// </summary>
        /// <param name="subObjectLevel">(In) Flag if Subend Objekte initialized</param>
        internal abstract void InitSubData(int subObjectLevel);

        #endregion Public abstract methods

        #region Public properties:

        /// <summary>
        /// The name
        /// </summary>
        public virtual string Name {
            // These simple properties read and write ItemData directly rather than Data, so they
            // never trigger the lazy Init. On an Empty object they see only what the constructor
            // or a caller stored, such as "id" or "link".
            get { return ItemData.GetValue("name"); }
            set { ItemData.SetValue("name", value); }
        }

        /// <summary>
        /// The Image
        /// </summary>
        public virtual string Image {
            get { return ItemData.GetValue("icon"); }
            set { ItemData.SetValue("icon", value); }
        }

        /// <summary>
        /// The common template Link
        /// </summary>
        public int BaseLink {
            get { return ItemData.GetValue<int>("base_link"); }
            set { ItemData.SetValue("base_link", value); }
        }

        /// <summary>
        /// Owner of item
        /// </summary>
        public virtual Guid OwnerId {
            get { return ItemData.GetGuidValue("ownerid"); }
            set { ItemData.SetValue("ownerid", value); }
        }

        /// <summary>
        /// Link of owner
        /// </summary>
        public virtual int OwnerLink {
            get { return ItemData.GetValue<int>("ownerlink"); }
            set { ItemData.SetValue("ownerlink", value); }
        }

        /// <summary>
        /// ID of Parent
        /// </summary>
        public Guid ParentId {
            get { return ItemData.GetGuidValue("parentid"); }
            set { ItemData.SetValue("parentid", value); }
        }

        /// <summary>
        /// Link of Parent
        /// </summary>
        public int ParentLink {
            get { return ItemData.GetValue<int>("parentlink"); }
            set { ItemData.SetValue("parentlink", value); }
        }

        /// <summary>
        /// The TemplateItemLink
        /// </summary>
        public int TemplateItemLink { get; set; }

        /// <summary>
        /// The TemplateLink
        /// </summary>
        public int DataTemplateLink {
            // The three template fields are cleared together by DataSourceChange when an item
            // moves to project management.
            get { return ItemData.GetValue<int>("template_link"); }
            set { ItemData.SetValue("template_link", value); }
        }

        /// <summary>
        /// The TemplateId
        /// </summary>
        public Guid DataTemplateGuid {
            get { return ItemData.GetGuidValue("template_id"); }
            set { ItemData.SetValue("template_id", value); }
        }

        /// <summary>
        /// The TemplateGroupId
        /// </summary>
        public Guid DataTemplateGroupId {
            get { return ItemData.GetGuidValue("template_group_id"); }
            set { ItemData.SetValue("template_group_id", value); }
        }

        /// <summary>
        /// The parent VPItem of this instance.
        /// </summary>
        public object OwnerItem { get; set; }

        /// <summary>
        /// The parent VPItemBase of this instance.
        /// </summary>
        public virtual IVPItemDataObject Parent { get; set; }

        /// <summary>
        /// It's set in InitObectAttributes method. It's very import that the attribute is set correctly.
        /// </summary>
        public VPItemClassAttribute ItemClass { get; private set; }

        /// <summary>
        /// It's set in InitObectAttributes method. It's very import that the attribute is set correctly.
        /// </summary>
        public VPItemBaseTypeAttribute ItemBaseType { get; private set; }

        /// <summary>
        /// It's set in InitObectAttributes method. It's very import that the attribute is set correctly.
        /// </summary>
        public VPItemTypeAttribute ItemType { get; private set; }

        /// <summary>
        /// It's set in InitObectAttributes method. It's very import that the attribute is set correctly.
        /// </summary>
        public VPItemCategoryAttribute ItemCategory { get; private set; }

        /// <summary>
        /// It's set in InitObectAttributes method. It's very import that the attribute is set correctly.
        /// </summary>
        public VPItemGroupAttribute ItemGroup { get; private set; }

        /// <summary>
        /// It's set in InitObectAttributes method. It's very import that the attribute is set correctly.
        /// </summary>
        public VPItemSortAttribute ItemSort { get; private set; }

        /// <summary>
        /// The collection of child elements.
        /// </summary>
        public ObservableCollection<IVPItemDataObject> SubObjects { get; private set; }

        /// <summary>
        /// Identifie Subobject is a cpu
        /// </summary>
        public bool HasCpu => SubObjects.Any(item => item.ItemClass.Value == "component" && item.ItemCategory.Value == "cpuComponent");

        /// <summary>
        /// The status of this ItemBase Object.
        /// </summary>
        public virtual EVPItemStatus Status {
            get { return _status; }
            set {
                // Deleted and Loading are sticky here: once either is set, every assignment is
                // ignored, so a deleted object cannot be revived and a load in progress cannot be
                // overwritten through the setter. InternalInitialize and Reset leave Loading by
                // writing the field directly.
                if (_status == EVPItemStatus.Deleted || _status == EVPItemStatus.Loading) return;
                if (Equals(_status, value)) return;
                // An Added object stays Added when it is edited, so a new object changed before
                // saving is still treated as new by Save, SaveFromStrategy and Changes; for
                // example, Added followed by Changed leaves Added and propagates nothing.
                if (_status == EVPItemStatus.Added && value == EVPItemStatus.Changed) return;

                // Loading happens before the new status is written, so whatever status Init leaves
                // behind is overwritten by value right after.
                if (_status == EVPItemStatus.Empty && value != EVPItemStatus.Empty) Init();

                _status = value;
                //propagate status to all childs, excpet if new and unchanged state
                switch (_status) {
                    case EVPItemStatus.Unchanged:
                        SetSubDataStatus(EVPItemStatus.Unchanged);
                        break;

                    case EVPItemStatus.Added:
                        SetSubDataStatus(EVPItemStatus.Added);
                        break;

                    default:
                        {
                            // Here the status is Changed, Deleted or any value other than the
                            // excluded ones. It raises an Unchanged owner and an Unchanged parent
                            // to Changed, which climbs further through their own setters. For
                            // example, a child going from Unchanged to Changed marks its parent
                            // and then its grandparent, and the climb stops at the first ancestor
                            // that is not Unchanged.
                            if (_status != EVPItemStatus.Unchanged
                               && _status != EVPItemStatus.Loading
                               && _status != EVPItemStatus.Empty
                               ) {
                                if (OwnerItem is VPItemDataObject ownerItem && ownerItem.Status == EVPItemStatus.Unchanged)
                                    ownerItem.Status = EVPItemStatus.Changed;
                                if (Parent != null && Parent.Status == EVPItemStatus.Unchanged)
                                    Parent.Status = EVPItemStatus.Changed;
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// sets or gets the data accessor.
        /// </summary>
        public IVPDataAccessor Accessor { get; set; }

        /// <summary>
        /// sets or gets the DataManager
        /// </summary>
        public IVPDataManagement DataManager { get; set; }

        /// <summary>
        /// The data of the instance.
        /// </summary>
        public virtual VPItemDataContent Data {
            get {
                // As long as the status is Empty, the first access loads the object. During
                // InternalInitialize the status is already Loading, so reads made from inside the
                // load do not start it again.
                if (Status == EVPItemStatus.Empty) Init();
                return ItemData;
            }
            set { ItemData = value; }
        }

        /// <summary>
        /// The definition of the instance.
        /// </summary>
        public virtual VPItemDataDefinition Definitions {
            get {
                if (Status == EVPItemStatus.Empty) Init();
                return _itemDefinitions;
            }
        }

        /// <summary>
        /// The configuration of the instance.
        /// </summary>
        public virtual VPItemDataConfiguration Configurations {
            get {
                if (Status == EVPItemStatus.Empty) Init();
                return _itemConfigurations;
            }
        }

        /// <summary>
        /// The temporary data of the instance.
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// The IVPItemOwner cast to IVPItemUiOwner (if he could be cast)
        /// </summary>
        protected IVPItemUIOwner ItemUiOwner => OwnerItem as IVPItemUIOwner;

        #endregion Public properties:

        #region Singlevalue functions

        /// <summary>
        /// Identifie the status of this instance.
        /// </summary>
        protected bool IsChanged => Status == EVPItemStatus.Added || Status == EVPItemStatus.Changed || Status == EVPItemStatus.Deleted;

        /// <summary>
        /// Initialize the obect, so he can operate with the accessor.
        /// </summary>
        /// <returns>
        /// result of initialisation
        /// </returns>
        public virtual bool Init() {
            // Both branches run InternalInitialize synchronously on the calling thread, whatever
            // kind of thread it is.
            if (Thread.CurrentThread.IsBackground || Thread.CurrentThread.IsThreadPoolThread) return InternalInitialize();
            return InternalInitialize();
        }

        /// <summary>
        /// Internal Initialize Method
        /// </summary>
        /// <returns>is Initialized</returns>
        protected virtual bool InternalInitialize() {
            // Loading is set first, so the Definitions getter below and the Status setter do not
            // re-enter Init while loading runs.
            _status = EVPItemStatus.Loading;
            // Without both a manager and an accessor nothing is loaded, but the object still
            // leaves Empty: Reset below makes it Unchanged and the method reports true, so later
            // reads do not try again.
            if (DataManager != null && Accessor != null) {
                DataManager.LoadObject(this);
                // A non-empty "icon" value from the definitions overrides the Image stored in the
                // loaded data.
                if (!String.IsNullOrEmpty(Definitions.GetValue("icon", "value")))
                    Image = Definitions.GetValue("icon", "value");

                // Classification attributes are derived after loading, because most contexts read
                // them from the freshly loaded "class", "basetype", "type", "category", "group"
                // and "sort" keys.
                InitObjectAttribut();
            }
            // Reset ends the Loading state without propagating it, so loading marks neither
            // children nor ancestors.
            Reset();
            return true;
        }

        /// <summary>
        /// Speichert die Daten der Klasse im Speichersystem
        /// </summary>
        /// <returns>Ergebnis</returns>
        [Obsolete("Use save over strategy provider!", false)]
        public virtual bool Save() {
            // Only Unchanged and Empty start as success; Added, Changed and Deleted succeed only
            // if SaveObject says so. Without a manager or an accessor, this initial value is
            // returned unchanged.
            var successfullSaved = Status == EVPItemStatus.Unchanged || Status == EVPItemStatus.Empty;
            var isTransactionUsed = false;
            if (DataManager != null && Accessor != null) {
                try {
                    // Start with a SQL transaction
                    if (!Accessor.DataSource.IsTransactionUsed()) isTransactionUsed = Accessor.DataSource.BeginTransaction();

                    var dataIsChanged = Status == EVPItemStatus.Added || Status == EVPItemStatus.Changed;
                    var dataIsDeleted = Status == EVPItemStatus.Deleted;

                    if (dataIsChanged || dataIsDeleted) {
                        InitObjectAttribut();
                        successfullSaved = DataManager.SaveObject(Accessor, this);
                    }
                    if (!successfullSaved) {
                        if (ItemUiOwner != null)
                            ItemUiOwner.SetObjectSaveFailed(Accessor.AccessorException);
                    } else if (dataIsDeleted) {
                        // A deleted object's children are dropped from the tree without being
                        // saved one by one.
                        SubObjects.Clear();
                    } else {
                        // Children are saved only after this object itself was handled
                        // successfully, which includes the case where it was Unchanged.
                        successfullSaved = SaveChilds();
                    }
                } finally {
                    // Complete SQL Transaction
                    if (isTransactionUsed && Accessor.DataSource.IsTransactionUsed()) {
                        if (successfullSaved && Accessor.AccessorException == null) {
                            Accessor.DataSource.CommitTransaction();
                        } else {
                            Accessor.DataSource.RollbackTransaction();
                            successfullSaved = false;
                        }
                    }
                }
            }
            return successfullSaved;
        }

        /// <summary>
        /// Speichert die Daten der Klasse im Speichersystem
        /// </summary>
        /// <returns>Ergebnis</returns>
        public virtual bool SaveFromStrategy() {
            // Starts from the same value as Save, but opens no transaction of its own and returns
            // false when the manager or accessor is missing, even for an Unchanged object.
            var successfullSaved = Status == EVPItemStatus.Unchanged || Status == EVPItemStatus.Empty;

            if (DataManager != null && Accessor != null) {
                try {
                    var dataIsChanged = Status == EVPItemStatus.Added || Status == EVPItemStatus.Changed;
                    var dataIsDeleted = Status == EVPItemStatus.Deleted;
                    // Children are saved only for a newly Added object. A Changed or Unchanged
                    // object returns its own result without visiting its children, so changed
                    // children are not saved by this call.
                    var serialized = Status == EVPItemStatus.Added;

                    if (dataIsChanged || dataIsDeleted) {
                        InitObjectAttribut();
                        successfullSaved = DataManager.SaveObject(Accessor, this);
                    }
                    if (!successfullSaved) {
                        if (ItemUiOwner != null)
                            ItemUiOwner.SetObjectSaveFailed(Accessor.AccessorException);
                    } else if (dataIsDeleted) {
                        foreach (var subObject in SubObjects) {
                            // For each child whose owner is a VPObject that is not yet disposed,
                            // that owner removes the command binding for itself before the
                            // children are dropped.
                            if (subObject.OwnerItem is VPObject checkObject && !checkObject.IsDisposed) {
                                checkObject.RemoveCommandBinding(subObject.OwnerItem as IVPObject);
                            }
                        }
                        SubObjects.Clear();
                    } else if (serialized) {
                        successfullSaved = SaveChilds();
                    }
                    return successfullSaved;
                } catch (ZaldaVanException se) {
                    // A ZaldaVanException is reported to the UI owner and turned into a false
                    // result; other exceptions propagate.
                    ItemUiOwner?.SetObjectSaveFailed(se);
                }
            }
            return false;
        }

        /// <summary>
        /// Läd die Daten für die Klasse neu
        /// </summary>
        public virtual void ReLoad() {
            //lösche deleted childs
            var deletedSubObjects = SubObjects.Where(sub => sub.Status == EVPItemStatus.Deleted).ToList();
            // Deleted children are first copied to a list, so they can be removed from SubObjects
            // while iterating. An owner item that is not an IVPItem but is IDisposable is disposed
            // together with its child.
            if (deletedSubObjects.Any()) {
                foreach (var subObject in deletedSubObjects) {
                    SubObjects.Remove(subObject);
                    //delete ownerItem also, contract that remove object is first object
                    if (!(subObject.OwnerItem is IVPItem) && subObject.OwnerItem is IDisposable disposable)
                        DisposeOwnerItem(disposable);
                }
            }

            // The remaining children reload recursively before this object's status is reset. The
            // base ReLoad loads no data itself; it only prunes deleted children and resets status.
            foreach (var subObject in SubObjects)
                subObject.ReLoad();
            Reset();
        }

        private void DisposeOwnerItem(IDisposable disposable) {
            // Disposal is tied to the main UI container's dispatcher. On the dispatcher's thread
            // the owner item is disposed directly; from another thread, Invoke runs this same
            // method there synchronously, where CheckAccess then succeeds. Without a main UI
            // container nothing is disposed.
            if (VPBindingManager.Instance.ModelViewManager?.ModelOwner?.MainUiContainer != null) {
                if (VPBindingManager.Instance.ModelViewManager.ModelOwner.MainUiContainer.Dispatcher.CheckAccess()) disposable.Dispose();
                else
                    VPBindingManager.Instance.ModelViewManager.ModelOwner.MainUiContainer.Dispatcher.Invoke(new VPDisposeOwnerItemDelegate(DisposeOwnerItem), disposable);
            }
        }

        /// <summary>
        /// Initialize the ItemAttribute which are know values from dataobject
        /// </summary>
        public void InitObjectAttribut() {
            // Without an accessor the attributes keep their current values. Contexts not listed
            // below, for example ParentItem, TemplateItem or DeviceTemplate, also leave them
            // unchanged.
            if (Accessor == null) return;
            switch (Accessor.Context) {
                case VPAccessorDataContext.EVPDataSourceBaseContext.ItemSolution:
                    // Solutions and projects get fixed class and type values and an empty category
                    // and group; only the sort comes from the data.
                    ItemClass.Value = "item";
                    ItemBaseType.Value = "projectSolution";
                    ItemType.Value = "projectSolution";
                    ItemCategory.Value = "";
                    ItemGroup.Value = "";
                    ItemSort.Value = ItemData.GetValue("sort");
                    break;

                case VPAccessorDataContext.EVPDataSourceBaseContext.ItemProject:
                    ItemClass.Value = "item";
                    ItemBaseType.Value = "project";
                    ItemType.Value = "project";
                    ItemCategory.Value = "";
                    ItemGroup.Value = "";
                    ItemSort.Value = ItemData.GetValue("sort");
                    break;

                case VPAccessorDataContext.EVPDataSourceBaseContext.Item:
                    ItemClass.Value = "item";
                    ItemBaseType.Value = ItemData.GetValue("basetype");
                    ItemType.Value = ItemData.GetValue("type");
                    ItemCategory.Value = ItemData.GetValue("category");
                    ItemGroup.Value = ItemData.GetValue("group");
                    ItemSort.Value = ItemData.GetValue("sort");
                    break;

                case VPAccessorDataContext.EVPDataSourceBaseContext.Modul:
                case VPAccessorDataContext.EVPDataSourceBaseContext.Component:
                case VPAccessorDataContext.EVPDataSourceBaseContext.ComponentTemplate:
                    // Module and component contexts are the only ones that take the class from the
                    // stored "class" key. The others fix it, for example "item" for Item,
                    // "elementgruppe" for ElementGroup or "device" for Template.
                    ItemClass.Value = ItemData.GetValue("class");
                    ItemBaseType.Value = ItemData.GetValue("basetype");
                    ItemType.Value = ItemData.GetValue("type");
                    ItemCategory.Value = ItemData.GetValue("category");
                    ItemGroup.Value = ItemData.GetValue("group");
                    ItemSort.Value = ItemData.GetValue("sort");
                    break;

                case VPAccessorDataContext.EVPDataSourceBaseContext.ElementGroup:
                    ItemClass.Value = "elementgruppe";
                    ItemBaseType.Value = ItemData.GetValue("basetype");
                    ItemType.Value = ItemData.GetValue("type");
                    ItemCategory.Value = ItemData.GetValue("category");
                    ItemGroup.Value = ItemData.GetValue("group");
                    ItemSort.Value = ItemData.GetValue("sort");
                    break;

                case VPAccessorDataContext.EVPDataSourceBaseContext.Element:
                case VPAccessorDataContext.EVPDataSourceBaseContext.ElementTemplate:
                    ItemClass.Value = "element";
                    ItemBaseType.Value = ItemData.GetValue("basetype");
                    ItemType.Value = ItemData.GetValue("type");
                    ItemCategory.Value = ItemData.GetValue("category");
                    ItemGroup.Value = ItemData.GetValue("group");
                    ItemSort.Value = ItemData.GetValue("sort");
                    break;

                case VPAccessorDataContext.EVPDataSourceBaseContext.Template:
                    ItemClass.Value = "device";
                    ItemBaseType.Value = ItemData.GetValue("basetype");
                    ItemType.Value = ItemData.GetValue("type");
                    ItemCategory.Value = ItemData.GetValue("category");
                    ItemGroup.Value = ItemData.GetValue("group");
                    ItemSort.Value = ItemData.GetValue("sort");
                    break;
            }
        }

        /// <summary>
        /// Get parent object of current object from object tree
        /// </summary>
        /// <param name="parentId">paren id</param>
        /// <returns>parent object or null</returns>
        internal VPItemDataObject GetParent(Guid parentId) {
            // Depth-first search over the tree that matches either the data id or the template id,
            // so an object can also be found by its template id. The own check runs before the
            // Guid.Empty guard, so an empty id still matches this object when one of its ids is
            // empty, but it is never searched for below it.
            if (parentId == DataGuid || parentId == DataTemplateGuid)
                return this;

            if (parentId != Guid.Empty) {
                // Only children that are VPItemDataObject instances are searched. For an id two
                // levels down, the first child's subtree is searched completely before the second
                // child is checked.
                foreach (var subObject in SubObjects.OfType<VPItemDataObject>()) {
                    if (parentId == subObject.DataGuid || parentId == subObject.DataTemplateGuid)
                        return subObject;

                    var item = subObject.GetParent(parentId);
                    if (item != null)
                        return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Get Object Path
        /// </summary>
        /// <returns>Obejct Path</returns>
        public string GetObjectPath() {
            try {
                // Builds the path recursively from the root; for example, a root with ItemType
                // "project" and a child of type "device" gives "[project].[device]". The root
                // falls back to Name only when ItemType is null, and an exception anywhere in the
                // chain yields an empty string for the whole path.
                if (Parent != null && ItemType != null)
                    return $"{Parent.GetObjectPath()}.[{ItemType.Value}]";

                return $"[{(ItemType != null ? ItemType.Value : Name)}]";
            } catch (Exception) {
                return string.Empty;
            }
        }

        /// <summary>
        /// Clone objec with relation, Accessor depends on targetDataContext
        /// </summary>
        /// <param name="targetDataContext"> </param>
        /// <param name="changeDatacontextSubitems">change the data context of all childs</param>
        /// <returns>The clone.</returns>
        public virtual VPItemDataObject Clone(VPAccessorDataContext.EVPDataSourceBaseContext targetDataContext, bool changeDatacontextSubitems = true) {
            // The clone keeps this object's DataGuid and gets a new accessor from the same data
            // source, bound to the target context.
            var newItem = VPItemDataObjectFactory.Instance.CreateDataObject(DataManager, Accessor.DataSource.CreateAccessor(targetDataContext), DataGuid);
            newItem.OwnerItem = OwnerItem;
            // Clone Datalist
            newItem.Data.Owner = newItem;
            newItem.Data = Data.Clone(newItem.Data);

            newItem.InitObjectAttribut();
            // Clone Definitionlist
            newItem.Definitions.Owner = newItem;
            Definitions.Clone(newItem.Definitions);
            // Clone Configurationlist
            newItem.Configurations.Owner = newItem;
            Configurations.Clone(newItem.Configurations);

            // Clone Subobjects
            foreach (var subSourceItem in SubObjects.ToList())
                CloneSubItem(targetDataContext, newItem, subSourceItem, changeDatacontextSubitems);

            // The children were cloned from a list snapshot of the source's SubObjects, and each
            // clone was appended to newItem.SubObjects in source order.
            return newItem;
        }

        /// <summary>
        /// Clone object with relation, Accessor depends on current accessor
        /// </summary>
        /// <returns>The clone.</returns>
        public virtual VPItemDataObject Clone() {
            // Keeps the current context and every child's own context, so the copy lives in the
            // same place as the original.
            return Clone(Accessor.Context, false);
        }

        #endregion Singlevalue functions

        #region Multivalue functions

        /// <summary>
        ///     Change DataSource for object and childs
        /// </summary>
        /// <param name="newDataSource">
        ///     The new Datasource for the object.
        /// </param>
        /// <returns>
        /// Was DataSource changed
        /// </returns>
        public bool DataSourceChange(VPAccessorDataContext.EVPBindingType newDataSource) {
            // Uses the current data source's connector, so the new accessor comes from the same
            // connection base.
            return DataSourceChange(Accessor.DataSource.ConnectorBase, newDataSource);
        }

        /// <summary>
        ///     Change DataSource for object and childs
        /// </summary>
        /// <param name="connectorId">
        ///     A connector id.
        /// </param>
        /// <param name="newDataSource">
        ///     The new Datasource for the object.
        /// </param>
        /// <returns>
        /// Was DataSource changed
        /// </returns>
        public bool DataSourceChange(Guid connectorId, VPAccessorDataContext.EVPBindingType newDataSource) {
            // When the binding already matches, this level is left alone and counts as changed.
            var changed = Accessor.DataSource.TypeOfBinding == newDataSource;

            if (Accessor.DataSource.TypeOfBinding != newDataSource) {
                var context = Accessor.Context;
                // The context survives the accessor swap, except when moving to project
                // management. There, template contexts map to their working counterparts
                // (ComponentTemplate becomes Component, for example) and the template references
                // are cleared.
                Accessor = DataManager.GetAccessor(connectorId, newDataSource);
                Accessor.Context = context;

                if(newDataSource == VPAccessorDataContext.EVPBindingType.Projectmanagement)
                {
                    switch (context)
                    {
                        case VPAccessorDataContext.EVPDataSourceBaseContext.Template:
                        case VPAccessorDataContext.EVPDataSourceBaseContext.TemplateItem:
                        case VPAccessorDataContext.EVPDataSourceBaseContext.DeviceTemplate:
                            Accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Modul;
                            break;
                        case VPAccessorDataContext.EVPDataSourceBaseContext.ComponentTemplate:
                            Accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Component;
                            break;
                        case VPAccessorDataContext.EVPDataSourceBaseContext.ElementTemplate:
                            Accessor.Context = VPAccessorDataContext.EVPDataSourceBaseContext.Element;
                            break;
                    }

                    DataTemplateGroupId = Guid.Empty;
                    DataTemplateGuid = Guid.Empty;
                    DataTemplateLink = 0;
                }

                // Marking Added gives the object a new DataGuid, DataLink -1 and cleared resource
                // references through SetSubDataStatus, and pushes Added to the children. An object
                // that is already Added, Deleted or Loading ignores this.
                Status = EVPItemStatus.Added;
                changed = Accessor.DataSource.TypeOfBinding == newDataSource;
            }

            // Children are converted recursively, but Any stops at the first child that reports
            // false, so later children are not converted. The result is true only if every
            // non-null child reports true and this object's binding now matches.
            if (SubObjects.Count > 0)
                changed = !SubObjects.Any(subObject => subObject != null
                        && !subObject.DataSourceChange(connectorId, newDataSource))
                    && Accessor.DataSource.TypeOfBinding == newDataSource;

            return changed;
        }

        /// <summary>
        /// Validates and add elements from sourceList to the SubObjects
        /// </summary>
        /// <typeparam name="TObjectType"></typeparam>
        /// <param name="sourceList"></param>
        /// <returns></returns>
        public bool Validate<TObjectType>(IEnumerable<TObjectType> sourceList) where TObjectType : VPItem {
            // state added can be used only on new objects
            if (Status == EVPItemStatus.Added && !Equals(ItemCategory.Value, "codeUnit")) SetSubDataStatus(Status);

            // An Added object that is not a "codeUnit" first pushes Added down again, which renews
            // its own and its children's ids. Then each non-null source item whose ItemData is not
            // already a child (compared with Equals) is added. The check runs lazily after each
            // add, so duplicates within sourceList are added once, and the result is always true.
            foreach (var subObject in sourceList.Where(sourceObj => sourceObj != null
                                                                    && !SubObjects.Any(subObject =>
                                                                        Equals(sourceObj.ItemData, subObject))))
                SubObjects.Add(subObject.ItemData as VPItemDataObject);
            return true;
        }

        /// <summary>
        /// returns all changes between instance and SubObjects
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<IVPItemDataObject> Changes() {
            // An Added or Deleted object stands for its whole subtree, so its children are not
            // listed; any other status is searched further. For example, an Unchanged root with a
            // Changed child and an Added grandchild under an Unchanged child yields the Changed
            // child and the Added grandchild.
            if (Status == EVPItemStatus.Added || Status == EVPItemStatus.Changed || Status == EVPItemStatus.Deleted)
                yield return this;
            if (Status != EVPItemStatus.Added && Status != EVPItemStatus.Deleted)
                foreach (var returnObject in SubObjects.SelectMany(subObject => subObject.Changes()))
                    yield return returnObject;
        }

        /// <summary>
        /// returns all childs in instance and SubObjects
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<IVPItemDataObject> UnionOfChilds() {
            // Pre-order: each object comes before its descendants, and nothing is walked until the
            // sequence is enumerated.
            yield return this;
            foreach (var returnObject in SubObjects.SelectMany(subObject => subObject.UnionOfChilds()))
                    yield return returnObject;
        }

        /// <summary>
        /// count of all childs in instance
        /// </summary>
        /// <returns></returns>
        public int CountOfAllChilds() {
            // Counts this object too; for example, a root with two leaf children gives 1 + (1 + 1)
            // = 3.
            return 1 + SubObjects.Sum(subObject => subObject.CountOfAllChilds());
        }

        #endregion Multivalue functions

        #region IDisposable Members

        /// <summary>
        /// Dispose this Object
        /// </summary>
        public void Dispose() {
            // References to owner, parent, manager and accessor are dropped before the containers
            // are disposed. The Data getter still checks for Empty, so an object that was never
            // loaded initializes here without a manager or accessor, which only moves it to
            // Unchanged.
            OwnerItem = null;
            Parent = null;
            DataManager = null;
            Accessor = null;
            Data.Dispose();
            Definitions.Dispose();
            Configurations.Dispose();
            if (SubObjects != null && SubObjects.Count > 0) {
                // Children are disposed recursively before the collection is cleared, and null
                // entries are skipped.
                foreach (var subObject in SubObjects.Where(dataContent => dataContent != null)) {
                    subObject.Dispose();
                }
                SubObjects.Clear();
            }
        } // Dispose()

        #endregion IDisposable Members
    } // VPItemDataObject
}
