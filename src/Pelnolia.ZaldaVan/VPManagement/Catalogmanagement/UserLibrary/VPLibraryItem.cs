using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.UserLibrary
{
    /// <summary>
    /// Item of a user library, read and stored by an IVPLibraryItemRepository.
    /// </summary>
    [ComVisible(false)]
    public class VPLibraryItem
    {
    }
}
