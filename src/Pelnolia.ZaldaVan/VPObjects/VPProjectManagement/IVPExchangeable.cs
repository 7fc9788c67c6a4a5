/*
 * A single Exchange method returning bool; devices, projects, solutions and folder owners inherit
 * it.
 */
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPProjectManagement {
[ComVisible(false)]
    public interface IVPExchangeable {
        #region Public Methods
        bool Exchange();
        #endregion
    }
}
