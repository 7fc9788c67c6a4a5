using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    /// <summary>
    /// Enum specify the event type of IVPOutputController.
    /// </summary>
    [ComVisible(false)]
    public enum EVPOutputControllerEventType
    {
        /// <summary>
        /// Controller was registered.
        /// </summary>
        Register,

        /// <summary>
        /// Controller was activated.
        /// </summary>
        Activate,

        /// <summary>
        /// Controller was removed.
        /// </summary>
        Remove
    }
}
