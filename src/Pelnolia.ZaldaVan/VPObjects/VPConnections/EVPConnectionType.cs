/*
 * Kinds of connection that IVPConnectionNode.Type reports.
 */
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPConnections
{
  [ComVisible(false)]
  public enum EVPConnectionType
  {
    /// <summary>
    /// Value zero, so this is the enum's default.
    /// </summary>
    Unknown,
    S7,
    IsoOnTcp,
    Tcp,
    UndefinedS7,
    OneSidedS7,
    UndefinedIsoOnTcp,
    UndefinedTcp
  }
}
