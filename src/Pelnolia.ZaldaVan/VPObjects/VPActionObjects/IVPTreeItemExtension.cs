using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// UI implementation of the IVPTreeItem.
    /// </summary>
    [ComVisible(false)]
    public interface IVPTreeItemExtension
    {
        /// <summary>
        /// Gets the UI caption for this tree item from the derived interface.
        /// </summary>
        string TreeCaption { get; }

        /// <summary>
        /// Gets all tree items.
        /// </summary>
        IEnumerable<object> TreeItems { get; }

        /// <summary>
        /// Gets all business tree items.
        /// </summary>
        IEnumerable<VPObject> TreeBusinessItems { get; }
    }
}
