using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi.Base;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;


namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi.Base
{
  /// <summary>
  ///   Interface for the hmi component.
  /// </summary>
  [ComVisible(false)]
  public interface IVPHmiComponent : IVPItem, IVPGlobalEventCacheOwner
  {
    /// <summary>
    /// Occurred when [change component].
    /// </summary>
    event VPComponent.VPChangeComponentDelegate ChangeComponent;
    /// <summary>
    /// Gets the <see cref="IVPHmiProject"/>.
    /// </summary>
    /// <value>
    /// The hmi project.
    /// </value>
    IVPHmiProject HmiProject { get;}


  }
}
