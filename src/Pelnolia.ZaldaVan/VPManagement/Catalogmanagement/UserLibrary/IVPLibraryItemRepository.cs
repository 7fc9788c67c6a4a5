/*
 * Extends the read-only library item repository with Store, so one object both reads and writes
 * library items.
 */
#region Imports

using System.Runtime.InteropServices;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.UserLibrary
{
    #region Interfaces

    // General Interface for user library functions
    [ComVisibleAttribute(false)]
    public interface IVPLibraryItemRepository : IVPLibraryItemRepositoryReadOnly
    {
        #region Functions

        void Store(VPLibraryItem libraryItem);

        #endregion
    }

    #endregion
}
