using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Interface of a menu item.
    /// </summary>
    [ComVisible(false)]
    public interface IVPMenuItem : System.IDisposable
    {
        /// <summary>
        /// Access to the UI items.
        /// </summary>
        IVPItemUI ItemUI { get; set; }

        /// <summary>
        /// Gets the UI caption.
        /// </summary>
        string MenuCaption { get; }

        /// <summary>
        /// Gets all menu items.
        /// </summary>
        IEnumerable<object> MenuItems { get; }

        /// <summary>
        /// Gets a value of the menu items is available.
        /// </summary>
        bool HasMenuItems { get; }

        /// <summary>
        /// Determines whether the UI capabilities are multi select.
        /// </summary>
        bool IsMultiSelect { get; }
    }
}
