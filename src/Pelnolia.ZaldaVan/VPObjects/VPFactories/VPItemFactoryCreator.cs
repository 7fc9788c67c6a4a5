/*
 * Produces VPItem objects for an owner, data object and project, falling back to a plain subclass
 * that only passes its arguments to the base constructor.
 */
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPFactories
{
    [ComVisible(false)]
    public class VPItemFactoryCreator
    {
        /// <summary>
        /// Virtual, so a derived creator can return another VPItem type; this base version builds a
        /// new default item on each call.
        /// </summary>
        public virtual VPItem Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
        {
            return new VPDefaultItem(owner, data, ownerProject);
        }

        internal class VPDefaultItem : VPItem
        {
            internal VPDefaultItem(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject) : base(owner, data, ownerProject)
            {
            }
        }
    }
}
