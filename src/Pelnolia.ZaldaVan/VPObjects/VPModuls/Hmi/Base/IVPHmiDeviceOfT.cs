/*
 * Generic HMI device that types its component as COMP; out makes it covariant, so for reference
 * types IVPHmiDevice<Derived> converts to IVPHmiDevice<IVPHmiComponent>.
 */
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi.Base;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;

namespace Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base {
[ComVisible(false)]
    public interface IVPHmiDevice<out COMP> : IVPHmiDevice where COMP : IVPHmiComponent {
        #region Properties
        COMP ExtendedComponent { get; }
        #endregion
    }
}
