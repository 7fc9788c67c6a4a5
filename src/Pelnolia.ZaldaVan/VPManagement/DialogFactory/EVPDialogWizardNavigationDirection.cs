using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.DialogFactory
{
    /// <summary>
    /// Direction in which a wizard moves to a page.
    /// </summary>
    [ComVisible(false)]
    public enum EVPDialogWizardNavigationDirection
    {
        /// <summary>
        /// To the next page (proceeding).
        /// </summary>
        Forward,

        /// <summary>
        /// To the previous page (returning).
        /// </summary>
        Backward
    }
}
