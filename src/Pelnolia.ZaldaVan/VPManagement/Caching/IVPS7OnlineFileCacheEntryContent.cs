#region Imports

using System;
using System.Runtime.InteropServices;

using Pelnolia.ZaldaVan.VPTypes.Interfaces;

#endregion

namespace Pelnolia.ZaldaVan.VPManagement.Caching
{
    // A  cache to store* .com file s of the PLC such as system data, system fbd, etc.
    #region Interfaces

    // Interface for implementing an filesystem file object
    [ComVisibleAttribute(false)]
    public interface IVPS7OnlineFileCacheEntryContent
    {
        #region Properties

        /// <summary>
        /// Same ushort file number that was passed to Add on the cache entry.
        /// </summary>
        ushort FileNumber { get; }

        /// <summary>
        /// Data has a setter, so content can be assigned after an entry was added without binary
        /// data.
        /// </summary>
        byte[] Data { get; set; }

        IVPBlockType Type { get; }

        string ComFileType { get; }

        bool IsUpdated { get; set; }

        #endregion
    }

    #endregion
}
