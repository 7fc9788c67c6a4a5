/*
 * Read-only view of a component's fieldbus master elements; ICmpDynamicFieldbusMaster adds adding
 * and removing them.
 */
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces
{
  [ComVisible(false)]
  public interface ICmpFieldbusMaster
  {
    IEnumerable<IVPIElemFieldbusMaster> MasterElements{ get; }  
  }
}
