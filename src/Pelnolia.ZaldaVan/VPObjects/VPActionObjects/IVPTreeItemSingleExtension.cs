using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// The optimized version to create the complete tree view in the UI.
    /// </summary>
    [ComVisible(false)]
    public interface IVPTreeItemSingleExtension
    {
        /// <summary>
        /// Get all child's when they are not empty. 
        /// </summary>
        IEnumerable<object> TreeItemsSingle { get; }
    }
}
