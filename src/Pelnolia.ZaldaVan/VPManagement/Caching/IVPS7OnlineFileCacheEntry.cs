#region Imports


using System.Collections;
using System.Collections.Generic;

using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    // Interface for implementing a file system based cache
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPS7OnlineFileCacheEntry
    {
        #region Properties

        //// Current BlockType cache
        IVPBlockType BlockType { get; }

        #endregion

        #region Functions

        // Add a FilesystemFile without binary information to our cache
        void Add(ushort fileNumber);

        /// <summary>
        /// Overload that stores the binary content together with the file number.
        /// </summary>
        void Add(ushort fileNumber, byte[] binary);

        // Fetch a FSFile of our BlockType by its file number
        IVPS7OnlineFileCacheEntryContent Fetch(int fileNumber);

        /// <summary>
        /// Returns every entry held for this BlockType, not only one file number.
        /// </summary>
        IEnumerable<IVPS7OnlineFileCacheEntryContent> FetchAll();

        #endregion
    }

    #endregion
}
