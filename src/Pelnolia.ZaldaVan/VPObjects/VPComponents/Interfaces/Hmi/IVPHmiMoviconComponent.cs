using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;


namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi
{
  /// <summary>
  /// Interface for the Movicon hmi component.
  /// </summary>
  [ComVisible(false)]
  public interface IVPHmiMoviconComponent : IVPHmiComponent
  {
        /// <summary>
    /// Gets the <see cref="IVPHmiMoviconProject" />.
    /// </summary>
    /// <value>
    /// The hmi project.
    /// </value>
    IVPHmiMoviconProject HmiMoviconProject { get; }
    /// <summary>
    /// The owning device, with this interface as its type argument, so the device hands back
    /// Movicon components without a cast.
    /// </summary>
    IVPHmiDevice<IVPHmiMoviconComponent> OwnerDevice { get; }
  }
}
