using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces
{
  /// <summary>
  /// A CPU component whose element set can change. Elements are created from item data objects, and
  /// removal takes the returned element, not the data object.
  /// </summary>
  [ComVisible(false)]
  public interface ICmpDynamicCpu : ICmpCpu
  {
    /// <summary>
    ///   Adds the element.
    /// </summary>
    /// <param name="element">The element.</param>
    /// <returns>Returns the created element.</returns>
    IVPElement AddElement(VPItemDataObject element);
    /// <summary>
    ///   Removes the sub element.
    /// </summary>
    /// <param name="element">The element.</param>
    bool RemoveElement(IVPElement element);

  
  }
}
