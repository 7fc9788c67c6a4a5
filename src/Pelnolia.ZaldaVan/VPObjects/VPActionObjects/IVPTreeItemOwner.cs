using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Interface to describe an object as TreeItem owner.
    /// </summary>
    [ComVisible(false)]
    public interface IVPTreeItemOwner
    {
        /// <summary>
        /// Gets adds the ItemTree.
        /// </summary>
        IVPTreeItem ItemTree { get; set; }
    }
}
