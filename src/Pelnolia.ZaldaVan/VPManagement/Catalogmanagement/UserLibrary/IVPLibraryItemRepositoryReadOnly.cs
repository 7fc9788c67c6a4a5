/*
 * Declares a read-only lookup of a library item by library name and by an id that is passed as a
 * string.
 */
#region Imports

using System.Runtime.InteropServices;

#endregion


namespace Pelnolia.ZaldaVan.VPManagement.Catalogmanagement.UserLibrary
{
    #region Interfaces

    // Interface for a readonly user library
    [ComVisibleAttribute(false)]
    public interface IVPLibraryItemRepositoryReadOnly
    {
        #region Functions

        VPLibraryItem Get(string libraryName, string guid);

        #endregion
    }

    #endregion
}
