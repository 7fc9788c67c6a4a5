using System.Runtime.InteropServices;
using Pelnolia.ZaldaVan.VPManagement.CommandManagement;

namespace Pelnolia.ZaldaVan.VPObjects.VPActionObjects
{
    /// <summary>
    /// Can be delete the object of the TreeItem.
    /// </summary>
    [ComVisible(false)]
    public interface IVPTreeItemDelete
    {
        /// <summary>
        /// Access to the delete command.
        /// </summary>
        VPCommand DeleteCommand { get; }
    }
}
