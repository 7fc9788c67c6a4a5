/*
 * Serves as the base for component creators. Its default Create always builds a plain component,
 * and derived creators override it to return null for data they do not accept.
 */
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPFactories
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPComponentFactoryCreator
    {
        #region Methods

        /// <summary>
        /// Accepts any data without checks and never returns null.
        /// </summary>
        public virtual VPComponent Create(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
        {
            return new VPDefaultComponent(owner, data, ownerProject);
        }

        #endregion

        #region Private classes

        internal class VPDefaultComponent : VPComponent
        {
            internal VPDefaultComponent(IVPItemOwner owner, IVPItemDataObject data, IVPProject ownerProject)
                : base(owner, data, ownerProject)
            {
            }
        }

        #endregion
    }
}
