/*
 * Exposes a read-only diagnostic address and a settable IP address string.
 */
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPConnections
{
  [ComVisible(false)]
  public interface IVPConnectionConfiguration
  {
    int DiagnosticAddress { get; }
    string IpAddress { get; set; }
  }
}
