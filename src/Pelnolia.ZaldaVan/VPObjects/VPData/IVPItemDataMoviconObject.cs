/*
 * Extends the item data object contract with a settable HMI device footer data context.
 */
using Pelnolia.ZaldaVan.VPManagement.Hmi.HmiDeviceAddFooter;
using Pelnolia.ZaldaVan.VPManagement;
using System.Runtime.InteropServices;


namespace Pelnolia.ZaldaVan.VPObjects.VPData
{
    [ComVisible(false)]
    public interface IVPItemDataMoviconObject : IVPItemDataObject
  {
    IVPHmiDeviceFooter HMIDeviceFooterDataContext { get; set; }
  }
}
