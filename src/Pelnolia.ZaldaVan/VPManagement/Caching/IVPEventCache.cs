/*
 * Declares two cache contracts. The event cache extends the general cache with delegate entries
 * addressed by an owning instance plus a key. The file cache stores entries per block type and
 * 16-bit file number, with or without a byte payload.
 */
#region Imports

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Enumeration;
using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    #region Definitions

    /// <summary>
    /// Interface for an event cache manager that deals with wiring and unwiring delegates to our events
    /// </summary>
    [ComVisibleAttribute(false)]
    public interface IVPEventCache : IVPCache
    {
        #region Functions

        /// <summary>
        /// Entries are addressed by both instance and key, and Remove and the two-argument Fetch
        /// take the same pair; ClearDelegates works on one instance at a time.
        /// </summary>
        void Add(Delegate handler, object instance, object key);

        void Remove(Delegate handler, object instance, object key);

        void ClearDelegates(object instance);

        TResult Fetch<TResult>(object instance, object key);

        void CleanUp();

        void CleanUpProjectEventMapping();

        #endregion
    }

    #endregion
}

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    // Interface for implementing a file system based cache
    #region Interfaces

    [ComVisibleAttribute(false)]
    public interface IVPS7OnlineFileCache
    {
        #region Functions

        /// <summary>
        /// This overload takes no byte array, unlike the next one; file numbers are ushort, so they
        /// range from 0 to 65535.
        /// </summary>
        void Add(IVPBlockType blockType, ushort fileNumber);

        void Add(IVPBlockType blockType, ushort fileNumber, byte[] binary);

        IEnumerable<IVPS7OnlineFileCacheEntryContent> Fetch(IVPBlockType blockType);

        IVPS7OnlineFileCacheEntryContent Fetch(IVPBlockType blockType, ushort fileNumber);

        #endregion
    }

    #endregion
}
