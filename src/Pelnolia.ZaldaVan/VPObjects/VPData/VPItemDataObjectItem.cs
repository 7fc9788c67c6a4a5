/*
 * Loads and links an item-class data object inside a tree of sub objects. Init runs the base load
 * and then, unless the level is zero, empties SubObjects and calls InitSubData. InitSubData
 * fetches module children and then item children for this object's link, and initialises each
 * child with one level less, so the depth counts down through the recursion. The DataGuid and
 * DataLink setters write the new key into this object and push it into each non-deleted sub object
 * under an owner or parent key, so children keep pointing at their container.
 */
namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    using Pelnolia.ZaldaVan.VPManagement;
    using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
    using Pelnolia.ZaldaVan.VPManagement.Extension;
    using Pelnolia.ZaldaVan.VPManagement.Logging;
    using Pelnolia.ZaldaVan.VPObjects.VPFactories;
    using Pelnolia.ZaldaVan.VPTypes.Enumeration;

    /// <summary>
    /// Item-class variant of VPItemDataObject whose key setters cascade into its sub objects.
    /// </summary>
    [ComVisible(false)]
    public class VPItemDataObjectItem : VPItemDataObject
    {
        /// <summary>
        /// Gets or sets the element item unique principal id
        /// </summary>
        public override System.Guid DataGuid
        {
            get
            {
                return ItemData.GetGuidValue("id");
            }

            set
            {
                ItemData.SetValue("id", value);
                // Deleted sub objects are skipped, so they keep the old id.
                foreach (IVPItemDataObject subObjItem in (from item in SubObjects where item.Status != EVPItemStatus.Deleted select item))
                {
                    var what = "ownerid";
                    // Children of class "item" are nested items: they get the id under "parentid"
                    // and their Parent is re-set to this object; every other child gets it under
                    // "ownerid".
                    if (subObjItem.ItemClass.Value == "item")
                    {
                        what = "parentid";
                        subObjItem.Parent = this;
                    }

                    subObjItem.Data.SetValue(what, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the element item data link
        /// </summary>
        public override int DataLink
        {
            get
            {
                return ItemData.GetValue<int>("link");
            }

            set
            {
                ItemData.SetValue("link", value);
                // Same cascade as DataGuid, but for the link: item children get "parentlink", the
                // rest get "ownerlink", and deleted ones are skipped.
                foreach (IVPItemDataObject subObjItem in (from item in SubObjects where item.Status != EVPItemStatus.Deleted select item))
                {
                    var what = "ownerlink";
                    if (subObjItem.ItemClass.Value == "item")
                    {
                        what = "parentlink";
                        subObjItem.Parent = this;
                    }

                    subObjItem.Data.SetValue(what, value);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VPItemDataObjectItem"/> class.
        /// </summary>
        public VPItemDataObjectItem()
        {
        }

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="VPItemDataObjectItem"/> class.
        /// </summary>
        /// <param name="manager">
        /// The management object instance
        /// </param>
        /// <param name="accessor">
        /// The data layer interface
        /// </param>
        /// <param name="id">
        /// The identifier
        /// </param>
        public VPItemDataObjectItem(IVPDataManagement manager, IVPDataAccessor accessor, int id)
            : base(manager, accessor, id)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VPItemDataObjectItem"/> class.
        /// </summary>
        /// <param name="manager">
        /// The management object instance
        /// </param>
        /// <param name="accessor">
        /// The data layer interface
        /// </param>
        /// <param name="id">
        /// The identifier
        /// </param>
        public VPItemDataObjectItem(IVPDataManagement manager, IVPDataAccessor accessor, System.Guid id)
            : base(manager, accessor, id)
        {
        }
        #endregion

        #region Functions

        /// <summary>
        /// Init data object
        /// </summary>
        /// <param name="subObjectLevel">
        /// Total level of sub objects
        /// </param>
        public override bool Init(int subObjectLevel)
        {
            // Start time for the load-duration check below; it is taken before the base Init so
            // the whole load, children included, is measured.
            var t1 = System.DateTime.Now;
            if (this.Init())
            {
                // Level 0 loads no children and leaves any existing SubObjects as they are; any
                // other value, negative included, rebuilds the list from scratch.
                if (subObjectLevel != 0)
                {
                    this.SubObjects.Clear();

                    this.InitSubData(subObjectLevel);
                }

                var t2 = System.DateTime.Now;
                // A tick is 100 ns, so dividing by 10,000 gives milliseconds: 8,000,000 ticks make
                // 800 ms, which passes the 750 ms limit and logs a debug banner.
                var calcMilliSec = (t2.Ticks - t1.Ticks) / 10000;

                if (calcMilliSec > 750)
                {
                    VPLoggingFunctions.Debug(this, "\n################################################################\n\t\tOPTIMIERUNG ERFORDERLICH\n################################################################");
                }

                return true;
            }

            // False when the base Init fails; no sub objects are touched then.
            return false;
        }

        /// <summary>
        /// Init Sub Data Object
        /// </summary>
        /// <param name="subObjectLevel">
        /// Total level of sub objects
        /// </param>
        internal override void InitSubData(int subObjectLevel)
        {
            // The level is counted down here and passed to each child's Init: starting at 2,
            // children get 1 and grandchildren 0, which stops. A negative start such as -1 never
            // reaches 0, so the tree is loaded until no more children are found.
            subObjectLevel = subObjectLevel - 1;
            var accModul = this.Accessor.DataSource.CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext.Modul);
            int dataId = this.Data.GetValue<int>("link");

            // A link of 0 gives no stored record to look children up by, so nothing is added.
            if (dataId == 0)
            {
                return;
            }

            if (this.DataManager == null || this.Accessor == null)
            {
                return;
            }

            // Module children are looked up through the module accessor with the link passed as
            // the second argument; item children below use the item accessor with the link as the
            // third.
            List<IVPResultChildSelection> subObjectModulList = this.DataManager.GetSubObjectList(accModul, dataId, null, null, this);

            // If the module lookup returns null, item children are not loaded either.
            if (subObjectModulList != null)
            {
                if (subObjectModulList.Count > 0)
                {
                    foreach (IVPResultChildSelection item in subObjectModulList)
                    {
                        this.SubObjects.Add(VPItemDataObjectFactory.Instance.CreateDataObject(this.DataManager, accModul, item.Id) as IVPItemDataObject);
                        // Each new child inherits this object's owner item and gets this object as
                        // parent and, for modules only, its image; a tree selection result also
                        // supplies its Tag.
                        this.SubObjects[this.SubObjects.Count - 1].OwnerItem = this.OwnerItem;
                        this.SubObjects[this.SubObjects.Count - 1].Parent = this;
                        this.SubObjects[this.SubObjects.Count - 1].Image = this.Image;
                        if (item is IVPResultTreeChildSelection)
                        {
                            this.SubObjects[this.SubObjects.Count - 1].Tag = ((IVPResultTreeChildSelection)item).Tag;
                        }

                        this.SubObjects[this.SubObjects.Count - 1].Init(subObjectLevel);
                    }
                }

                // The same list is emptied and reused for the item-child results.
                subObjectModulList.Clear();

                var accItem = this.Accessor.DataSource.CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext.Item);
                subObjectModulList.AddRange(this.DataManager.GetSubObjectList(accItem, null, dataId, null, this));
                if (subObjectModulList.Count > 0)
                {
                    foreach (IVPResultChildSelection item in subObjectModulList)
                    {
                        // Item children are created with this object's own accessor, not the item
                        // accessor used for the lookup, and get no image.
                        this.SubObjects.Add(VPItemDataObjectFactory.Instance.CreateDataObject(this.DataManager, this.Accessor, item.Id) as IVPItemDataObject);
                        this.SubObjects[this.SubObjects.Count - 1].OwnerItem = this.OwnerItem;
                        this.SubObjects[this.SubObjects.Count - 1].Parent = this;
                        if (item is IVPResultTreeChildSelection)
                        {
                            this.SubObjects[this.SubObjects.Count - 1].Tag = ((IVPResultTreeChildSelection)item).Tag;
                        }

                        this.SubObjects[this.SubObjects.Count - 1].Init(subObjectLevel);
                    }
                }
            }
        }

        #endregion
    }
}
