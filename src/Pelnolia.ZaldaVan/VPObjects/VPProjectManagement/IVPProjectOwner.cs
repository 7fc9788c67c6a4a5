/*
 * Read-only access to an IVPProject; there is no setter.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement {
[ComVisible(false)]
    public interface IVPProjectOwner {
        #region Properties
        IVPProject Project { get; }
        #endregion
    }
}
