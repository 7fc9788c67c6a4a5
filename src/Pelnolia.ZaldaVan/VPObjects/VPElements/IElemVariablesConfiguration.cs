/*
 * Variables configuration for an IO component. It can be updated from an item, registered with the
 * S7 project and later removed from it. Dispose is declared here directly, not through
 * IDisposable, so a using statement cannot take it through this type.
 */
using Pelnolia.ZaldaVan.VPManagement.Datamanagement.Interface;
using Pelnolia.ZaldaVan.VPManagement.Logging;
using Pelnolia.ZaldaVan.VPObjects.VPComponents;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPObjects.VPFolders;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPElements
{
  [ComVisible(false)]
  public interface IElemVariablesConfiguration : IElementConfiguration, IVPExchangeable
  {
    void Update(VPItem item);
    /// <summary>
    /// elemIo defaults to null, so a caller can register with only the component.
    /// </summary>
    void RegisterToS7Project(IVPComponent cmpIo, VPElement elemIo = null);
    void RemoveFromS7Project();
    void Dispose();
  }
}
