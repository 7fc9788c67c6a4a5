using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPTypes.Constants
{
    /// <summary>
    /// Keys of the global handlers of the VPDynamicEventManager.
    /// </summary>
    [ComVisible(false)]
    public struct SVPGlobalHanderIDs
    {
        /// <summary>
        /// Raised when the active device of a project changes (parameters: old device, new device).
        /// </summary>
        public const string OnSetChangedActiveDeviceDelegateId = "{3F6B2C1E-8A47-4D59-9E0B-5C7D21A4F816}";
    }
}
