/*
 * Builds the children of a device in two passes: components first, then elements. Components come
 * from the data manager in Modul context, or from TemplateItems in Template context. Elements are
 * loaded next in any context. Each child gets its own Init call with the level reduced by one, so
 * loading recurses down the tree. When DataGuid or DataLink changes, the values are written
 * straight into the children's data. Clone also copies the TemplateItems list.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using Pelnolia.ZaldaVan.VPFunctions;
using Pelnolia.ZaldaVan.VPManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Extension;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPTypes.Enumeration;

namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
	/// <summary>
	/// Die Klasse stellt die Repräsentanz eines Gerätes dar und behandeltd die einzelenen Eigenschaften die
	/// ausschließlich ein Gerät hat.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class VPItemDataObjectDevice : VPItemDataObject
    {
		/// <summary>
		/// Fügt die Guid hinzu
		/// </summary>
		public override Guid DataGuid
		{
			get { return ItemData.GetGuidValue("id"); }
			set {
				// Each sub object that is not Deleted gets the new id written directly into its
				// "ownerid" data value, without going through the OwnerId property.
				ItemData.SetValue("id", value);
				foreach (var element in SubObjects.Where(item => item.Status != EVPItemStatus.Deleted))
				{
					element.Data.SetValue("ownerid", value);
				}
			}
		}

		/// <summary>
		/// Fügt die GuidLink hinzu
		/// </summary>
		public override int DataLink
		{
			get { return ItemData.GetValue<int>("link"); }
			set {
				// Same approach for the link: the "ownerlink" data value is set on each sub object
				// that is not Deleted.
				ItemData.SetValue("link", value);
				foreach (var element in SubObjects.Where(item => item.Status != EVPItemStatus.Deleted))
				{
					element.Data.SetValue("ownerlink", value);
				}
			}
		}

        /// <summary>
        /// Enthält die verwendeten TemplateItems
        /// </summary>
        public List<IVPDataTemplateItem> TemplateItems {
            // The field starts as an empty list and the setter ignores null, so the getter
            // normally hands out the stored list itself. Adding to that list changes this device.
            get
            {
                if (_itemList == null)
                    return new List<IVPDataTemplateItem>();
                return _itemList;
            }
            set
            {
                // Assigning null is ignored, and the previous list stays in place.
                if (value != null)
                {
                    _itemList = value;
                }
            }
        }

        /// <summary>
        /// Liste für die Template Items
        /// </summary>
        private List<IVPDataTemplateItem> _itemList = new List<IVPDataTemplateItem>();

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public VPItemDataObjectDevice()
		{
		}

		/// <summary>
		/// Überladener Konstruktor
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="accessor"></param>
		/// <param name="id"></param>
		public VPItemDataObjectDevice( IVPDataManagement manager, IVPDataAccessor accessor, int id )
			: base( manager, accessor, id )
		{
		}

        /// <summary>
        /// Überladener Konstruktor
        /// </summary>
        /// <param name="manager"></param>
        /// <param name="accessor"></param>
        /// <param name="id"></param>
        public VPItemDataObjectDevice(IVPDataManagement manager, IVPDataAccessor accessor, Guid id)
            : base(manager, accessor, id)
        {
        }
		/// <summary>
		/// Holt die unterlagerten Dateninhalte
		/// </summary>
		/// <returns></returns>
		public override bool Init( int subObjectLevel )
		{
			// Times the load in the same way as the component. A slow load logs a debug note but
			// still returns true.
			var start = DateTime.Now;
		    if (!Init()) return false;
		    if (subObjectLevel != 0)
		        InitSubData(subObjectLevel);

		    if ((DateTime.Now.Ticks - start.Ticks) / TimeSpan.TicksPerMillisecond <=
		        750L)
		        return true;
		    VPLoggingFunctions.Debug(this,
		        "\n################################################################\n\t\tOPTIMIERUNG ERFORDERLICH\n################################################################");
		    return true;
        }


        /// <summary>
        /// Lädt alle dazu gehörenden SubObjekte.
        /// </summary>
        /// <param name="subObjectLevel">Die subObjectLevel ist eine Integerzahl, wenn diese 0(Null) ist, wird die Objektinitalisierung
        /// aller SubObjekte verhindert.</param>
		internal override void InitSubData(int subObjectLevel)
		{
		    Action<IVPResultTreeChildSelection> action = null;
			SubObjects.Clear();
			// The level is reduced once for all children. For example, Init(3) on a device calls
			// Init(2) on each child, and a level of 1 becomes 0, so the children load no sub data
			// of their own.
			subObjectLevel--;
			
			//**************************************************
			//// Komponenten
			var itemLink = DataLink;

		    if (DataManager == null || Accessor == null) return;
		    var contextModul = Accessor.Context;

		    // In Modul context, components are listed by this device's link.
		    if (contextModul == VPAccessorDataContext.EVPDataSourceBaseContext.Modul)
		    {
		        var nextAccessorLevel = Accessor.DataSource.CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext.Component);
		        // A link of 0 returns here and also skips loading the elements.
		        if (itemLink == 0)
		            return;
		        List<IVPResultChildSelection> childs =
		            DataManager.GetSubObjectList(nextAccessorLevel, itemLink, null, null,
		                this);
		        if (childs.Count > 0)
		        {
		            childs.ForEach(child => AddSubItem(child, subObjectLevel, nextAccessorLevel));
		        }
		    }
            else if (contextModul == VPAccessorDataContext.EVPDataSourceBaseContext.Template)
		    {
		        // In Template context, each template item yields one component built from its
		        // ComponentDataLink. The component takes the item's DataLink as TemplateItemLink
		        // and is initialized with a fixed level of 2, whatever level was passed in.
		        var nextAccessorLevel =
		            Accessor.DataSource.CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext.Component);
		        foreach (var childs in TemplateItems)
		        {
		            SubObjects.Add(VPItemDataObjectFactory.Instance.CreateDataObject(DataManager, nextAccessorLevel,
		                childs.ComponentDataLink));
		            // The component just added is always the last entry, so the last index refers
		            // to it.
		            SubObjects[SubObjects.Count - 1].Parent = this;
		            SubObjects[SubObjects.Count - 1].TemplateItemLink = childs.DataLink;
		            SubObjects[SubObjects.Count - 1].Init(2);
		            SubObjects[SubObjects.Count - 1].Status = EVPItemStatus.Empty;
		        }


		    }

		    //*************************************************
		    // Elemente

            if (itemLink == 0) return;
		    // Elements are loaded after the components, and they are appended to the same
		    // SubObjects list.
		    var nextAccessorElementLevel =
		        Accessor.DataSource.CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext.Element);
		    // A project-management binding uses the device-specific element query. Any other
		    // binding uses the generic child list.
		    var childa = Accessor.DataSource.TypeOfBinding == VPAccessorDataContext.EVPBindingType.Projectmanagement
		        ? DataManager.GetSubObjectListDeviceElements(nextAccessorElementLevel, itemLink, this)
		        : DataManager.GetSubObjectList(nextAccessorElementLevel, itemLink, null, null,
		            this);
		    if (childa.Count <= 0)
		        return;
		    childa.ForEach(child => AddSubItem(child, subObjectLevel, nextAccessorElementLevel));
        }

		/// <summary>
		/// Fügt ein SubItem hinzu
		/// </summary>
		/// <param name="child"></param>
		/// <param name="subObjectLevel"></param>
		/// <param name="nextAccessorLevel"></param>
		private void AddSubItem(IVPResultChildSelection child, int subObjectLevel, IVPDataAccessor nextAccessorLevel)
		{
		    // The child's OwnerItem is this device's OwnerItem, not the device itself, while
		    // Parent is this device.
		    SubObjects.Add(VPItemDataObjectFactory.Instance.CreateDataObject(DataManager, nextAccessorLevel, child.Id));
		    SubObjects[SubObjects.Count - 1].OwnerItem = OwnerItem;
		    SubObjects[SubObjects.Count - 1].Parent = this;
            // Only tree rows carry a Tag; plain rows leave it unset.
            if(child is IVPResultTreeChildSelection)
                SubObjects[SubObjects.Count - 1].Tag = ((IVPResultTreeChildSelection)child).Tag;
            SubObjects[SubObjects.Count - 1].TemplateItemLink = TemplateItemLink;
            // The link is set before Init so that the child's own sub-data load can read it.
            SubObjects[SubObjects.Count - 1].DataLink = child.Link;

		    //*************************************************************************
		    SubObjects[SubObjects.Count - 1].Init(subObjectLevel);
		    //*************************************************************************

		    SubObjects[SubObjects.Count - 1].Status = EVPItemStatus.Empty;
        }

        /// <summary>
        /// Erstellt eine Kopie des Objekts inklusive der TemplateItems
        /// </summary>
        public override VPItemDataObject Clone()
        {
            // The copied list is new, so the clone and this device do not share one list. The
            // template items inside it are the same objects.
            var item = base.Clone();
            if (item is VPItemDataObjectDevice)
                ((VPItemDataObjectDevice) item).TemplateItems = new List<IVPDataTemplateItem>(TemplateItems);
            return item;
        }
    }
}
