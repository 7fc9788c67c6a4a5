/*
 * Serves as the base creator for the element factory. Its default Create ignores the data and
 * always returns a plain VPDefaultElement, while the bus creators override Create to match on item
 * data and return null when it does not match.
 */
using System;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPFactories
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VPElementFactoryCreator 
    {
        #region VPFactoryCreator Member
        private readonly String _creatorGroup = String.Empty;
        /// <summary>
        /// Empty unless a subclass overrides it.
        /// </summary>
        public virtual String CreatorGroup {
            get {
                return _creatorGroup;
            }
        }
        public virtual VPElement Create(IVPItemOwner ownerDevice, IVPItemDataObject data, IVPProject ownerProject) {
            // Builds a default element for any input, including null data, without checking it.
            return new VPDefaultElement(ownerDevice, data, ownerProject);
        }

        #endregion
        /// <summary>
        /// A bare element with no behaviour beyond VPElement, used whenever the base Create is
        /// called.
        /// </summary>
        internal class VPDefaultElement : VPElement, IVPElement {
            internal VPDefaultElement(IVPItemOwner ownerDevice, IVPItemDataObject data,
                                      IVPProject ownerProject) : base(ownerDevice, data, ownerProject) {
            }
        }
    }
}
