using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement
{
    /// <summary>
    /// Argumente der Namensänderung eines CPU-300-Geräts.
    /// </summary>
    [ComVisible(false)]
    public interface IVPCpu300NameChangedArgs
    {
        #region Properties

        /// <summary>
        /// Liefert den bisherigen Namen.
        /// </summary>
        string OldName { get; }

        /// <summary>
        /// Liefert oder setzt den neuen Namen.
        /// </summary>
        string NewName { get; set; }

        #endregion
    }
}
