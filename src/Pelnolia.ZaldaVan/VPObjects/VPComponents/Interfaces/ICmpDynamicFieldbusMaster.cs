using Pelnolia.ZaldaVan.VPObjects.VPData;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPElements;


namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces
{
  /// <summary>
  /// A fieldbus master whose master elements can change. RemoveMasterElement takes the element
  /// interface that AddMasterElement returns, not the data object used to create it.
  /// </summary>
  [ComVisible(false)]
  public interface ICmpDynamicFieldbusMaster: ICmpFieldbusMaster
  {
    /// <summary>
    ///   Adds the element.
    /// </summary>
    /// <param name="masterElement">The element.</param>
    /// <returns>Returns the created element.</returns>
    IVPIElemFieldbusMaster AddMasterElement(VPItemDataObject masterElement);

    /// <summary>
    ///   Removes the sub element.
    /// </summary>
    /// <param name="masterElement">The element.</param>
    bool RemoveMasterElement(IVPIElemFieldbusMaster masterElement);
  }
}
