using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi.Base;
using Pelnolia.ZaldaVan.VPObjects.VPElements.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi;
using Pelnolia.ZaldaVan.VPObjects.VPModuls.Hmi.Base;


namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces.Hmi
{
  /// <summary>
  /// Interface for the Web hmi component.
  /// </summary>
  [ComVisible(false)]
  public interface IVPHmiWebComponent : IVPHmiComponent
  {
    /// <summary>
    /// Gets the <see cref="IVPHmiWebProject" />.
    /// </summary>
    /// <value>
    /// The hmi project.
    /// </value>
    IVPHmiWebProject HmiWebProject { get; }

    /// <summary>
    /// Width and Height are plain settable ints. The interface enforces no range, so
    /// implementations decide what zero or negative sizes mean.
    /// </summary>
    int Width { get; set; }

    int Height { get; set; }

    IVPHmiDevice<IVPHmiWebComponent> OwnerDevice { get; }
    /// <summary>
    /// Settable path string with no format fixed by the interface.
    /// </summary>
    string FtpRootPath { get; set; }
  }
}
