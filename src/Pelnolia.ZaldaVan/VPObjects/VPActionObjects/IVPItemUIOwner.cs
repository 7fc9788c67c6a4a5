using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Interface to describe an object as ItemUI owner.
    /// </summary>
    [ComVisible(false)]
    public interface IVPItemUIOwner
    {
        /// <summary>
        /// Gets adds the ItemUI.
        /// </summary>
        IVPItemUI ItemUI { get; set; }

        /// <summary>
        /// Getter for observer the change notification.
        /// </summary>
        bool IsObjectChangeNotificationSuspended { get; }
    }
}
