/*
 * Builds and saves the children of a component. Init loads the base data and then, when the level
 * is nonzero, calls InitSubData. InitSubData reads one flat tree listing through a new
 * Element-context accessor and passes each row to AddSubItem. AddSubItem uses the cached
 * LastParent node to decide which existing node each row hangs under. Changes to DataGuid and
 * DataLink are pushed to the owner fields of the live children. SaveChilds saves the children one
 * by one and stops at the first one that fails.
 */
using System;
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
	/// Die Klasse stellt die Repräsentanz einer Komponente dar und behandeltd die einzelenen Eigenschaften
	/// die ausschließlich eine Komponente hat.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class VPItemDataObjectComponent : VPItemDataObject
    {
		/// <summary>
		/// Fügt die Guid hinzu
		/// </summary>
		public override Guid DataGuid
		{
			get { return ItemData.GetGuidValue("id"); }
			// Each sub object that is not Deleted gets the new id as its OwnerId. Deleted children
			// keep the old owner.
			set {
				ItemData.SetValue("id", value);
				foreach (var element in SubObjects.Where(item => item.Status != EVPItemStatus.Deleted))
				{ element.OwnerId = value; }
			}
		}

		/// <summary>
		/// Fügt die GuidLink hinzu
		/// </summary>
		public override int DataLink
		{
		    get { return ItemData.GetValue<int>("link"); }
		    // Works the same way as DataGuid: each sub object that is not Deleted gets OwnerLink
		    // set to the new link.
		    set {
		        ItemData.SetValue("link", value);
		        foreach (var element in SubObjects.Where(item => item.Status != EVPItemStatus.Deleted))
		        { element.OwnerLink = value; }
		    }
		}

		/// <summary>
		/// Enthält das letzte Parent Item um den Parentlink und den Parentid zu ermitteln
		/// </summary>
		private VPItemDataObject LastParent{ get; set; }

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public VPItemDataObjectComponent()
		{
		}

		/// <summary>
		/// Überladener Konstruktor
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="accessor"></param>
		/// <param name="id"></param>
		public VPItemDataObjectComponent( IVPDataManagement manager, IVPDataAccessor accessor, int id )
			: base( manager, accessor, id )
		{
		}

		/// <summary>
		/// Überladener Konstruktor
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="accessor"></param>
		/// <param name="id"></param>
		public VPItemDataObjectComponent( IVPDataManagement manager, IVPDataAccessor accessor, Guid id )
			: base( manager, accessor, id )
		{
        }

		/// <summary>
		/// Holt die unterlagerten Dateninhalte
		/// </summary>
		/// <returns></returns>
		public override bool Init( int subObjectLevel )
		{
			// Times the whole load. Above 750 ms only a debug note is written; the result stays
			// true.
			var start = DateTime.Now;
		    // If the base load fails, no sub data is loaded and false is returned.
		    if (!Init()) return false;
		    if (subObjectLevel != 0)
		        InitSubData(subObjectLevel);
		    // The tick difference divided by TicksPerMillisecond gives milliseconds. For example,
		    // 8,000,000 ticks is 800 ms, which is over 750, so the note is logged.
		    if ((DateTime.Now.Ticks - start.Ticks) / TimeSpan.TicksPerMillisecond <= 750L)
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
            // Clearing happens before every early return, so a component with link 0 or no rows
            // ends up with no sub objects.
            SubObjects.Clear();

			//**************************************************
			var nextAccessorLevel = Accessor.DataSource.CreateAccessor(VPAccessorDataContext.EVPDataSourceBaseContext.Element);
			var itemLink = DataLink;

		    if (itemLink==0)
		        return;
		    if (DataManager == null || Accessor == null) return;
		    var childs =
		        DataManager.GetTreeSubObjectList(nextAccessorLevel, itemLink, -1, 0, this);
		    if (childs == null)
		        return;
		    if (childs.Count <= 0)
		        return;
		    // Rows arrive as one flat list. AddSubItem rebuilds the nesting, so only rows whose
		    // parent is this component land directly in this SubObjects.
		    childs.ForEach(child => AddSubItem(child, nextAccessorLevel));
		}

		/// <summary>
		/// Speichert alle Childs dieses Typs von Objekt
		/// </summary>
		/// <returns></returns>
		protected override bool SaveChilds()
		{
		    // Children are saved in list order. After the first failure, later children are not
		    // saved.
		    foreach (var child in SubObjects)
		    {
		        // Element children are re-pointed at this component's current id and link right
		        // before they are saved.
		        if (child is VPItemDataObjectElement)
		        {
		            child.OwnerId = DataGuid;
		            child.OwnerLink = DataLink;
		        }
		        if (child.SaveFromStrategy()) continue;

		        // The child's exception is copied onto this accessor and, if a UI owner exists,
		        // reported to it. Then false is returned.
		        Accessor.AccessorException = child.Accessor.AccessorException;
		        ItemUiOwner?.SetObjectSaveFailed(child.Accessor.AccessorException);
		        return false;
		    }
		    return true;
        }

        /// <summary>
        /// Turns one tree row into a data object and attaches it to the node named by the row's
        /// parent id.
        /// </summary>
        private void AddSubItem(IVPResultTreeChildSelection child, IVPDataAccessor nextAccessorLevel)
        {
            //*********************************************
            // Ergänze SubObjectlevel
            VPItemDataObject subItemData =
                VPItemDataObjectFactory.Instance.CreateDataObject(DataManager, nextAccessorLevel, child.Id);
            subItemData.DataLink = child.Link;
            subItemData.Name = child.Name;
            subItemData.Image = child.Icon == null ? null : VPDataConvertFunction.ConvertToString(child.Icon.ToArray());
            subItemData.Tag = child.Tag;
            subItemData.ItemClass.Value = child.Class;
            subItemData.ItemBaseType.Value = child.BaseType;
            subItemData.ItemType.Value = child.Type;
            subItemData.ItemCategory.Value = child.Category;
            subItemData.ItemGroup.Value = child.Group;
            subItemData.TemplateItemLink = TemplateItemLink;
            subItemData.OwnerItem = this;
            subItemData.DataTemplateLink = child.DataTemplateLink;
            subItemData.DataTemplateGuid = child.DataTemplateGuid;

            // LastParent survives between calls, so consecutive rows with the same parent reuse
            // the cached node without a new lookup.
            if (LastParent == null)
                LastParent = this;

            // A lookup through GetParent happens only when the row names a parent that matches
            // neither the guid nor the template guid of the cached node.
            if ((child.ParentId != Guid.Empty && LastParent.DataGuid != child.ParentId) &&
                 LastParent.DataTemplateGuid != child.ParentId)
                LastParent = GetParent(child.ParentId);

            // If the lookup returns null, the row is attached to this component.
            if (LastParent == null) LastParent = this;

            // If the parent has BaseLink 0 and the row has a template link, the row's own link
            // becomes its base. For example, DataTemplateLink 12 and Link 40 give BaseLink 40.
            // Otherwise the parent's base link is inherited.
            if (LastParent.BaseLink == 0 && child.DataTemplateLink > 0)
            {
                subItemData.BaseLink = child.Link;
            }
            else
            {
                subItemData.BaseLink = LastParent.BaseLink;
            }
            subItemData.Parent = LastParent;

            // In calls from InitSubData the accessor is always in Element context, so the owner is
            // set to this component.
            if (nextAccessorLevel.Context == VPAccessorDataContext.EVPDataSourceBaseContext.Element ||
                nextAccessorLevel.Context == VPAccessorDataContext.EVPDataSourceBaseContext.ElementTemplate ||
                nextAccessorLevel.Context == VPAccessorDataContext.EVPDataSourceBaseContext.ElementGroup)
            {
                subItemData.OwnerId = DataGuid;
                subItemData.OwnerLink = DataLink;
            }

            subItemData.Status = EVPItemStatus.Empty;
            // The row is added to the resolved parent's SubObjects, which is not necessarily this
            // component's list.
            LastParent.SubObjects.Add(subItemData);
        }
    }
}
