using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  [ComVisible(false)]
  public interface IElementConfiguration: IVPExchangeable
  {
    /// <summary>
    /// Each step returns a bool. The interface itself fixes no order between Init, Load, Save and
    /// the transfer steps.
    /// </summary>
    bool Init();
    bool Load();
    bool Save();
    bool Download();
    bool Upload();
    bool Export();
    bool Import();
    /// <summary>
    /// Compares the specified configuration, a other instance of a the configuration type with the content of this instance
    /// </summary>
    /// <param name="config">The configuration.</param>
    bool Compare(IElementConfiguration config);
  }
}
