/*
 * Serves as the base for elements, each of which gets its own UI object with a hidden item tree.
 * Disposal releases the UI first and then the base item. Clone copies the item data and passes it
 * to the element factory.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPActionObjects;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFactories;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

// ReSharper disable once CheckNamespace
namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
    [ComVisible(false)]
    public abstract class VPElement : VPItem, IVPElement
    {
        public IVPItemUI ItemUI { get; set; }

        protected VPElement(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
            : base(owner, data, ownerProject)
        {
            // The object initializer sets properties on the ItemTree instance that the VPItemUI
            // constructor created, rather than replacing it.
            ItemUI = new VPItemUI(this)
            {
                IsItemTree = true,
                ItemTree =
                {
                    IsVisible = false,
                },
            };
        }

        /// <summary>
        /// The UI is released before the base disposal, while the item it points to is still
        /// intact.
        /// </summary>
        protected override void OnDispose()
        {
            if (ItemUI != null)
            {
                ItemUI.OnDispose();
            }

            base.OnDispose();
        }

        /// <summary>
        /// Initialisieren des Elements
        /// </summary>
        public virtual void Init()
        {
            
        }

        /// <summary>
        /// Klont dieses Element
        /// </summary>
        /// <returns>Geklontes Element</returns>
        public virtual VPElement Clone()
        {
            // The cast assumes ItemData is a VPItemDataObject, and Clone returns an object instead
            // of one typed for that class.
            var itemData = (VPItemDataObject) ItemData.Clone();
            // Uses the same owner and project; if ItemOwner is not an IVPItemOwner, null is
            // passed. The result is whatever the factory returns.
            var clone = VPElementFactory.Instance.CreateElement(ItemOwner as IVPItemOwner, itemData, OwnerProject);

            return clone;
        }

    }
}
