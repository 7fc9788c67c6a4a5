using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPObjects.VPComponents.Interfaces;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Placeholder eigeschaften.
    /// </summary>
    [ComVisible(false)]
    public interface IVPComponentPlaceholder
    {
        /// <summary>
        /// Gets an empty from the placeholders.
        /// </summary>
        bool IsEmpty { get; }

        /// <summary>
        /// Gets the rack number.
        /// </summary>
        int RackNumber { get; }

        /// <summary>
        /// Gets the slot number.
        /// </summary>
        int SlotNumber { get; }

        /// <summary>
        /// Gets the component.
        /// </summary>
        IVPComponent Component { get; }
    }
}
