/*
 * Contract for a CPU component. It extends IVPComponent with the CPU's S7 project element, its
 * hardware configuration, its onboard Speedbus IO configurations and its Ob61Settings.
 */
using System.Collections.Generic;
using Pelnolia.ZaldaVan.VPObjects.VPElements;
using Pelnolia.ZaldaVan.VPObjects.VPProjectManagement;
using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.CpuComponents;
using Pelnolia.ZaldaVan.VPObjects.VPData;
using Pelnolia.ZaldaVan.VPManagement.Logging;


namespace Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces
{
  [ComVisible(false)]
  public interface ICmpCpu : IVPComponent
  {

    /// <summary>
    /// The property has the same name as its type, so inside implementing code the name
    /// IElemS7Project can mean either one.
    /// </summary>
    IElemS7Project IElemS7Project{get;}

    IVPIElemS7HardwareConfiguration S7HardwareConfigurationProject{ get; }
    #region OnBoard
    /// <summary>
    ///   Gets the satus onboard i os.
    /// </summary>
    /// <returns>A list with onboard SpeedbusIo configs</returns>
    IEnumerable<VPElementOnBoardIO> OnBoardSpeedbusIos{ get; }
    #endregion OnBoard

    /// <summary>
    /// This is the only member declared here with a setter, so a caller replaces the settings
    /// object as a whole.
    /// </summary>
    IVPOb61Settings Ob61Settings{ get; set;}

  }
}
