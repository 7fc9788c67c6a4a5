using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// UI implementation of the IVPMenuItem.
    /// </summary>
    [ComVisible(false)]
    public interface IVPMenuItemExtension
    {
        /// <summary>
        /// UI caption.
        /// </summary>
        string MenuCaption { get; }

        /// <summary>
        /// All menu items.
        /// </summary>
        IEnumerable<object> MenuItems { get; }
    }
}
