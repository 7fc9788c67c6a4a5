using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Marker interface for an item to allow the use of an extended caption.
    /// </summary>
    [ComVisible(false)]
    public interface IVPTreeItemExtendedCaptionOwner
    {
        /// <summary>
        /// Gets the extended tree caption that is used on demand like readonly tab-item.
        /// </summary>
        string TreeCaptionExtended { get; }

        /// <summary>
        /// Gets a value indicating whether an extended caption is available.
        /// </summary>
        bool HasExtendedTreeCaption { get; }
    }
}
