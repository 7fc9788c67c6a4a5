using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.CpuControlPanel
{
    /// <summary>
    /// View model of the PLC control panel.
    /// </summary>
    [ComVisible(false)]
    public interface IVPPlcControlPanelViewModel
    {
        #region Methods

        /// <summary>
        /// Starts copying RAM to ROM in the PLC.
        /// </summary>
        void StartCopyRamToRom();

        #endregion
    }
}
