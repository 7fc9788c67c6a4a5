using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Allow rename for this treeItem.
    /// </summary>
    [ComVisible(false)]
    public interface IVPTreeItemRename
    {
        /// <summary>
        /// OnRename method that consume the changes of the TreeItem.
        /// </summary>
        /// <param name="oldName">Old value.</param>
        /// <param name="newName">New value.</param>
        /// <returns></returns>
        bool Rename(string oldName, string newName);

        /// <summary>
        /// Gets a value indicating whether you can rename.
        /// </summary>
        bool CanRename { get; }
    }
}
