using System;
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPElements;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces
{
  [ComVisible(false)]
  public interface IVPComponent: IVPItem, IVPGlobalEventCacheOwner, IVPExchangeable
  {
    IEnumerable<IVPElement> Elements{ get; }
    void Init();
    bool HasConfiguration{ get; }

    /// <summary>
    /// Slot and rack numbers are settable ints. No range is enforced at this level.
    /// </summary>
    int SlotNumber { get; set; }

    /// <summary>
    /// Rack number is settable independently of the slot number, so changing one leaves the other
    /// as it is.
    /// </summary>
    int RackNumber { get; set; }
    
    /// <summary>
    /// String with technical informations about the component.
    /// </summary>
    string ModulShortInfo{ get; }

    /// <summary>
    /// String with order informations about the component.
    /// </summary>
    string ModulOrderInfo { get; }
  }
}
