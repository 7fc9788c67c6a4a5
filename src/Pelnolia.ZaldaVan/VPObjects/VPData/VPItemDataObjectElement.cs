using System;
using System.Collections.Generic;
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
	/// Die Klasse stellt die Repräsentanz eines Elements dar und behandeltd die einzelenen Eigenschaften die
	/// ausschließlich ein Element hat.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class VPItemDataObjectElement : VPItemDataObject
    {
        /// <summary>
        /// Enthält den Zustand ob es nur von aussen als Bereichsdaten gesetzt wird also nicht über den Settings Manager.
        /// </summary>
        internal bool LockStateChange { get; set; }

	    /// <summary>
	    /// Holt oder setzt den Status, sofern die Statusänderung nicht gesperrt ist
	    /// </summary>
        public override EVPItemStatus Status
	    {
            get { return base.Status; }
	        set
	        {
	            // While LockStateChange is set, any assigned status is dropped without notice and
	            // the current status is kept; reading is unaffected.
	            if(LockStateChange)
	                return;
                
	            base.Status = value;
	        }
	    }

	    /// <summary>
		/// Fügt die Guid hinzu
		/// </summary>
		public override Guid DataGuid { get { return ItemData.GetGuidValue("id"); } set { ItemData.SetValue("id", value); } }

		/// <summary>
		/// Fügt die GuidLink hinzu
		/// </summary>
		public override int DataLink { get { return ItemData.GetValue<int>("link"); } set { ItemData.SetValue("link", value); } }

        /// <summary>
        /// Holt oder setzt die Eigentümer Identifikationsnummer
        /// </summary>
        public override Guid OwnerId {
            get
            {
                return base.OwnerId;
            }
            set
            {
                base.OwnerId = value;
                // The new owner id reaches only sub objects not marked Deleted; deleted ones keep
                // their previous owner id.
                foreach (var item in SubObjects.Where(item => item.Status != EVPItemStatus.Deleted))
                {
                    item.OwnerId = value;
                }
            }
        }

	    /// <summary>
	    /// Holt oder setzt die Eigentümer Identifikationsnummer
	    /// </summary>
	    public override int OwnerLink {
            get
            {
                return base.OwnerLink;
            }
            set
            {
                base.OwnerLink = value;
                // Same rule as OwnerId: only sub objects not marked Deleted receive the new owner
                // link.
                foreach (var item in SubObjects.Where(item => item.Status != EVPItemStatus.Deleted))
                {
                    item.OwnerLink = value;
                }
            }
        }

		/// <summary>
		/// Enthält das letzte Parent Item um den Parentlink und den Parentid zu ermitteln
		/// </summary>
		private VPItemDataObject LastParent { get; set; }

        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public VPItemDataObjectElement()
		{
		}

		/// <summary>
		/// Überladener Konstruktor
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="accessor"></param>
		/// <param name="id"></param>
		public VPItemDataObjectElement( IVPDataManagement manager, IVPDataAccessor accessor, int id )
			: base( manager, accessor, id )
		{
		}

		/// <summary>
		/// Überladener Konstruktor
		/// </summary>
		/// <param name="manager"></param>
		/// <param name="accessor"></param>
		/// <param name="id"></param>
		public VPItemDataObjectElement( IVPDataManagement manager, IVPDataAccessor accessor, Guid id )
			: base( manager, accessor, id )
		{
        }

        /// <summary>
        /// Ermittelt bei Bedarf den Eigentümer und speichert das aktuelle Objekt
        /// </summary>
        /// <returns></returns>
        public override bool Save()
        {
            // The owner is resolved only when one of the two keys is missing (empty Guid or a link
            // of zero or less); an object that already has both keeps them. The order is: parent
            // first, then the owner item's own owner.
            if (OwnerId == Guid.Empty || OwnerLink <= 0)
            {
                var owner = OwnerItem as IVPItem;
                // The owner item's owner is taken as Parent only if its class is "element";
                // otherwise Parent stays null and the else branch copies that owner's keys
                // directly.
                if (Parent == null && owner != null && owner.ItemOwner?.ItemData.ItemClass.Value == "element")
                {
                    Parent = owner.ItemOwner.ItemData;
                }
                if (Parent != null)
                {
                    OwnerId = Parent.OwnerId;
                    OwnerLink = Parent.OwnerLink;
                }
                else if (OwnerItem is IVPItem && ((IVPItem)OwnerItem).ItemOwner != null)
                {
                    OwnerId = ((IVPItem)OwnerItem).ItemOwner.ItemData.OwnerId;
                    OwnerLink = ((IVPItem)OwnerItem).ItemOwner.ItemData.OwnerLink;
                }
            }

            return base.Save();
        }

        /// <summary>
        /// Speichert das aktuelle Objekt mittels Kontext bzw. speichert diverse Detaildaten zu dem Datenobjekt
        /// </summary>
        /// <returns></returns>
        public override bool SaveFromStrategy()
        {
            // Same owner resolution as in Save. It runs before base.SaveFromStrategy so that both
            // owner keys are set before the strategy writes the row.
            if (OwnerId == Guid.Empty || OwnerLink <= 0)
            {
                var owner = OwnerItem as IVPItem;
                if (Parent == null && owner != null && owner.ItemOwner?.ItemData.ItemClass.Value == "element")
                {
                    Parent = owner.ItemOwner.ItemData;
                }
                if (Parent != null)
                {
                    OwnerId = Parent.OwnerId;
                    OwnerLink = Parent.OwnerLink;
                }
                else if (OwnerItem is IVPItem && ((IVPItem)OwnerItem).ItemOwner != null)
                {
                    OwnerId = ((IVPItem)OwnerItem).ItemOwner.ItemData.OwnerId;
                    OwnerLink = ((IVPItem)OwnerItem).ItemOwner.ItemData.OwnerLink;
                }
            }

            return base.SaveFromStrategy();
        }

        /// <summary>
        /// Speichert alle Childs dieses Typs von Objekt
        /// </summary>
        /// <returns></returns>
        protected override bool SaveChilds()
        {
            // Parent keys are assigned just before each child is saved, so a child gets this
            // object's id and link as they are at that moment. The first failing child ends the
            // loop: later children are not saved, and its accessor exception is copied to this
            // object and reported to the UI owner.
            foreach (var child in SubObjects)
            {
                child.Parent = this;
                child.ParentId = DataGuid;
                child.ParentLink = DataLink;
                if (child.SaveFromStrategy()) continue;

                Accessor.AccessorException = child.Accessor.AccessorException;
                ItemUiOwner?.SetObjectSaveFailed(child.Accessor.AccessorException);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Holt die unterlagerten Dateninhalte
        /// </summary>
        /// <param name="subObjectLevel"></param>
        /// <returns></returns>
        public override bool Init(int subObjectLevel)
		{
		    // A level of 0 loads only this object; any other value also rebuilds the sub data.
		    if (!Init()) return false;
		    if (subObjectLevel != 0)
		        InitSubData(subObjectLevel);
		    return true;
        }


        /// <summary>
        /// Liefert das aktuelle Objekt als Aufzählung
        /// </summary>
        public override IEnumerable<IVPItemDataObject> UnionOfChilds()
        {
            // An element yields only itself, not its sub objects.
            yield return this;
        }

        /// <summary>
        /// Holt die Projektobjekte
        /// </summary>
        /// <param name="subObjectLevel"></param>
        internal override void InitSubData(int subObjectLevel)
		{
			// Sub objects are rebuilt from scratch. The level is lowered once per depth: level 2
			// loads children (passed 1) and grandchildren (passed 0), then stops. A negative level
			// never reaches 0, so the whole tree is loaded.
			SubObjects.Clear();
			subObjectLevel--;
			//*********************************************
			// wurde ein Template gesetzt dann das Template als Basis
			var dataTemplateLink = DataTemplateLink;
			var basedataLink = DataLink;
			// With a template and a known base link, the tree is read from the base link instead
			// of this object's own link.
			if(dataTemplateLink > 0 && BaseLink > 0)
			    basedataLink = BaseLink;

		    // With no link there is nothing to query, and SubObjects stays empty.
		    if (basedataLink == 0) return;
			if (DataManager == null || Accessor == null) return;

            var childs =
					DataManager.GetTreeSubObjectList(Accessor, 0, basedataLink, dataTemplateLink, this);
			
		    // A null result adds no sub objects.
		    childs?.ForEach(child => AddSubItem(child, subObjectLevel));
		}

        private void AddSubItem(IVPResultTreeChildSelection child, int subObjectLevel)
        {
            //*********************************************
            // Sub Objects generieren
            VPItemDataObject subItemData =
                VPItemDataObjectFactory.Instance.CreateDataObject(DataManager, Accessor, child.Id);
            subItemData.DataLink = child.Link;
            subItemData.Name = child.Name;
            if (child.Icon != null)
                subItemData.Image = VPDataConvertFunction.ConvertToString(child.Icon.ToArray());
            subItemData.Tag = child.Tag;
            subItemData.ItemClass.Value = child.Class;
            subItemData.ItemBaseType.Value = child.BaseType;
            subItemData.ItemType.Value = child.Type;
            subItemData.ItemCategory.Value = child.Category;
            subItemData.ItemGroup.Value = child.Group;

            subItemData.TemplateItemLink = TemplateItemLink;
            subItemData.DataTemplateLink = child.DataTemplateLink;
            subItemData.DataTemplateGuid = child.DataTemplateGuid;
            subItemData.OwnerItem = OwnerItem;

            // LastParent is kept across AddSubItem calls. Consecutive rows with the same parent
            // therefore reuse it without a GetParent lookup. A row matches by DataGuid or by
            // DataTemplateGuid.
            if (LastParent == null)
                LastParent = this;

            if (child.ParentId != Guid.Empty && LastParent.DataGuid != child.ParentId &&
                LastParent.DataTemplateGuid != child.ParentId)
                LastParent = GetParent(child.ParentId);

            // If GetParent finds no match, the row is attached to this object.
            if (LastParent == null) LastParent = this;
            // BaseLink is inherited from the parent. The first templated row under a parent
            // without a base link starts a new base with its own link: for a parent BaseLink of 0,
            // a DataTemplateLink of 5 and a Link of 42, the result is BaseLink 42.
            subItemData.BaseLink = LastParent.BaseLink == 0 && child.DataTemplateLink > 0
                ? child.Link
                : LastParent.BaseLink;

            subItemData.OwnerItem = OwnerItem;
            subItemData.Parent = LastParent;
            // parentid and parentlink are copied from LastParent's own parent keys, not from
            // LastParent's id and link.
            subItemData.ItemData.SetValue("parentid", LastParent.ItemData.GetGuidValue("parentid"));
            subItemData.ItemData.SetValue("parentlink", LastParent.ItemData.GetValue<int>("parentlink"));

            subItemData.OwnerId = LastParent.OwnerId;
            subItemData.OwnerLink = LastParent.OwnerLink;

            //*********************
            // Init sub objects
            if (subObjectLevel != 0) subItemData.InitSubData(subObjectLevel);
            //*********************
            subItemData.Status = EVPItemStatus.Empty;
            // The object goes into LastParent's SubObjects, which is not always this object's, so
            // nesting follows each row's ParentId. Its status is set to Empty only after its own
            // sub data is loaded.
            LastParent.SubObjects.Add(subItemData);
        }
    }
}
