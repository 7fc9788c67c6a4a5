/*
 * Project-wide connection manager contract. It keeps the connection lists and the add and remove
 * members of IVPConnectionManager, and adds remote-node resolution and an integer mapping over
 * devices. The sibling IVPDeviceConnectionManager instead adds S7 lists, undefined and one-sided
 * connections, and save and load.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement;
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPDocument;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPModuls;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPTypes;


namespace Pelnolia.ZaldaVan.VPObjects.VPConnections
{
  [ComVisible(false)]
  public interface IVPProjectConnectionManager : IVPConnectionManager
  {
    /// <summary>
    /// Takes no input and returns nothing, so any effect lies in state that the manager or its
    /// nodes hold.
    /// </summary>
    void ResolveRemoteNodes();

    /// <summary>
    /// The result nests three levels deep and ends in ints; the interface does not fix how the
    /// outer levels line up with the input devices.
    /// </summary>
    IEnumerable<IEnumerable<IEnumerable<int>>> GetConnectedDeviceIndices(IEnumerable<IVPDevice> devices);
  }
}
